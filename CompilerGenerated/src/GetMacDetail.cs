/*
 * Shows the details of a machine identified by its serial number, on either of two panels that
 * share this script. OnEnable picks the serial from InitApp by the GameObject's name and starts
 * Get_Machine_details, which posts it to the server and fills the labels GO[1] to GO[4] from the
 * reply. setImg then loads the picture URL into GO[5], so GO needs at least six entries.
 */
using System;
using System.Runtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GetMacDetail : MonoBehaviour
{
    public GameObject[] GO;
    public Boolean has_Camera;
    public String Goods_ver;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnEnable()
    {
        // Any other object name leaves the panel untouched and sends no request; GO[0] is a
        // UIInput on the bind panel and a UILabel on the data panel.
        if (name == "sjs_BindPrint_Detail_Panel")
        {
            GO[0].GetComponent<UIInput>().value = InitApp.Serial_number;
            StartCoroutine(Get_Machine_details(InitApp.Serial_number));
        }
        else if (name == "sjs_3DMac_Data_Panel")
        {
            GO[0].GetComponent<UILabel>().text = InitApp.Look_Serial_number;
            StartCoroutine(Get_Machine_details(InitApp.Look_Serial_number));
        }
    }

    public virtual IEnumerator Get_Machine_details(String Serial)
    {
        var form = new WWWForm();
        form.AddField("sn", Serial);
        form.AddField("country", LanralorPublic.languageFlag);
        var Url = InitApp.App_account + "app/checkSnByUser";
        WWW www = new WWW(Url, form);
        yield return www;
        // Runs on every response, before the error check; only the branches that parse a reply
        // call BackScene afterwards.
        AndroidBack.nextScene(InitApp.static_GameOb[0]);
        if (www.error != null)
        {
            InitApp.Errorbool = true;
            InitApp.TipLabel = Localization.Get("Request_an_error_return");
        }
        else
        {
            AndroidBack.BackScene();
            print("www====" + www.text);
            var Backlogs = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Backlogs["errorCode"], 0))
            {
                GO[1].GetComponent<UILabel>().text = Convert.ToString(Backlogs["brand"]);
                GO[2].GetComponent<UILabel>().text = Convert.ToString(Backlogs["goods"]);
                GO[3].GetComponent<UILabel>().text = Convert.ToString(Backlogs["make_time"]);
                GO[4].GetComponent<UILabel>().text = Convert.ToString(Backlogs["color_name"]);

                Goods_ver = Convert.ToString(Backlogs["goods_version"]);
                StartCoroutine(setImg(Convert.ToString(Backlogs["pic"])));
                // has_Camera is true only when has_camera is exactly the string "1".
                if (Backlogs["has_camera"].Equals("1"))
                    has_Camera = true;
                else
                    has_Camera = false;
            }
            else
            {
                // On a nonzero errorCode the server message goes to InitApp.LogReTipLabel, then
                // BackScene and nextScene switch to the object in slot 1.
                InitApp.LogReTipLabel = Convert.ToString(Backlogs["msg"]);
                AndroidBack.BackScene();
                AndroidBack.nextScene(InitApp.static_GameOb[1]);
            }
        }
    }

    public virtual IEnumerator setImg(String url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
            GO[5].GetComponent<UITexture>().mainTexture = www.texture;

        // Dispose runs whether or not the download failed.
        www.Dispose();
    }

    public virtual void Main()
    {
    }
}
