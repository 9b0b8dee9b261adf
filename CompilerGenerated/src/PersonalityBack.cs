/*
 * Edits the user's personal info text and nickname through an NGUI input in GO[0]. OnEnable fills
 * the input from values cached in InitApp. OnClick opens static_GameOb[0], then posts the edited
 * text to the account server in a coroutine. A successful reply stores the new value back into
 * InitApp; a failed reply shows the server message in static_GameOb[1]. A transport error sets
 * InitApp.Errorbool and the tip text instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PersonalityBack : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
    }

    /// <summary>
    /// Refilling on every enable discards unsaved edits from an earlier visit.
    /// </summary>
    public void OnEnable()
    {
        string name = base.name;
        if (name == "Personality_Back_Button")
        {
            this.Load_Personality();
        }
        else
        {
            if (name == "Nickname_Back_Button")
            {
                ((UIInput)this.GO[0].GetComponent(typeof(UIInput))).value = InitApp.User_realname;
            }
        }
    }

    public void OnClick()
    {
        string name = base.name;
        if (name == "Personality_Back_Button")
        {
            // The text is sent as typed; the cached InitApp.infostr changes only once the server
            // accepts it.
            InitApp.Perinfobool = true;
            AndroidBack.nextScene(InitApp.static_GameOb[0]);
            string info = ((UIInput)this.GO[0].GetComponent(typeof(UIInput))).value;
            StartCoroutine (Send_Personality(info));
        }
        else
        {
            if (name == "Nickname_Back_Button")
            {
                InitApp.Perinfobool = true;
                AndroidBack.nextScene(InitApp.static_GameOb[0]);
                string nickname = ((UIInput)this.GO[0].GetComponent(typeof(UIInput))).value;
                StartCoroutine (Send_Nickname(nickname));
            }
        }
    }

    public void Load_Personality()
    {
        ((UIInput)this.GO[0].GetComponent(typeof(UIInput))).value = InitApp.infostr;
    }

    /// <summary>
    /// Posts info and the language flag with the PHP session cookie to app/setInfo under
    /// User_account, while the printer count request in OverallError uses App_account.
    /// </summary>
    public IEnumerator Send_Personality(string info)
    {
        WWWForm form = new WWWForm();
        form.AddField("info", info);
        form.AddField("country", LanralorPublic.languageFlag);
        Hashtable headers = form.headers;
        byte[] rawData = form.data;
        headers["Cookie"] = "PHPSESSID=" + InitApp.User_PHPSESSID + ";";
        string _fullPath = InitApp.User_account + "app/setInfo";
        WWW w = new WWW(_fullPath, rawData, headers);
        yield return w;
        if (w.error != null)
        {
            Debug.Log(w.error);
            InitApp.Errorbool = true;
            InitApp.TipLabel = Localization.Get("Request_an_error_return");
        }
        else
        {
            // This BackScene runs for any reply, before errorCode is checked, so a success calls
            // BackScene twice in total.
            AndroidBack.BackScene();
            Dictionary<string, object> List = MiniJSON.Json.Deserialize(w.text) as Dictionary<string, object>;
            // errorCode must arrive as a long, which is how MiniJSON parses integers, and must
            // equal 0; a reply without an errorCode key throws from the indexer.
            if (List["errorCode"] is long && (long)List["errorCode"] == 0)
            {
                InitApp.infostr = info;
                AndroidBack.BackScene();
            }
            else
            {
                // Convert.ToString turns a null msg into an empty string.
                InitApp.LogReTipLabel = Convert.ToString(List["msg"]);
                AndroidBack.nextScene(InitApp.static_GameOb[1]);
            }
        }
        yield break;
    }

    public IEnumerator Send_Nickname(string str)
    {
        WWWForm form = new WWWForm();
        form.AddField("realname", str);
        form.AddField("country", LanralorPublic.languageFlag);
        Hashtable headers = form.headers;
        byte[] rawData = form.data;
        headers["Cookie"] = "PHPSESSID=" + InitApp.User_PHPSESSID + ";";
        string _fullPath = InitApp.User_account + "app/setRealname";
        WWW w = new WWW(_fullPath, rawData, headers);
        yield return w;
        if (w.error != null)
        {
            Debug.Log(w.error);
            InitApp.Errorbool = true;
            InitApp.TipLabel = Localization.Get("Request_an_error_return");
        }
        else
        {
            AndroidBack.BackScene();
            Dictionary<string, object> List = MiniJSON.Json.Deserialize(w.text) as Dictionary<string, object>;
            if (List["errorCode"] is long && (long)List["errorCode"] == 0)
            {
                // The cached nickname changes only on success, so the next OnEnable of
                // Nickname_Back_Button shows the saved value.
                InitApp.User_realname = str;
                AndroidBack.BackScene();
            }
            else
            {
                InitApp.LogReTipLabel = Convert.ToString(List["msg"]);
                AndroidBack.nextScene(InitApp.static_GameOb[1]);
            }
        }
        yield break;
    }

    public GameObject[] GO;
}
