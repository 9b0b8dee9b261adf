    /*
     * Sends login requests from three named buttons and applies the server's JSON reply to shared
     * InitApp state. OnClick sets a waiting text, opens InitApp.static_GameOb[0], and starts
     * Phone_Log with a user name, password and country id, which Phone_Log posts to the app/login
     * endpoint. On success it stores session and profile fields, saves credentials in PlayerPrefs,
     * opens input[2] and starts the connection on input[3]. A request error raises
     * InitApp.Errorbool, and a server refusal opens static_GameOb[1] with the server's message.
     */
    using System;
    using UnityEngine;
    using UnityScript.Lang;
    using System.Collections;
    using System.Collections.Generic;
    using UnityScript;
    using Boo.Lang;
    using Boo.Lang.Runtime;
    using MiniJSON;
    [System.Serializable]
    public class UserLog : MonoBehaviour
    {
        /// <summary>
        /// Roles by index: 0 user name (a UIInput, or a UILabel for Out_Log_Login_Button), 1
        /// password UIInput, 2 object opened after login, 3 object that carries ServerConnection.
        /// </summary>
        public GameObject[] input ;
        public virtual  void Start (  ){}
        
        public virtual  void Update (  ){}
        
        public virtual  void OnClick (  )
        {
            System.String str = this.name;
            if ((str == "Once_Phone_log_Button"))
            {
                // TipLabel is set before static_GameOb[0] is opened, so code that reads it when
                // that object is enabled sees the new text.
                InitApp.TipLabel = Localization.Get("Are_logged_in");
                AndroidBack.nextScene(InitApp.static_GameOb[0]);
                // Only this branch stores the typed value in InitApp.Phone, and it sets User_name
                // before any reply arrives.
                InitApp.Phone = ((UIInput) input[0].GetComponent(typeof(UIInput))).value;
                InitApp.User_name = ((UIInput) input[0].GetComponent(typeof(UIInput))).value;
                this.StartCoroutine_Auto(this.Phone_Log((InitApp.Phone), ((UIInput) input[1].GetComponent(typeof(UIInput))).value, (InitApp.Country_Id)));
            }
            else
            {
                if ((str == "Out_Log_Login_Button"))
                {
                    InitApp.TipLabel = Localization.Get("Are_logged_in");
                    AndroidBack.nextScene(InitApp.static_GameOb[0]);
                    // This button reads the user name from a UILabel, so input[0] must carry a
                    // UILabel here.
                    this.StartCoroutine_Auto(this.Phone_Log(((UILabel) input[0].GetComponent(typeof(UILabel))).text, ((UIInput) input[1].GetComponent(typeof(UIInput))).value, (InitApp.Country_Id)));
                }
                else
                {
                    if ((str == "Once_Other_Log_Log_Button"))
                    {
                        InitApp.TipLabel = Localization.Get("Are_logged_in");
                        AndroidBack.nextScene(InitApp.static_GameOb[0]);
                        this.StartCoroutine_Auto(this.Phone_Log(((UIInput) input[0].GetComponent(typeof(UIInput))).value, ((UIInput) input[1].GetComponent(typeof(UIInput))).value, (InitApp.Country_Id)));
                    }
                    
                }
                
            }
            
        }
        
        public virtual  System.Collections.IEnumerator Phone_Log ( System.String user_Phone , System.String password , System.String Country_id )
        {
            UnityEngine.WWWForm form = new UnityEngine.WWWForm();
            form.AddField("username", (user_Phone));
            form.AddField("password", (password));
            form.AddField("mobile_prefix_id", (Country_id));
            print("Phone_Log===" + LanralorPublic.languageFlag);
            form.AddField("country", (LanralorPublic.languageFlag));
            // The path is appended to InitApp.User_account directly, with no separator added
            // between them.
            System.String url = InitApp.User_account + "app/login";
            WWW www = new WWW(url , form);
            yield return www;
            // On a transport error the opened panel stays up; Errorbool and TipLabel let
            // TipLabelChange switch it to its error layout on its next Update.
            if (www.error != null)
            {
                UnityEngine.Debug.Log(www.error);
                InitApp.Errorbool = true;
                InitApp.TipLabel = Localization.Get("Request_an_error_return");
            }
            else
            {
                // Every reply that arrives, whether a success or a refusal, calls BackScene before
                // the body is read; the error branch above does not call it.
                AndroidBack.BackScene();
                System.Collections.Generic.Dictionary<System.String,System.Object> Backlogs = Json.Deserialize(www.text) as System.Collections.Generic.Dictionary<System.String,System.Object>;
                // MiniJSON returns numbers boxed, so RuntimeServices.EqualityOperator compares
                // them by value. A missing errorCode key throws from the dictionary indexer.
                if (((RuntimeServices.EqualityOperator(Backlogs["errorCode"], 0))))
                {
                    System.Object sessionId;
                    // Each field is used as is when it is already a string and otherwise coerced
                    // to one, so a numeric uid or print_count becomes its text form.
                    if(!((sessionId = Backlogs["PHPSESSID"]) is System.String))
                        sessionId = (RuntimeServices.Coerce(sessionId, typeof(System.String)));
                    InitApp.User_PHPSESSID = ((System.String) sessionId );
                    InitApp.User_name = user_Phone;
                    System.Object uid;
                    if(!((uid = Backlogs["uid"]) is System.String))
                        uid = (RuntimeServices.Coerce(uid, typeof(System.String)));
                    InitApp.User_ID = ((System.String) uid );
                    System.Object printCount;
                    if(!((printCount = Backlogs["print_count"]) is System.String))
                        printCount = (RuntimeServices.Coerce(printCount, typeof(System.String)));
                    InitApp.Mac_Quan = ((System.String) printCount );
                    System.Object imageUrl;
                    if(!((imageUrl = Backlogs["image"]) is System.String))
                        imageUrl = (RuntimeServices.Coerce(imageUrl, typeof(System.String)));
                    InitApp.useImageUrl = ((System.String) imageUrl );
                    System.Object isAdmin;
                    if(!((isAdmin = Backlogs["is_admin"]) is System.String))
                        isAdmin = (RuntimeServices.Coerce(isAdmin, typeof(System.String)));
                    InitApp.is_admin = ((System.String) isAdmin );
                    print("InitApp.User_ID======" + InitApp.User_ID);
                    System.Object realName;
                    if(!((realName = Backlogs["realname"]) is System.String))
                        realName = (RuntimeServices.Coerce(realName, typeof(System.String)));
                    InitApp.User_realname = ((System.String) realName );
                    // Name, country id, password and image URL are written to PlayerPrefs so they
                    // persist across launches.
                    PlayerPrefs.SetString("User_name", (user_Phone));
                    PlayerPrefs.SetString("Country_Id", (Country_id));
                    PlayerPrefs.SetString("User_password", (password));
                    PlayerPrefs.SetString("UserImageUrl", (InitApp.useImageUrl));
                    AsyncImageDownload.Instance.SetAsyncImage_NoTex((InitApp.useImageUrl));
                    AndroidBack.nextScene(( this.input[2] ));
                    // Both login flags are set before beginConnect is called, so they already hold
                    // when the connection starts.
                    InitApp.ztConnect = true;
                    InitApp.User_isLogin = true;
                    ((ServerConnection) this.input[3].GetComponent(typeof(ServerConnection))).beginConnect();
                }
                else
                {
                    // For a refusal, the server's msg goes into LogReTipLabel, the text TipTimer
                    // shows, and static_GameOb[1] is opened.
                    System.Object msg;
                    if(!((msg = Backlogs["msg"]) is System.String))
                        msg = (RuntimeServices.Coerce(msg, typeof(System.String)));
                    InitApp.LogReTipLabel = ((System.String) msg );
                    AndroidBack.nextScene(InitApp.static_GameOb[1]);
                }
                
            }
        }
        
        public virtual  void Main (  ){}
    }
