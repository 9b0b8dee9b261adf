/*
 * Polls shared InitApp fields every frame to react to two events: a printer unbind notice and a
 * request to connect to the server. On unbind it clears the binding state and opens a tip scene.
 * It also starts a web request that recounts the user's bound printers into
 * InitApp.Printer_Number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class OverallError : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
        if (InitApp.PrintUnBind != string.Empty)
        {
            // Keeps the text after the first ten characters as the printer id, so the notice must
            // be at least ten characters long.
            string _UID = InitApp.PrintUnBind.Substring(10);
            InitApp.LogReTipLabel = Localization.Get("3D_Printer") + ":" + _UID + Localization.Get("The_printer_has_unbound");
            // Clearing the notice makes this block run once per notice instead of every frame.
            InitApp.PrintUnBind = string.Empty;
            InitApp.IsConnect = false;
            InitApp.Current_BindingPrinter_Id = string.Empty;
            StartCoroutine (retPrinter_N(InitApp.User_ID));
            AndroidBack.nextScene(InitApp.static_GameOb[1]);
        }
        if (InitApp.Register_LinkServer)
        {
            // Reset before connecting so beginConnect runs once each time the flag is set.
            InitApp.Register_LinkServer = false;
            ((ServerConnection)this.GO[0].GetComponent(typeof(ServerConnection))).beginConnect();
        }
    }

    public IEnumerator retPrinter_N(string uid)
    {
        int number = 0;
        WWWForm form = new WWWForm();
        form.AddField("uid", uid);
        form.AddField("phone_sn", InitApp.IdentificationCode);
        form.AddField("country", LanralorPublic.languageFlag);
        Hashtable headers = form.headers;
        byte[] rawData = form.data;
        headers["Cookie"] = "PHPSESSID=" + InitApp.User_PHPSESSID + ";";
        string _fullPath = InitApp.App_account + "app/bindSnByUser";
        WWW w = new WWW(_fullPath, rawData, headers);
        yield return w;
        if (w.error == null)
        {
            Dictionary<string, object> Backlogs = MiniJSON.Json.Deserialize(w.text) as Dictionary<string, object>;
            if (Backlogs["errorCode"] is long && (long)Backlogs["errorCode"] == 0)
            {
                List<object> list = Backlogs["list"] as List<object>;
                if (list != null)
                {
                    number = list.Count;
                }
                else
                {
                    number = 0;
                }
            }
        }
        // Written on every outcome: a transport error, a nonzero errorCode or a missing list all
        // leave the count at 0.
        InitApp.Printer_Number = number;
    }

    public GameObject[] GO;
}
