/*
 * Shares model-editing state through static fields. Awake publishes the inspector array GO as
 * static_GO and resets the click map, the type counters and the edit mode; Start builds the colour
 * list, hides the first two GO objects and reads the session and the printer's build size from
 * LanralorPublic. Because both methods overwrite the statics, a new instance resets the editing
 * state left by any earlier one.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimplePublic : MonoBehaviour
{
    /***
	 * 打印机模型模型编辑类
	 * ***/

    public GameObject[] GO;
    public static GameObject[] static_GO;

    //---共有方法---开始
    public static int editToggleId = 0; //缩放模型按钮类型

    public static bool addSimpleFlag = false;
    public static bool editSimpleFlag = false;

    public static GameObject selectModelSin = null; //当前点击模型

    public static bool editModify = false;
    public static Vector3 modifyScale;

    //设置滑动条部分-----开始
    public static float machineX;
    public static float machineY;
    public static float machineZ;

    //设置滑动条部分-----结束
    public static string User_PHPSESSID;
    //---共有方法---结束
    public static bool replaceModel;
    public static bool simpleFlag = false;
    public static int jumpId; //记录退出到哪个页面

    public Material[] material;
    public GameObject Model;
    static public Color[] colorList;
    public static bool modelReduceConfirm;
    public static int[] modelTypeClick;
    public static bool rotateFlag = true;
    public static Dictionary<string, GameObject> mapClick;
    public static int combineNumber;
    public static bool reduceMoveFlag = true;

    //缩放滑动部分位置保存
    public static Vector3 modelScaleOriginal;
    public static Vector3 modelPositionOriginal;

    // Use this for initialization
    void Awake()
    {
        mapClick = new Dictionary<string, GameObject>();
        // Nine counters, all zero after creation; each new array replaces any earlier one.
        modelTypeClick = new int[9];

        static_GO = GO;
        editToggleId = 0;
        combineNumber = 0;
    }

    void Start()
    {
        // The array must exist before createMaterial fills its 20 slots, so this order matters.
        colorList = new Color[20];
        createMaterial();
        replaceModel = true;
        NGUITools.SetActive(GO [0], false);
        NGUITools.SetActive(GO [1], false);

        User_PHPSESSID = LanralorPublic.userSession;
        //设置滑动条部分-----开始
        machineX = float.Parse(LanralorPublic.machineSizeL);
        machineY = float.Parse(LanralorPublic.machineSizeW);
        machineZ = float.Parse(LanralorPublic.machineSizeH);
    }

    //创建材质
    private void createMaterial()
    {
        colorList [0] = new Color(0.8f, 0.8f, 0.4f, 0.5f);
        colorList [1] = new Color(0.4f, 0.8f, 0.8f, 0.5f);
        colorList [2] = new Color(1f, 0.6f, 0.8f, 0.5f);
        colorList [3] = new Color(1f, 0.8f, 0.6f, 0.5f);
        colorList [4] = new Color(1f, 0.4f, 0.4f, 0.5f);
        colorList [5] = new Color(0.6f, 0.8f, 0.4f, 0.5f);
        colorList [6] = new Color(0.4f, 0.4f, 0.6f, 0.5f);
        colorList [7] = new Color(0.6f, 0.8f, 0.2f, 0.5f);
        colorList [8] = new Color(1f, 0.6f, 0f, 0.5f);
        colorList [9] = new Color(1f, 0.8f, 0f, 0.5f);
        colorList [10] = new Color(1f, 0f, 0.2f, 0.5f);
        colorList [11] = new Color(1f, 0.6f, 0.4f, 0.5f);
        colorList [12] = new Color(0.8f, 1f, 0f, 0.5f);
        colorList [13] = new Color(0.8f, 0.2f, 0.6f, 0.5f);
        colorList [14] = new Color(0.6f, 0.8f, 0.2f, 0.5f);
        colorList [15] = new Color(1f, 0.4f, 0f, 0.5f);
        colorList [16] = new Color(0.6f, 0.2f, 0.4f, 0.5f);
        colorList [17] = new Color(0.8f, 0.8f, 0.2f, 0.5f);
        colorList [18] = new Color(0.4f, 0.4f, 0.2f, 0.5f);
        colorList [19] = new Color(0.556f, 0.682f, 0.909f, 0.5f);
    }
}
