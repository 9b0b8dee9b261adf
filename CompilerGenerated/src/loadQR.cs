    /*
     * Fills the personal QR panel. When sjs_MyQR_Panel is enabled with an empty name label, LoadQR
     * writes InitApp.User_realname there and starts Cenect, which posts the user id with the
     * session cookie to app/userCode. On success setImg downloads two images into the UITextures
     * on GO[2] and GO[1]; a refusal shows the server message through static_GameOb[1].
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
    public class loadQR : MonoBehaviour
    {
        public GameObject[] GO ;
        public virtual  void Start (  ){}
        
        public virtual  void Update (  ){}
        
        public virtual  void OnEnable (  )
        {
            if (this.name == "sjs_MyQR_Panel")
            {
                // Perinfobool is raised on every enable of this panel, whether or not a request is
                // sent.
                InitApp.Perinfobool = true;
                // The label text serves as the loaded check: once it holds the name, later enables
                // skip the request. If User_realname is empty, the request repeats on every
                // enable. A failed request leaves the label filled, so it is not retried.
                if (((UILabel) GO[0].GetComponent(typeof(UILabel))).text.Equals(string.Empty))
                {
                    this.LoadQR();
                }
                
            }
            
        }
        
        public virtual  void LoadQR (  )
        {
            ((UILabel) GO[0].GetComponent(typeof(UILabel))).text = InitApp.User_realname;
            this.StartCoroutine_Auto(this.Cenect((InitApp.User_ID)));
        }
        
        public virtual  System.Collections.IEnumerator Cenect ( System.String uid )
        {
            UnityEngine.WWWForm form = new UnityEngine.WWWForm();
            form.AddField("uid", (uid));
            form.AddField("country", (LanralorPublic.languageFlag));
            // The form's headers and body are taken out so a Cookie header can be added, because
            // the WWW overload that takes a form accepts no extra headers.
            System.Collections.Hashtable headers = form.headers;
            System.Byte[] rawData = form.data;
            // Uses the session id that UserLog stores after a successful login; if none has been
            // stored, the cookie carries whatever User_PHPSESSID holds.
            headers["Cookie"] = "PHPSESSID=" + InitApp.User_PHPSESSID + ";";
            System.String url = InitApp.User_account + "app/userCode";
            WWW www = new WWW(url , rawData , headers);
            yield return www;
            if (www.error != null)
            {
                UnityEngine.Debug.Log(www.error);
                // Signals errors the same way as the login request, for TipLabelChange to read,
                // but does not call BackScene.
                InitApp.Errorbool = true;
                InitApp.TipLabel = Localization.Get("Request_an_error_return");
            }
            else
            {
                System.Collections.Generic.Dictionary<System.String,System.Object> Backlogs = Json.Deserialize(www.text) as System.Collections.Generic.Dictionary<System.String,System.Object>;
                if (RuntimeServices.EqualityOperator(Backlogs["errorCode"], 0))
                {
                    System.Object imageUrl;
                    if(!((imageUrl = Backlogs["image"]) is System.String))
                        imageUrl = (RuntimeServices.Coerce(imageUrl, typeof(System.String)));
                    // The two downloads run as separate coroutines at the same time: image goes to
                    // GO[2] and headImage to GO[1].
                    this.StartCoroutine_Auto(this.setImg((System.String) imageUrl, this.GO[2]));
                    System.Object headImageUrl;
                    if(!((headImageUrl = Backlogs["headImage"]) is System.String))
                        headImageUrl = (RuntimeServices.Coerce(headImageUrl, typeof(System.String)));
                    this.StartCoroutine_Auto(this.setImg((System.String) headImageUrl, this.GO[1]));
                }
                else
                {
                    System.Object message;
                    if(!((message = Backlogs["msg"]) is System.String))
                        message = (RuntimeServices.Coerce(message, typeof(System.String)));
                    InitApp.LogReTipLabel = (System.String) message;
                    AndroidBack.nextScene(InitApp.static_GameOb[1]);
                }
                
            }
        }
        
        public virtual  System.Collections.IEnumerator setImg ( System.String url , GameObject go )
        {
            WWW www1 = new WWW(url);
            print("url===" + url);
            yield return www1;
            // On a download error the texture is left unchanged; the WWW is disposed either way.
            if (www1.error == null)
            {
                ((UITexture) go.GetComponent(typeof(UITexture))).mainTexture = www1.texture;
            }
            
            www1.Dispose();
        }
        
        public virtual  void Main (  ){}
    }
