    /*
     * Disables a button and runs a once-per-second countdown when one of two named panels is
     * enabled, then re-enables the button and changes which objects are shown. OnEnable picks the
     * length from the object's name and starts Countdown, which writes the remaining seconds into
     * the label on GO[0]. GO needs at least five entries in this order: label, button, then three
     * objects switched at the end.
     */
    using UnityEngine;
    using UnityScript.Lang;
    using Boo.Lang;
    [System.Serializable]
    public class TimerActivationButton : MonoBehaviour
    {
        public GameObject[] GO ;
        public virtual  void Start (  ){}
        
        public virtual  void OnEnable (  )
        {
            System.String str = this.name;
            if ((str == "sjs_Sure_Code_Panel"))
            {
                ((UIButton) GO[1].GetComponent(typeof(UIButton))).isEnabled = false;
                // 120 seconds for the code panel and 30 for the email panel; any other object name
                // leaves the button as it is and starts no countdown.
                StartCoroutine( Countdown ( 120 ) );
            }
            else
            {
                if ((str == "sjs_Sure_Email_Code_Panel"))
                {
                    ((UIButton) GO[1].GetComponent(typeof(UIButton))).isEnabled = false;
                    StartCoroutine( Countdown ( 30 ) );
                }
                
            }
            
        }
        
        public virtual  void Update (  ){}
        
        public virtual  System.Collections.IEnumerator Countdown ( int t )
        {
            int i = t;
            // i starts at t and the loop runs while i >= 0, so Countdown(30) shows 30 down to 0,
            // waiting a second after each, about 31 seconds in all.
            while ((i >= 0))
            {
                ((UILabel) GO[0].GetComponent(typeof(UILabel))).text = i + "";
                yield return new WaitForSeconds(( 1f ));
                i--;
            }
            ((UIButton) GO[1].GetComponent(typeof(UIButton))).isEnabled = true;
            // These steps run only after the loop ends; if the object is disabled before that,
            // Unity stops the coroutine and the button stays disabled until the next OnEnable.
            NGUITools.SetActiveSelf(GO[0], false);
            NGUITools.SetActiveSelf(GO[2], false);
            NGUITools.SetActiveSelf(GO[3], false);
            NGUITools.SetActiveSelf(GO[4], true);
        }
        
        public virtual  void Main (  ){}
    }
