using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 合并项的选择和删除
/// </summary>
public class ModelImage_Delete : MonoBehaviour
{
    /// <summary>
    /// 模型按键
    /// </summary>
    public GameObject modelSprite;
    /// <summary>
    /// 删除模型按键
    /// </summary>
    public GameObject deleteImage;
    /// <summary>
    /// 模型name初次标签
    /// </summary>
    private static Dictionary<string, int> bj;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(deleteImage).onClick = delete;
        UIEventListener.Get(modelSprite).onClick = selectModel;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 删除模型
    /// </summary>
    /// <param name="button"></param>
    void delete(GameObject button)
    {
        // The parent is named "combineItem" plus the model suffix. Removing the 11-character
        // prefix and adding "Model" rebuilds the model's name.
        string modelName = "Model" + button.transform.parent.name.Substring(11);
        // Only combine items are handled, and this object's name must be at least 11 characters
        // long.
        switch (transform.name.Substring(0, 11))
        {
            case "combineItem":
                Debug.Log("=======删除模型======");
                SimplePublic.static_GO[3].GetComponent<FingerTouch>().deleteCombineImage(button.transform.parent.gameObject, modelName);
                break;
        }
    }

    /// <summary>
    /// 选择模型进行规定操作
    /// </summary>
    /// <param name="button"></param>
    void selectModel(GameObject button)
    {
        // The parent is named "reduceItem" plus the suffix, so 10 characters are stripped.
        // FingerTouch is expected on static_GO[3].
        string modelName = "Model" + button.transform.parent.name.Substring(10);
        SimplePublic.static_GO[3].GetComponent<FingerTouch>().changeReduce(button.transform.parent.gameObject, modelName);
    }
}
