    using UnityEngine;
    using UnityScript.Lang;
    using Boo.Lang;
    [System.Serializable]
    public class Toggle_Color : MonoBehaviour
    {
        public GameObject[] GO ;
        public virtual  void Start (  ){}
        
        public virtual  void Update (  ){}
        
        public virtual  void OnEnable (  )
        {
            this.changeSprite(true);
            this.LabelColor();
        }
        
        public virtual  void changeSprite ( bool isCheck )
        {
            if (( isCheck ))
            {
                NGUITools.SetActiveSelf(this.GO[0].transform.GetChild(1).gameObject, true);
                NGUITools.SetActiveSelf(this.GO[0].transform.GetChild(0).gameObject, false);
                NGUITools.SetActiveSelf(this.GO[1].transform.GetChild(0).gameObject, true);
                NGUITools.SetActiveSelf(this.GO[1].transform.GetChild(1).gameObject, false);
                NGUITools.SetActiveSelf(this.GO[2].transform.GetChild(0).gameObject, true);
                NGUITools.SetActiveSelf(this.GO[2].transform.GetChild(1).gameObject, false);
                NGUITools.SetActiveSelf(this.GO[3].transform.GetChild(0).gameObject, true);
                NGUITools.SetActiveSelf(this.GO[3].transform.GetChild(1).gameObject, false);
            }
            
        }
        
        public virtual  void LabelColor (  )
        {
            print(((System.Object) "ssssss" ));
            UnityEngine.Color color1 = ((UnityEngine.Color) new Color32((( (byte) 0 )), (( (byte) 162 )), (( (byte) 233 )), (( (byte) 255 ))) );
            Component[] components1 = GO[0].GetComponentsInChildren(typeof(UILabel));
            ((UIWidget) (components1[0] as UILabel)).color = ((UnityEngine.Color) color1);
            {
                for (int i = 1; (( (System.Int32) i ) < ( (System.Int32) 4 )); i++)
                {
                    Component[] components2 = GO[i].GetComponentsInChildren(typeof(UILabel));
                    ((UIWidget) (components2[0] as UILabel)).color = ((UnityEngine.Color) new Color32((( (byte) 117 )), (( (byte) 117 )), (( (byte) 117 )), (( (byte) 255 ))) );
                }
                
            }
        }
        
        public virtual  void Main (  ){}
    }
