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
            System.String str = ((Object) this ).name;
            if ((str == "sjs_Tip_timer_Panel"))
            {
                (((UILabel) GO[1].GetComponent(typeof(UILabel)) as UILabel)).text = InitApp.LogReTipLabel;
                (((UIWidget) GO[0].GetComponent(typeof(UISprite)) as UISprite)).height = ((int) (((int)((((UIWidget) GO[1].GetComponent(typeof(UILabel)) as UIWidget)).height)) + ((int) 80)));
                StartCoroutine( WaitAndPrint ( (float) 2.5f ) );
            }
            
        }
        
        public virtual  System.Collections.IEnumerator WaitAndPrint ( float waitTime )
        {
            yield return new WaitForSeconds(waitTime);
            AndroidBack.BackScene();
        }
        
        public virtual  void OnDisable (  )
        {
            System.String str = ((Object) this ).name;
            if ((str == "sjs_Tip_timer_Panel"))
            {
                InitApp.LogReTipLabel = (((System.String) null) ?? ( string.Empty ));
            }
            
        }
        
        public virtual  void Main (  ){}
    }
