/*
 * Toggles two objects with this panel's own active state: while an object named "sjs_Draw_Panel"
 * is enabled, GO is shown and bg is hidden, and disabling it reverses both.
 */
using UnityEngine;

public class BackRT : MonoBehaviour
{
    #region 私有变量
   public GameObject GO;
   public GameObject bg;
   
    #endregion

    #region Unity方法
    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnEnable()
    {
        switch (transform.name)
        {
            case "sjs_Draw_Panel":
                NGUITools.SetActiveSelf(GO,true);
                NGUITools.SetActiveSelf(bg,false);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Mirrors OnEnable, so bg comes back whenever the panel is closed.
    /// </summary>
    void OnDisable()
    {
        switch (transform.name)
        {
            case "sjs_Draw_Panel":
                NGUITools.SetActiveSelf(GO,false);
                NGUITools.SetActiveSelf(bg,true);
                break;
            default:
                break;
        }
    }
    #endregion
}
