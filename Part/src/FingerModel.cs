/*
 * On enable, destroys every child of GO[3], shows GO[0] and GO[1] and hides GO[2], so GO needs at
 * least four entries.
 */
using UnityEngine;

public class FingerModel : MonoBehaviour
{
    /// <summary>
    /// 按键顺序：返回按钮、编辑页面、删除合并模型界面
    /// </summary>
    public GameObject[] GO;

    void Start()
    {

    }

    void OnEnable()
    {
        if (GO[3].transform.childCount > 0)
        {
            for (int i = 0; i < GO[3].transform.childCount; i++)
            {
                // Destroy is deferred to the end of the frame, so the loop bound and indices stay
                // valid.
                Destroy(GO[3].transform.GetChild(i).gameObject);
            }
        }
        NGUITools.SetActive(GO[0], true);
        NGUITools.SetActive(GO[1], true);
        NGUITools.SetActive(GO[2], false);
    }
}
