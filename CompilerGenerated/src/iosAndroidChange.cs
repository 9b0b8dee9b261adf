    /*
     * Shows or hides items when a panel is enabled, chosen only by the object's name: on
     * sjs_AboutMe_Panel GO[0] is hidden, and on sjs_Set_Panel GO[0] is shown and GO[1] hidden.
     * Nothing here checks the running platform.
     */
    using UnityEngine;
    using UnityScript.Lang;
    using Boo.Lang;
    [System.Serializable]
    public class iosAndroidChange : MonoBehaviour
    {
        public GameObject[] GO ;
        public virtual  void Start (  ){}
        
        public virtual  void Update (  ){}
        
        public virtual  void OnEnable (  )
        {
            System.String str = this.name;
            if ((str == "sjs_AboutMe_Panel"))
            {
                NGUITools.SetActiveSelf(this.GO[0], false);
            }
            else
            {
                if ((str == "sjs_Set_Panel"))
                {
                    NGUITools.SetActiveSelf(this.GO[0], true);
                    NGUITools.SetActiveSelf(this.GO[1], false);
                }
                
            }
            
        }
        
        public virtual  void Main (  ){}
    }
