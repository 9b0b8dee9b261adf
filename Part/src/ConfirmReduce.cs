/*
 * Confirmation dialog for cutting the selected model out of the models it touches. Start binds the
 * cancel and confirm buttons, and OnEnable sets SimplePublic.modelReduceConfirm and allocates
 * working storage. Confirm starts one reduce coroutine for each entry in the selected model's
 * GetCollision.collisionMap. Each coroutine runs subtractive CSG on that contact model, tints it
 * red, removes the selected model from SimplePublic.mapClick, destroys it after the frame ends and
 * closes the dialog. OnDisable empties reduceGrid and restores the flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 模型削减确认键
/// </summary>
public class ConfirmReduce : MonoBehaviour
{
    /// <summary>
    /// 关闭确认窗口按钮
    /// </summary>
    public GameObject cancelBtn;
    /// <summary>
    /// 确认模型削减按键
    /// </summary>
    public GameObject sureBtn;
    /// <summary>
    /// 模型父物体
    /// </summary>
    public GameObject Model;
    /// <summary>
    /// 削减模型界面按钮
    /// </summary>
    public GameObject reduceModel;
    /// <summary>
    /// 削减模型表格
    /// </summary>
    public GameObject reduceGrid;
    /// <summary>
    /// 削减模型预设
    /// </summary>
    public GameObject reducePrefab;

    private GameObject reduceObj;
    /// <summary>
    /// Passed to PerformCSG with slot 0 holding the selected model and slot 1 one contact model.
    /// </summary>
    private GameObject[] reduceModels;

    private List<GameObject> combineModels;

    private GameObject[] combineReduce;

    private GameObject remainReduce;

    void Start()
    {
        UIEventListener.Get(cancelBtn).onClick = cancel;
        UIEventListener.Get(sureBtn).onClick = sure;
    }

    void OnEnable()
    {
        // While this is true, a tap in reduce mode skips FingerTouch.Update's contact-map branch
        // and falls through to its general selection branch instead.
        SimplePublic.modelReduceConfirm = true;
        reduceModels = new GameObject[2];
        combineReduce = new GameObject[2];
        combineModels = new List<GameObject>();
    }

    void cancel(GameObject button)
    {
        NGUITools.SetActive(gameObject, false);
        NGUITools.SetActive(reduceModel, true);
    }

    void sure(GameObject sure)
    {
        combineModels.Clear();
        // If collisionMap is empty, no coroutine starts, nothing is cut and the dialog stays open.
        foreach (GameObject remain in SimplePublic.selectModelSin.GetComponent<GetCollision>().collisionMap.Values)
        {
            StartCoroutine(reduce(remain, SimplePublic.selectModelSin));
        }
    }


    private IEnumerator reduce(GameObject remain, GameObject reduce)
    {
        reduceModels.Initialize();
            reduceModels[0] = reduce;
            reduceModels[1] = remain;
        CSGObject subtractTarget = null;
        // When the loop ends, subtractTarget holds the CSGObject of the last element, reduceModels[1], which
        // is the contact model.
        for (int i = 0; i < reduceModels.Length; i++)
        {
            subtractTarget = reduceModels[i].GetComponent<CSGObject>();
        }
        subtractTarget.PerformCSG(CsgOperation.ECsgOperation.CsgOper_Subtractive, reduceModels);
        // Setting every material on the contact model's renderer to red marks which model was cut.
        foreach (Material mr in reduceModels[1].GetComponent<Renderer>().materials)
        {

            mr.color = Color.red;
        }
        
        SimplePublic.mapClick.Remove(SimplePublic.selectModelSin.name);
        // The selected model is destroyed only after this end-of-frame wait, so it still exists
        // for the rest of the frame.
        yield return new WaitForEndOfFrame();
        Destroy(SimplePublic.selectModelSin);
        
        NGUITools.SetActive(gameObject, false);
        NGUITools.SetActive(reduceModel, true);
    }

    void OnDisable()
    {
        // Destroy takes effect at the end of the frame, so childCount and the child indices stay
        // fixed while this loop runs.
        for (int i = 0; i < reduceGrid.transform.childCount; i++)
        {
            Destroy(reduceGrid.transform.GetChild(i).gameObject);
        }
        // Setting reduceMoveFlag back to true lets FingerTouch drag models again.
        SimplePublic.reduceMoveFlag = true;
        SimplePublic.modelReduceConfirm = false;
    }
}
