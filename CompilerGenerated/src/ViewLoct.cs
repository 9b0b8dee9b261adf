    /*
     * Exposes a GO array in the inspector, but every method, setLoc included, is empty, so the
     * component does nothing at run time.
     */
    using UnityEngine;
    using UnityScript.Lang;
    using Boo.Lang;
    [System.Serializable]
    public class ViewLoct : MonoBehaviour
    {
        public GameObject[] GO ;
        public virtual  void Start (  ){}
        
        public virtual  void Update (  ){}
        
        public virtual  void setLoc (  ){}
        
        public virtual  void Main (  ){}
    }
