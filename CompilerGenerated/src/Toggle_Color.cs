    /*
     * Resets four tab-like entries to a fixed default each time the object is enabled.
     * changeSprite(true) gives GO[0] the opposite child pair from GO[1] to GO[3], and LabelColor
     * makes GO[0]'s first label blue and the others gray. GO needs at least four entries, and each
     * needs at least two children.
     */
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
            // Only true is handled; changeSprite(false) changes nothing.
            if (( isCheck ))
            {
                // GO[0] shows child 1 and hides child 0, the reverse of GO[1] to GO[3], so only
                // the first entry looks different.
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
            print("ssssss");
            // Only the first UILabel found under GO[0] is recolored; if GO[0] has no UILabel,
            // indexing the empty array throws.
            Component[] components1 = GO[0].GetComponentsInChildren(typeof(UILabel));
            (components1[0] as UILabel).color = new Color32(0, 162, 233, 255);
            {
                // Indices 1 to 3 get gray (117,117,117); any GO entries past index 3 are left
                // unchanged.
                for (int i = 1; i < 4; i++)
                {
                    Component[] components2 = GO[i].GetComponentsInChildren(typeof(UILabel));
                    (components2[0] as UILabel).color = new Color32(117, 117, 117, 255);
                }
                
            }
        }
        
        public virtual  void Main (  ){}
    }
