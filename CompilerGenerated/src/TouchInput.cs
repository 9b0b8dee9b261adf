    using UnityEngine;
    using UnityScript.Lang;
    using Boo.Lang;
    [System.Serializable]
    public class TouchInput : MonoBehaviour
    {
        public virtual  void Start (  ){}
        
        public virtual  void Update (  )
        {
            if ((((Input.touchCount == 1))))
            {
                UnityEngine.Vector2 vector1;
                if ((Input.GetTouch(0).phase == TouchPhase.Moved))
                {
                    vector1 = ((Input.GetTouch(0)).deltaPosition );
                    print(((System.Object) System.String.Concat((((System.Object) "touchCount===")),(((System.Object) Input.touchCount))) ));
                    print(((System.Object) System.String.Concat((((System.Object) "touchDeltaPosition===")),(((System.Object) vector1))) ));
                }
                
            }
            
        }
        
        public virtual  void Main (  ){}
    }
