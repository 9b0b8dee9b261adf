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
            System.String str = ((UnityEngine.Object) this ).name;
            if ((str == "sjs_MyQR_Panel"))
            {
                InitApp.Perinfobool = (bool) true;
                if ((((((UILabel) GO[0].GetComponent(typeof(UILabel)) as UILabel).text).Equals(string.Empty))))
                {
                    this.LoadQR();
                }
                
            }
            
        }
        
        public virtual  void LoadQR (  )
        {
            (((UILabel) GO[0].GetComponent(typeof(UILabel)) as UILabel)).text = InitApp.User_realname;
            this.StartCoroutine_Auto(this.Cenect((InitApp.User_ID)));
        }
        
        public virtual  System.Collections.IEnumerator Cenect ( System.String uid )
        {
            UnityEngine.WWWForm form = new UnityEngine.WWWForm();
            form.AddField("uid", (uid));
            form.AddField("country", (LanralorPublic.languageFlag));
            System.Collections.Hashtable headers = ((System.Collections.Hashtable) form.headers);
            System.Byte[] rawData = form.data;
            headers[((System.Object) "Cookie" )] = (((System.Object) System.String.Concat((((System.Object) "PHPSESSID=")),(((System.Object) InitApp.User_PHPSESSID)),(((System.Object) ";")))) );
            System.String url = System.String.Concat((((System.Object) InitApp.User_account)),(((System.Object) "app/userCode")));
            WWW www = new WWW(url , rawData , headers);
            yield return www;
            if (www.error != null)
            {
                UnityEngine.Debug.Log(www.error);
                InitApp.Errorbool = (bool) true;
                InitApp.TipLabel = ((System.String) Localization.Get("Request_an_error_return"));
            }
            else
            {
                System.Collections.Generic.Dictionary<System.String,System.Object> Backlogs = Json.Deserialize(www.text) as System.Collections.Generic.Dictionary<System.String,System.Object>;
                if (((RuntimeServices.EqualityOperator(((System.Object) Backlogs["errorCode"] ), ((System.Object) 0)))))
                {
                    System.Object obj1;
                    if(!((obj1 = ((System.Object) Backlogs["image"] )) is System.String))
                        obj1 = (RuntimeServices.Coerce(obj1, typeof(System.String)));
                    this.StartCoroutine_Auto(this.setImg(((System.String) obj1 ), ( this.GO[2] )));
                    System.Object obj2;
                    if(!((obj2 = ((System.Object) Backlogs["headImage"] )) is System.String))
                        obj2 = (RuntimeServices.Coerce(obj2, typeof(System.String)));
                    this.StartCoroutine_Auto(this.setImg(((System.String) obj2 ), ( this.GO[1] )));
                }
                else
                {
                    System.Object obj3;
                    if(!((obj3 = ((System.Object) Backlogs["msg"] )) is System.String))
                        obj3 = (RuntimeServices.Coerce(obj3, typeof(System.String)));
                    InitApp.LogReTipLabel = ((System.String) obj3 );
                    AndroidBack.nextScene((((UnityEngine.GameObject) InitApp.static_GameOb[1] )));
                }
                
            }
        }
        
        public virtual  System.Collections.IEnumerator setImg ( System.String url , GameObject go )
        {
            WWW www1 = (UnityEngine.WWW) new WWW(url);
            print(((System.Object) System.String.Concat((((System.Object) "url===")),(( url ))) ));
            yield return www1;
            if ((((www1.error) == ((System.String) null))))
            {
                (((UITexture) go.GetComponent(typeof(UITexture)) as UITexture)).mainTexture = (((UnityEngine.Texture) www1.texture) as UnityEngine.Texture);
            }
            
            www1.Dispose();
        }
        
        public virtual  void Main (  ){}
    }
