    /*
     * Shows a short-lived message panel. When the panel named sjs_Tip_timer_Panel is enabled, it
     * copies InitApp.LogReTipLabel into the label GO[1] and sizes the background sprite GO[0] to
     * fit. After 2.5 seconds it calls AndroidBack.BackScene. OnDisable clears the message.
     */
    using UnityEngine;
    using UnityScript.Lang;
    using Boo.Lang;
    [System.Serializable]
    public class TipTimer : MonoBehaviour
    {
        public GameObject[] GO ;
        public virtual  void Start (  ){}
        
        public virtual  void Update (  ){}
        
        public virtual  void OnEnable (  )
        {
            System.String str = this.name;
            if ((str == "sjs_Tip_timer_Panel"))
            {
                ((UILabel) GO[1].GetComponent(typeof(UILabel))).text = InitApp.LogReTipLabel;
                ((UISprite) GO[0].GetComponent(typeof(UISprite))).height = ((UILabel) GO[1].GetComponent(typeof(UILabel))).height + 80;
                StartCoroutine( WaitAndPrint ( 2.5f ) );
            }
            
        }
        
        public virtual  System.Collections.IEnumerator WaitAndPrint ( float waitTime )
        {
            yield return new WaitForSeconds(waitTime);
            AndroidBack.BackScene();
        }
        
        public virtual  void OnDisable (  )
        {
            System.String str = this.name;
            if ((str == "sjs_Tip_timer_Panel"))
            {
                InitApp.LogReTipLabel = string.Empty;
            }
            
        }
        
        public virtual  void Main (  ){}
    }
