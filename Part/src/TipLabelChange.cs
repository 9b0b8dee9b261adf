/*
 * Runs a wait-tip panel from static InitApp state, but only when this object is named
 * "sjs_Tip_Wait_Panel". Enabling locks the button GO[0] and shows InitApp.TipLabel in the label
 * GO[2]. Once InitApp.Errorbool is raised, Update unlocks the button and shows the tip as text.
 * Disabling resets everything.
 */
using UnityEngine;

public class TipLabelChange : MonoBehaviour
{

    #region 私有变量

    //布局数组
    public GameObject[] GO;

    #endregion

    #region Unity方法
    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        switch (transform.name)
        {
            case "sjs_Tip_Wait_Panel":
                if(InitApp.Errorbool)
                {
                    GO[0].GetComponent<UIButton>().isEnabled=true;
                    NGUITools.SetActiveSelf(GO[1], false);
                    //将错误提示改为文本提示
                    GO[2].transform.localPosition = new Vector3(0f, 80f, 0f);
                    GO[2].GetComponent<UILabel>().text=InitApp.TipLabel;
                }
                // The flag is cleared every frame, so the error branch runs once each time the
                // flag is raised.
                InitApp.Errorbool=false;
                break;
            default:
                break;
        }
    }
    void OnEnable()
    {
        switch (transform.name)
        {
            case "sjs_Tip_Wait_Panel":
                GO[0].GetComponent<UIButton>().isEnabled = false;
                GO[2].GetComponent<UILabel>().text=InitApp.TipLabel;
                break;
            default:
                break;
        }
    }
    void OnDisable()
    {
        switch (transform.name)
        {
            case "sjs_Tip_Wait_Panel":
                // Emptied so that a later enable shows no stale tip unless InitApp sets a new one.
                InitApp.TipLabel=string.Empty;
                GO[2].transform.localPosition = new Vector3(0f, 0f, 0f);
                GO[0].GetComponent<UIButton>().isEnabled = false;
                NGUITools.SetActiveSelf(GO[1], true);
                break;
            default:
                break;
        }
    }
    #endregion
}
