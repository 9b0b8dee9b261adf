    /*
     * Drives the panel named sjs_Tip_Wait_Panel from shared InitApp state. OnEnable shows
     * InitApp.TipLabel with the button GO[0] disabled, and Update watches InitApp.Errorbool to
     * switch the panel into an error layout. OnDisable restores the waiting layout. GO holds the
     * button, an object hidden on error, and the label, in that order.
     */
    using UnityEngine;
    using UnityScript.Lang;
    using Boo.Lang;
    [System.Serializable]
    public class TipLabelChange : MonoBehaviour
    {
        public GameObject[] GO ;
        public virtual  void Start (  ){}
        
        public virtual  void Update (  )
        {
            System.String str = this.name;
            if ((str == "sjs_Tip_Wait_Panel"))
            {
                // Errorbool and TipLabel are set by the request coroutines in UserLog and loadQR;
                // on an error the button becomes clickable, GO[1] is hidden, and the label moves
                // to y = 80 with the new text.
                if ((( InitApp.Errorbool )))
                {
                    ((UIButton) GO[0].GetComponent(typeof(UIButton))).isEnabled = true;
                    NGUITools.SetActiveSelf(GO[1], false);
                    GO[2].transform.localPosition = new  Vector3 (GO[2].transform.localPosition.x , 80f , GO[2].transform.localPosition.z);
                    ((UILabel) GO[2].GetComponent(typeof(UILabel))).text = InitApp.TipLabel;
                }
                
                // The flag is cleared on every frame this panel is enabled, so each error is
                // handled in exactly one Update.
                InitApp.Errorbool = false;
            }
            
        }
        
        public virtual  void OnEnable (  )
        {
            System.String str = this.name;
            if ((str == "sjs_Tip_Wait_Panel"))
            {
                ((UIButton) GO[0].GetComponent(typeof(UIButton))).isEnabled = false;
                ((UILabel) GO[2].GetComponent(typeof(UILabel))).text = InitApp.TipLabel;
            }
            
        }
        
        public virtual  void OnDisable (  )
        {
            System.String str = this.name;
            if ((str == "sjs_Tip_Wait_Panel"))
            {
                // Resets the panel to the waiting state: empty text, label back at y = 0, button
                // disabled, GO[1] visible again.
                InitApp.TipLabel = string.Empty;
                GO[2].transform.localPosition = new  Vector3 (GO[2].transform.localPosition.x , 0 , GO[2].transform.localPosition.z);
                ((UIButton) GO[0].GetComponent(typeof(UIButton))).isEnabled = false;
                NGUITools.SetActiveSelf(GO[1], true);
            }
            
        }
        
        public virtual  void Main (  ){}
    }
