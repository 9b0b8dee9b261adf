    /*
     * Shows version state and handles several confirmation buttons, branching on the object's
     * name. On enable, the version button copies the current version text and reports whether an
     * update exists, based only on whether InitApp.ApkAppUP_Url is empty. An iOS label copies its
     * text from InitApp.static_GameOb[14]. On click, the buttons open the update URL, open the
     * update prompt, quit the application, or go back.
     */
    using System;
    using UnityEngine;
    using UnityScript.Lang;
    using UnityScript;
    using Boo.Lang;
    using MiniJSON;
    [System.Serializable]
    public class VerUp : MonoBehaviour
    {
        public GameObject[] GO ;
        public virtual  void Start (  ){}
        
        public virtual  void OnEnable (  )
        {
            System.String str = this.name;
            if ((str == "Set_Version_Button"))
            {
                ((UILabel) GO[0].GetComponent(typeof(UILabel))).text = ((UILabel) GO[1].GetComponent(typeof(UILabel))).text;
                print(((System.Object) System.String.Concat((((System.Object) "=====InitApp.ApkAppUP_Url=====")),(((System.Object) InitApp.ApkAppUP_Url))) ));
                // An empty URL means the app is up to date; any non-empty value counts as a new
                // version. A null URL throws here.
                if ((((InitApp.ApkAppUP_Url ).Equals(( string.Empty )))))
                {
                    ((UILabel) GO[2].GetComponent(typeof(UILabel))).text = Localization.Get("Is_the_latest_version");
                }
                else
                {
                    ((UILabel) GO[2].GetComponent(typeof(UILabel))).text = Localization.Get("Has_the_new_version");
                }
                
            }
            else
            {
                if ((str == "Set_Ver_Ios_Label"))
                {
                    ((UILabel) GO[0].GetComponent(typeof(UILabel))).text = ((UILabel) InitApp.static_GameOb[14].GetComponent(typeof(UILabel))).text;
                }
                
            }
            
        }
        
        public virtual  void Update (  ){}
        
        public virtual  void OnClick (  )
        {
            System.String str = this.name;
            // Each matching branch returns, so each click runs at most one action.
            if ((str == "Tip_Apppop_Ok_Button"))
            {
                this.GO_URL((InitApp.ApkAppUP_Url));
                AndroidBack.BackScene();
                return ;
            }
            
            if ((str == "Set_Version_Button"))
            {
                // With no update URL the click does nothing, so the prompt at static_GameOb[15]
                // opens only when an update exists.
                if ((((InitApp.ApkAppUP_Url ).Equals(( string.Empty )))))
                {
                    return ;
                }
                
                AndroidBack.nextScene(InitApp.static_GameOb[15]);
                return ;
            }
            
            if ((str == "Tip_Esc_App_Ok_Button"))
            {
                // Application.Quit has no effect when running in the editor.
                Application.Quit();
                return ;
            }
            
            if ((str == "Tip_Esc_App_Cancel_Button"))
            {
                AndroidBack.BackScene();
            }
            
        }
        
        public virtual  void GO_URL ( System.String UpDataURL )
        {
            // The string is passed to Application.OpenURL without any check, so it is called even
            // when the string is empty.
            Application.OpenURL(( UpDataURL ));
        }
        
        public virtual  void Main (  ){}
    }
