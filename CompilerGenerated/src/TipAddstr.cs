    /*
     * Ties GO's visibility to input focus: every frame GO is shown while this object's UIInput is
     * selected and hidden otherwise.
     */
    using UnityEngine;
    using UnityScript.Lang;
    using Boo.Lang;
    [System.Serializable]
    public class TipAddstr : MonoBehaviour
    {
        public GameObject GO ;
        public virtual  void Start (  ){}
        
        public virtual  void Update (  )
        {
            if (((UIInput) this.transform.GetComponent(typeof(UIInput))).isSelected)
            {
                // The active check stops SetActiveSelf from being called every frame; if a parent
                // of GO is inactive, activeInHierarchy stays false and the call repeats.
                if (!this.GO.activeInHierarchy)
                {
                    NGUITools.SetActiveSelf(this.GO, true);
                }
                
            }
            else
            {
                if (this.GO.activeInHierarchy)
                {
                    NGUITools.SetActiveSelf(this.GO, false);
                }
                
            }
            
        }
        
        public virtual  void Main (  ){}
    }
