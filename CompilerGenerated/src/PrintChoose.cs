/*
 * Shows the user's bound devices as rows under a grid and keeps a set of buttons in step with the
 * connection state. When the object named "Main_PartnerLogin_Panel" is enabled, RefreshList starts
 * GetPrintList, which posts to the server with the session cookie and compares the reply with the
 * list cached in InitApp.Mainlist. It rebuilds the rows from a template only when that list
 * changed or InitApp.Laug_ReS asks for it. Dropdown switches the list panel between a short clip
 * and a tall clip by tweening two objects, and drop_b records which of the two states is showing.
 * GO must hold at least 16 entries, assigned by index in the Inspector.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PrintChoose : MonoBehaviour
{

    /// <summary>
    /// Roles by index, as the code uses them: 0 is shown when the list is empty and 1 when it has
    /// rows. 3–5 and 13–15 carry UIButton. 7 is the row parent and needs UIGrid and
    /// UICenterOnChild. 8 is the row template and needs mainListP. 9 carries UIPanel, 10 and 11 are
    /// tweened, 12 carries UITexture, and 2 is handed to AndroidBack.nextScene.
    /// </summary>
    public GameObject[] GO;
    /// <summary>
    /// Entry count from the last non-empty reply; both rebuild loops read this many entries from
    /// the list.
    /// </summary>
    private int i;
    /// <summary>
    /// True while the short clip is showing, so the next Dropdown call expands the panel.
    /// GetPrintList also sets it back to true when only one entry comes back.
    /// </summary>
    private bool drop_b = true;
    private TweenPosition TWP;
    private TweenRotation TWR;
    /// <summary>
    /// Rebuild flag set by the comparison with InitApp.Mainlist, and cleared as soon as the rows
    /// have been rebuilt.
    /// </summary>
    private bool ReS;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Expanding moves GO[11] to y -644 and GO[10] to y -130 and flips GO[10] 180° on z, then
    /// widens the clip to 492 high with offset 169 and turns off child centering. Collapsing
    /// reverses the tweens and turns centering back on, but the clip shrink is deferred.
    /// </summary>
    public virtual void Dropdown()
    {
        if ((drop_b==true))
        {
            TweenPosition.Begin(GO[11],0.3f,new Vector3(0,(- 644),0));
            TweenPosition.Begin(GO[10],0.3f,new Vector3(0,(- 130),0));
            TweenRotation.Begin(GO[10],0.3f,Quaternion.Euler(360,0,(- 180)));
            // Resets the panel's position before the new clip offset and range are applied, so the
            // clip applies from the origin.
            GO[9].transform.position = new Vector3(0,0,0);
            ((UIPanel)GO[9].GetComponent(typeof(UIPanel))).clipOffset = new Vector2(0,169);
            ((UIPanel)GO[9].GetComponent(typeof(UIPanel))).clipRange = new Vector4(0,0,640,492);
            drop_b = false;
            // Both branches set the buttons again from the global connection flag.
            ButtonAction(InitApp.IsConnect);
            ((UICenterOnChild)GO[7].GetComponent(typeof(UICenterOnChild))).enabled = false;
            // SpringPanel is looked up first and only given a target when GO[9] has one; without
            // it there is nothing to retarget.
            if (GO[9].GetComponent(typeof(SpringPanel))!=null)
            {
                ((SpringPanel)GO[9].GetComponent(typeof(SpringPanel))).target = new Vector3(0,(- 2),0);
            }
        }
        else
        {
            TweenPosition.Begin(GO[11],0.3f,new Vector3(0,(- 324),0));
            TweenPosition.Begin(GO[10],0.3f,new Vector3(0,190,0));
            TweenRotation.Begin(GO[10],0.3f,Quaternion.Euler(360,0,0));
            // The clip is shrunk only after the 0.3 s tweens finish, so rows stay visible while
            // GO[11] is still moving.
            StartCoroutine(Refresh_Feature_Selection_Panel());
            drop_b = true;
            ButtonAction(InitApp.IsConnect);
            ((UICenterOnChild)GO[7].GetComponent(typeof(UICenterOnChild))).enabled = true;
            if (GO[9].GetComponent(typeof(SpringPanel))!=null)
            {
                ((SpringPanel)GO[9].GetComponent(typeof(SpringPanel))).target = new Vector3(0,(- 2),0);
            }
        }
    }

    /// <summary>
    /// Waits 0.3 s, matching the tween length in Dropdown, then applies the short clip: 246 high
    /// with offset 292.
    /// </summary>
    virtual public IEnumerator Refresh_Feature_Selection_Panel()
    {
        yield return new WaitForSeconds(0.3f);
        GO[9].transform.position = new Vector3(0,0,0);
        ((UIPanel)GO[9].GetComponent(typeof(UIPanel))).clipOffset = new Vector2(0,292);
        ((UIPanel)GO[9].GetComponent(typeof(UIPanel))).clipRange = new Vector4(0,0,640,246);
    }

    public virtual void  OnEnable ()
    {
        string _them_ = name;
        // Other objects that use this component do nothing when enabled.
        if ((_them_ == "Main_PartnerLogin_Panel"))
        {
            // With no help serial, GO[12] shows the "logo" texture from Resources. If that asset
            // is missing, the `as` cast gives null.
            if ((InitApp.Help_SN.Equals(string.Empty)))
            {
                ((UITexture)GO[12].GetComponent(typeof(UITexture))).mainTexture = Resources.Load("logo") as Texture;
            }
            RefreshList();
        }
    }

    public virtual void  Scanning ()
    {
        // Hands GO[2] to AndroidBack.nextScene.
        AndroidBack.nextScene(GO[2]);
    }

    /// <summary>
    /// Sets all six buttons to the same state. Each of those GO entries needs a UIButton, or the
    /// property access throws.
    /// </summary>
    virtual public void  ButtonAction (bool isc)
    {
        if ((isc == true))
        {
            ((UIButton)GO[3].GetComponent(typeof(UIButton))).isEnabled = true;
            ((UIButton)GO[4].GetComponent(typeof(UIButton))).isEnabled = true;
            ((UIButton)GO[5].GetComponent(typeof(UIButton))).isEnabled = true;
            ((UIButton)GO[13].GetComponent(typeof(UIButton))).isEnabled = true;
            ((UIButton)GO[14].GetComponent(typeof(UIButton))).isEnabled = true;
            ((UIButton)GO[15].GetComponent(typeof(UIButton))).isEnabled = true;
        }
        else
        {
            ((UIButton)GO[3].GetComponent(typeof(UIButton))).isEnabled = false;
            ((UIButton)GO[4].GetComponent(typeof(UIButton))).isEnabled = false;
            ((UIButton)GO[5].GetComponent(typeof(UIButton))).isEnabled = false;
            ((UIButton)GO[13].GetComponent(typeof(UIButton))).isEnabled = false;
            ((UIButton)GO[14].GetComponent(typeof(UIButton))).isEnabled = false;
            ((UIButton)GO[15].GetComponent(typeof(UIButton))).isEnabled = false;
        }
    }

    virtual public IEnumerator GetPrintList(string uid)
    {
        print("uid====" + uid);
        // The request carries uid, the phone identification code and the language flag as form
        // fields.
        WWWForm form = new WWWForm();
        form.AddField("uid", uid);
        form.AddField("phone_sn", InitApp.IdentificationCode);
        form.AddField("country", LanralorPublic.languageFlag);
        print("LanralorPublic.languageFlag===========>>>" + LanralorPublic.languageFlag);
        print("phone_sn===========>>>" + InitApp.IdentificationCode);
        Hashtable headers = form.headers;
        byte[] rawData = form.data;
        // The form's headers are extended with the PHP session cookie so the server sees this
        // request as part of the logged-in session.
        headers["Cookie"] = "PHPSESSID=" + InitApp.User_PHPSESSID + ";";
        string url = InitApp.App_account + "app/bindSnByUser";
        WWW www = new WWW(url, rawData, headers);
        // Suspends the coroutine until the request completes, with either text or an error.
        yield return www;
        print("www====" + www.text);

        // On a transport error it goes to scene object static_GameOb[0] and raises the global
        // error flag with a localized tip.
        if ((www.error != null))
        {
            UnityEngine.Debug.Log(www.error);
            AndroidBack.nextScene(InitApp.static_GameOb[0]);
            InitApp.Errorbool = true;
            InitApp.TipLabel = Localization.Get("Request_an_error_return");
        }
        else
        {
            Dictionary<string, object> Backlogs = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
            // MiniJSON yields integers as long, and this runtime equality compares numerically, so
            // a long 0 matches the int literal.
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Backlogs["errorCode"], 0))
            {
                // A missing or non-list "list" value, or an empty list, falls to the else branch
                // that shows the empty state.
                List<object> list = Backlogs["list"] as List<object>;
                if (((list != null) && (list.Count != 0)))
                {
                    i = list.Count;
                    print("===========i=" + i);
                    print("========list=" + list);
                    if ((i == 0))
                    {
                        NGUITools.SetActiveSelf(GO[0], true);
                        NGUITools.SetActiveSelf(GO[1], false);
                    }
                    else
                    {
                        // Rows are rebuilt only if the count differs from the cached list's or
                        // some cached entry differs in sn or is_connect at the same index; a
                        // rebuilt list is cached for the next fetch.
                        if (InitApp.Mainlist.Count==list.Count)
                        {
                            print("=======!null========");
                            print("--------Mainlist---==" + InitApp.Mainlist.Count);
                            // Example: cached [A connected "1", B "0"] against new [A "1", B "1"]
                            // matches at index 0, then differs at index 1. That sets ReS, caches
                            // the new list and stops. If every index matches, ReS stays false.
                            for (int _Keys_ = 0; (_Keys_ < InitApp.Mainlist.Count); _Keys_++)
                            {
                                Dictionary<string, object> MainpriL = InitApp.Mainlist[_Keys_] as Dictionary<string, object>;
                                Dictionary<string, object> priL_s = (_Keys_ < list.Count) ? list[_Keys_] as Dictionary<string, object> : null;
                                if ((priL_s != null && object.Equals(MainpriL["sn"], priL_s["sn"]) && object.Equals(MainpriL["is_connect"], priL_s["is_connect"])))
                                {
                                    ReS = false;
                                    print("**********");
                                }else
                                {
                                    ReS = true;
                                    print("//////////");
                                    InitApp.Mainlist = list;
                                    break;
                                }
                            }
                        }else
                        {
                            print("=======null========");
                            // The first fetch, or one with another count, caches this list and
                            // always rebuilds.
                            InitApp.Mainlist = list;
                            ReS = true;
                        }
                        print("=====ReS====="+ReS);
                        // With at least one entry, the list view is shown and the empty-state
                        // object hidden.
                        NGUITools.SetActiveSelf(GO[0], false);
                        NGUITools.SetActiveSelf(GO[1], true);
                        if ((ReS == true))
                        {
                            ReS = false;
                            // Object.Destroy takes effect at the end of the frame, so childCount
                            // and the child indices stay stable during this loop.
                            for (int childC = 0; childC < GO[7].transform.childCount; childC++)
                            {
                                UnityEngine.Object.Destroy(GO[7].transform.GetChild(childC).gameObject);
                            }
                            for (int _Keys_ = 0; (_Keys_ < i); _Keys_++)
                            {
                                Dictionary<string, object> priL = list[_Keys_] as Dictionary<string, object>;
                                GameObject GOB = NGUITools.AddChild(GO[7], GO[8]);
                                // While Auto_back_M_b is set, each row gets is_connect "0" instead
                                // of the server value.
                                if (InitApp.Auto_back_M_b == false)
                                {
                                    mainListP mainLl = (mainListP)GOB.GetComponent(typeof(mainListP));
                                    // All nine keys must be present and hold strings; a missing
                                    // key or a non-string value throws and stops the coroutine.
                                    mainLl.SetData(((string)priL["brand"]), ((string)priL["version"]), ((string)priL["color"]), ((string)priL["sn"]), ((string)priL["last_conn_time"]), ((string)priL["is_connect"]), ((string)priL["pic"]), ((string)priL["has_camera"]), ((string)priL["logo_image"]));
                                }
                                else
                                {
                                    mainListP mainLl = (mainListP)GOB.GetComponent(typeof(mainListP));
                                    mainLl.SetData(((string)priL["brand"]), ((string)priL["version"]), ((string)priL["color"]), ((string)priL["sn"]), ((string)priL["last_conn_time"]), "0", ((string)priL["pic"]), ((string)priL["has_camera"]), ((string)priL["logo_image"]));
                                }
                            }
                        }
                        // A one-shot language refresh forces a rebuild even when the list is
                        // unchanged. If ReS also fired, this pass destroys the rows just added, so
                        // only one set remains.
                        if (InitApp.Laug_ReS)
                        {
                            InitApp.Laug_ReS = false;
                            for (int childC = 0; childC < GO[7].transform.childCount; childC++)
                            {
                                UnityEngine.Object.Destroy(GO[7].transform.GetChild(childC).gameObject);
                            }
                            for (int _Keys_ = 0; (_Keys_ < i); _Keys_++)
                            {
                                Dictionary<string, object> replist = list[_Keys_] as Dictionary<string, object>;
                                GameObject Re_GOB = NGUITools.AddChild(GO[7], GO[8]);
                                if (InitApp.Auto_back_M_b == false)
                                {
                                    mainListP mainRel = (mainListP)Re_GOB.GetComponent(typeof(mainListP));
                                    mainRel.SetData(((string)replist["brand"]), ((string)replist["version"]), ((string)replist["color"]), ((string)replist["sn"]), ((string)replist["last_conn_time"]), ((string)replist["is_connect"]), ((string)replist["pic"]), ((string)replist["has_camera"]), ((string)replist["logo_image"]));
                                }
                                else
                                {
                                    mainListP mainRel = (mainListP)Re_GOB.GetComponent(typeof(mainListP));
                                    mainRel.SetData(((string)replist["brand"]), ((string)replist["version"]), ((string)replist["color"]), ((string)replist["sn"]), ((string)replist["last_conn_time"]), "0", ((string)replist["pic"]), ((string)replist["has_camera"]), ((string)replist["logo_image"]));
                                }
                            }
                        }
                        // With a single entry, the panel is put in its collapsed state at once and
                        // the dropdown toggle GO[10] is hidden. With more entries, the toggle is
                        // shown again.
                        if (i == 1)
                        {
                            TweenPosition.Begin(GO[11], 0.3f, new Vector3(0, (-324), 0));
                            TweenPosition.Begin(GO[10], 0.3f, new Vector3(0, (190), 0));
                            TweenRotation.Begin(GO[10], 0.3f, Quaternion.Euler(360, 0, 0));
                            ((UIPanel)GO[9].GetComponent(typeof(UIPanel))).clipOffset = new Vector2(0, 292);
                            ((UIPanel)GO[9].GetComponent(typeof(UIPanel))).clipRange = new Vector4(0, 0, 640, 246);
                            drop_b = true;
                            NGUITools.SetActiveSelf(GO[10], false);
                        }
                        else
                        {
                            NGUITools.SetActiveSelf(GO[10], true);
                        }
                        ((UIGrid)GO[7].GetComponent(typeof(UIGrid))).repositionNow = true;
                    }
                }else
                {
                    // A reply with no entries shows the empty-state object instead of the list.
                    NGUITools.SetActiveSelf(GO[0], true);
                    NGUITools.SetActiveSelf(GO[1], false);
                }
            }
            else
            {
                // A non-zero errorCode stores the server message and moves to scene object
                // static_GameOb[1].
                InitApp.LogReTipLabel = ((string)Backlogs["msg"]);
                AndroidBack.nextScene(InitApp.static_GameOb[1]);
            }
        }
    }

    public virtual void  OnDisable ()
    {
    }

    /// <summary>
    /// The buttons are set from the current flag at once, before the fetch it starts has returned.
    /// </summary>
    public virtual void  RefreshList ()
    {
        print("InitApp.User_ID====" + InitApp.User_ID);
        StartCoroutine(this.GetPrintList(InitApp.User_ID));
        ButtonAction(InitApp.IsConnect);
    }

    /// <summary>
    /// Updates the buttons and tells every row the serial of the affected machine through Link_Scc.
    /// Every child of GO[7] must have mainListP.
    /// </summary>
    public virtual void  Change_Button (string Machine_Sn, bool is_c)
    {
        ButtonAction(is_c);
        print("-------------------Change_Button--------------------------");

        for (int childC = 0; childC < GO[7].transform.childCount; childC++)
        {
            ((mainListP)GO[7].transform.GetChild(childC).gameObject.GetComponent(typeof(mainListP))).Link_Scc(Machine_Sn);
        }
    }

    public virtual void  Main ()
    {
    }

}
