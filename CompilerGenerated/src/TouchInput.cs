    /*
     * Logs single-finger drags: on each frame where exactly one touch has moved, it prints the
     * touch count and that touch's delta since the last frame. Nothing else uses the delta.
     */
    using UnityEngine;
    using UnityScript.Lang;
    using Boo.Lang;
    [System.Serializable]
    public class TouchInput : MonoBehaviour
    {
        public virtual  void Start (  ){}
        
        public virtual  void Update (  )
        {
            // Frames with two or more touches are ignored, so pinch gestures produce no output.
            if ((((Input.touchCount == 1))))
            {
                UnityEngine.Vector2 touchDelta;
                if ((Input.GetTouch(0).phase == TouchPhase.Moved))
                {
                    touchDelta = ((Input.GetTouch(0)).deltaPosition );
                    print("touchCount===" + Input.touchCount);
                    print("touchDeltaPosition===" + touchDelta);
                }
                
            }
            
        }
        
        public virtual  void Main (  ){}
    }
