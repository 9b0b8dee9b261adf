/*
 * Drives the model editing screen. Awake binds five mode buttons plus delete and print, and
 * OnEnable shows the model root, sets SimplePublic.editSimpleFlag and resets the view through
 * initData. Each mode handler writes a code from 1 to 5 into SimplePublic.editToggleId, which
 * FingerTouch reads to decide what a tap does. changeBtn highlights the chosen button and shows
 * the matching bottom panel. printModel merges every model mesh into a copy of addModel, or takes
 * the single model as it is, and hands the result to LanralorPublic.createStl.
 */
using UnityEngine;
using LanralorChan;

/// <summary>
/// 挂载模型编辑按钮
/// </summary>
public class EditSimple : MonoBehaviour
{
    /// <summary>
    /// 编辑底部的标签
    /// </summary>
    public GameObject BottomPanel;
    /// <summary>
    /// 编辑底部按键
    /// </summary>
    public GameObject EditBottomPanel;
    /// <summary>
    /// 编辑按键
    /// </summary>
    public GameObject[] ButtonBtn;
    /// <summary>
    /// 模型父物体
    /// </summary>
    public GameObject Model;
    /// <summary>
    /// 删除按键
    /// </summary>
    public GameObject deleteBtn;
    /// <summary>
    /// 模型标签修改面板
    /// </summary>
    public GameObject modifyPanel;
    /// <summary>
    /// 模型材质
    /// </summary>
    public Material[] material;
    /// <summary>
    /// 模型打印按键
    /// </summary>
    public GameObject printBtn;
    /// <summary>
    /// 模型合并项预设
    /// </summary>
    public GameObject combinePrefab;
    public static byte[] imageData;
    public GameObject SimpleObject;
    public GameObject bg;
    /// <summary>
    /// 日志预设
    /// </summary>
    public GameObject re_log;

    public GameObject jumpPanel;

    /// <summary>
    /// 修改模型父物体
    /// </summary>
    public GameObject modifyPanelModel;
    /// <summary>
    /// FingerTouch hides this prompt when the first combine item is added and shows it again when
    /// the last item is removed.
    /// </summary>
    public GameObject promptCombineLabel;
    public GameObject promptReduceLabel;
    /// <summary>
    /// 合并模型原始物体
    /// </summary>
    public GameObject addModel;

    public GameObject remainModel;

    /// <summary>
    /// 缩放面板
    /// </summary>
    public GameObject scalePanel;

    void Awake()
    {
        // These bindings fix the order of ButtonBtn as modify, move, rotate, combine, reduce.
        // initData, changeBtn and OnDisable all index five entries, each with a normal icon at
        // child 0, a highlighted icon at child 1 and a label at child 2.
        UIEventListener.Get(ButtonBtn[0]).onClick = modifySimpleBtn;
        UIEventListener.Get(ButtonBtn[1]).onClick = moveSimpleBtn;
        UIEventListener.Get(ButtonBtn[2]).onClick = rotateSimpleBtn;
        UIEventListener.Get(ButtonBtn[3]).onClick = conbineSimpleBtn;
        UIEventListener.Get(ButtonBtn[4]).onClick = reduceSimpleBtn;
        UIEventListener.Get(deleteBtn).onClick = deleteSimpleBtn;
        UIEventListener.Get(printBtn).onClick = printModel;
    }

    void OnEnable()
    {
        LanralorLog.Log("======进入模型编辑页面=======");
        NGUITools.SetActive(SimpleObject, true);
        NGUITools.SetActive(bg, false);
        NGUITools.SetActive(re_log, false);
        // FingerTouch acts on a tap that ends on a model only while this flag is true.
        SimplePublic.editSimpleFlag = true;//模型编辑面板已经打开
        initData();
    }

    /// <summary>
    /// 模型编辑界面载入默认数据
    /// </summary>
    public void initData()
    {
        //设定默认打开界面默认编辑模型
        if (SimplePublic.selectModelSin == null)
        {
            // Falls back to the last child of Model, so Model must have at least one child at this
            // point.
            SimplePublic.selectModelSin = Model.transform.GetChild(Model.transform.childCount - 1).gameObject;
        }
        for (int i = 0; i < Model.transform.childCount; i++)
        {
            // Every model gets material[0] and then the selected one gets material[1], so material
            // needs at least two entries.
            Model.transform.GetChild(i).GetComponent<Renderer>().material = material[0];
        }
        SimplePublic.selectModelSin.GetComponent<Renderer>().material = material[1];
        NGUITools.SetActive(deleteBtn, true);
        NGUITools.SetActive(BottomPanel, true);
        for (int i = 0; i < 5; i++)
        {
            NGUITools.SetActive(ButtonBtn[i].transform.GetChild(1).gameObject, false);
            NGUITools.SetActive(ButtonBtn[i].transform.GetChild(0).gameObject, true);
            ButtonBtn[i].transform.GetChild(2).GetComponent<UILabel>().color = new Color(0.57f, 0.57f, 0.57f);
        }
        // Code 0 means no mode is chosen, and FingerTouch then treats a tap as a plain selection.
        SimplePublic.editToggleId = 0;
    }

    /// <summary>
    /// 模型编辑界面修改按钮的方法
    /// </summary>
    /// <param name="button"></param>
    void modifySimpleBtn(GameObject button)
    {
        for (int i = 0; i < 5; i++)
        {
            NGUITools.SetActive(ButtonBtn[i].transform.GetChild(1).gameObject, false);
            NGUITools.SetActive(ButtonBtn[i].transform.GetChild(0).gameObject, true);
            ButtonBtn[i].transform.GetChild(2).GetComponent<UILabel>().color = new Color(0.57f, 0.57f, 0.57f);
        }
        // Unlike the other modes, modify does not call changeBtn, so no button is highlighted and
        // BottomPanel stays visible while the scale panel opens.
        NGUITools.SetActive(deleteBtn, false);
        SimplePublic.editToggleId = 1;
        if (SimplePublic.selectModelSin != null)
        {
            AndroidBack.nextScene(scalePanel);
        }
    }

    /// <summary>
    /// 模型编辑界面移动按钮的方法
    /// </summary>
    /// <param name="button"></param>
    void moveSimpleBtn(GameObject button)
    {
        // The guard makes a repeated click on the mode that is already active do nothing.
        if (SimplePublic.editToggleId != 2)
        {
            SimplePublic.editToggleId = 2;
            // Resets the ModelMove component on EditBottomPanel child 0 before the panel is shown;
            // FingerTouch calls the same initData after each drag ends in move mode.
            gameObject.GetComponent<EditSimple>().EditBottomPanel.transform.GetChild(0).GetComponent<ModelMove>().initData();
            changeBtn(button);
            NGUITools.SetActive(BottomPanel, false);
        }
    }

    /// <summary>
    /// 模型编辑界面旋转按钮的方法
    /// </summary>
    /// <param name="button"></param>
    void rotateSimpleBtn(GameObject button)
    {
        if (SimplePublic.editToggleId != 3)
        {
            SimplePublic.editToggleId = 3;
            changeBtn(button);
            NGUITools.SetActive(BottomPanel, false);
        }
    }

    /// <summary>
    /// 模型编辑界面结合按钮的方法
    /// </summary>
    /// <param name="button"></param>
    void conbineSimpleBtn(GameObject button)
    {
        // In mode 4, FingerTouch adds each model tapped afterwards to the combine grid.
        if (SimplePublic.editToggleId != 4)
        {
            SimplePublic.editToggleId = 4;
            changeBtn(button);
            NGUITools.SetActive(BottomPanel, false);
        }
    }

    /// <summary>
    /// 模型编辑界面削减按钮的方法
    /// </summary>
    /// <param name="button"></param>
    void reduceSimpleBtn(GameObject button)
    {
        // In mode 5, FingerTouch builds the contact map of each model tapped afterwards.
        if (SimplePublic.editToggleId != 5)
        {
            SimplePublic.editToggleId = 5;
            changeBtn(button);
            NGUITools.SetActive(BottomPanel, false);
        }
    }

    /// <summary>
    /// 模型编辑界面删除按钮的方法
    /// </summary>
    /// <param name="button"></param>
    void deleteSimpleBtn(GameObject button)
    {
        Debug.Log("=======删除模型=====");
        // The destroyed model still counts as a child until the frame ends, so a childCount above
        // 1 means at least one other model remains.
        Destroy(SimplePublic.selectModelSin);

        if (Model.transform.childCount > 1)
        {
            // Picks child 0 unless child 0 is the model being deleted, in which case it picks
            // child 1. For children A, B and C, deleting A selects B and deleting C selects A. If
            // the deleted model is the only child, no replacement is chosen.
            SimplePublic.selectModelSin = Model.transform.GetChild(Model.transform.GetChild(0).gameObject == SimplePublic.selectModelSin ? 1 : 0).gameObject;
            SimplePublic.selectModelSin.GetComponent<Renderer>().material = material[1];
        }
    }

    /// <summary>
    /// 改变模型编辑按键
    /// </summary>
    /// <param name="btn"></param>
    void changeBtn(GameObject btn)
    {
        // The clicked button is matched by GameObject name, not by reference.
        for (int i = 0; i < 5; i++)
        {
            if (btn.name == ButtonBtn[i].name)
            {
                bool highlighted = ButtonBtn[i].transform.GetChild(1).GetComponent<UISprite>().active;
                // Only applies the highlighted icon and red label if the button is not highlighted
                // already.
                if (!highlighted)
                {
                    NGUITools.SetActive(ButtonBtn[i].transform.GetChild(0).gameObject, false);
                    NGUITools.SetActive(ButtonBtn[i].transform.GetChild(1).gameObject, true);
                    ButtonBtn[i].transform.GetChild(2).GetComponent<UILabel>().color = new Color(0.9f, 0.13f, 0.16f);
                }
                // Of the first four EditBottomPanel children, this shows the one whose name starts
                // with the same three characters as the clicked button's name and hides the other
                // three.
                for (int j = 0; j < 4; j++)
                {
                    if (btn.name.Substring(0, 3) == EditBottomPanel.transform.GetChild(j).name.Substring(0, 3))
                    {
                        NGUITools.SetActive(EditBottomPanel.transform.GetChild(j).gameObject, true);
                    }
                    else
                    {
                        NGUITools.SetActive(EditBottomPanel.transform.GetChild(j).gameObject, false);
                    }
                }
            }
            else
            {
                // Every button that was not clicked goes back to its normal icon and grey label.
                NGUITools.SetActive(ButtonBtn[i].transform.GetChild(1).gameObject, false);
                NGUITools.SetActive(ButtonBtn[i].transform.GetChild(0).gameObject, true);
                ButtonBtn[i].transform.GetChild(2).GetComponent<UILabel>().color = new Color(0.57f, 0.57f, 0.57f);
            }
            NGUITools.SetActive(deleteBtn, false);
        }

    }



    /// <summary>
    /// 打印模型
    /// </summary>
    /// <param name="button"></param>
    void printModel(GameObject button)
    {
        int childrenCount = Model.transform.childCount;
        // Whenever at least one model exists, jumpId is set and static_GO[2] is shown before the
        // export.
        if (childrenCount >= 1)
        {
            SimplePublic.jumpId = 3;
            NGUITools.SetActive(SimplePublic.static_GO[2], true);
        }
        // With several models, all their meshes are merged into one before export.
        if (childrenCount > 1)
        {
            ///判断模型是否进行合并，不用合并则直接导出stl文件。
            UnityEngine.MeshRenderer[] meshRenders = Model.GetComponentsInChildren<MeshRenderer>();
            Material[] materials = new Material[meshRenders.Length];
            for (int i = 0; i < meshRenders.Length; i++)
            {
                materials[i] = meshRenders[i].sharedMaterial;
            }
            MeshFilter[] meshFilters = Model.GetComponentsInChildren<MeshFilter>();
            CombineInstance[] combineInstances = new CombineInstance[meshFilters.Length];
            for (int i = 0; i < meshFilters.Length; i++)
            {
                // Each entry pairs the shared mesh with its local-to-world matrix, so the merged
                // vertices sit in world space where the models appear on screen.
                combineInstances[i].mesh = meshFilters[i].sharedMesh;
                combineInstances[i].transform = meshFilters[i].transform.localToWorldMatrix;
            }
            // The copy is placed at the origin with no rotation, so its own transform adds no
            // offset or turn to the world-space vertices.
            GameObject newObj = (GameObject)GameObject.Instantiate(addModel, new Vector3(0, 0, 0), Quaternion.identity);
            // A fresh Mesh receives the merge, so the mesh of the addModel source is not written
            // to.
            newObj.GetComponent<MeshFilter>().mesh = new Mesh();
            newObj.GetComponent<MeshFilter>().mesh.CombineMeshes(combineInstances);
            StartCoroutine(LanralorPublic.ScreenImage());
            LanralorPublic.createStl(newObj, "simplePrintModel.stl", 0);
        }
        else if (childrenCount == 1)
        {
            StartCoroutine(LanralorPublic.ScreenImage());
            // A single model is exported directly without merging.
            LanralorPublic.createStl(Model.transform.GetChild(0).gameObject, "simplePrintModel.stl", 1);
        }
    }

    void OnDisable()
    {
        SimplePublic.editSimpleFlag = false;
        for (int i = 0; i < 5; i++)
        {
            NGUITools.SetActive(ButtonBtn[i].transform.GetChild(1).gameObject, false);
            NGUITools.SetActive(ButtonBtn[i].transform.GetChild(0).gameObject, true);
            ButtonBtn[i].transform.GetChild(2).GetComponent<UILabel>().color = new Color(0.57f, 0.57f, 0.57f);
        }
        // Every child of EditBottomPanel is hidden here, not only the four that changeBtn toggles.
        for (int i = 0; i < EditBottomPanel.transform.childCount; i++)
        {
            NGUITools.SetActive(EditBottomPanel.transform.GetChild(i).gameObject, false);
        }
    }
}
