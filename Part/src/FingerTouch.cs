/*
 * Handles one-finger input on the camera this script sits on. Update hit-tests the touch against
 * objects named "Model…": on Began it selects the model and records the drag origin; on Moved it
 * drags the model in its local x/y plane, scaled by RotateCamera.distance; on Ended it either adds
 * the model to the combine grid, builds the reduce contact map or makes a plain selection,
 * depending on SimplePublic.editToggleId. For reduce, changeReduceColor gathers every model
 * connected through GetCollision.collisionMap into SimplePublic.mapClick and colors them by kind.
 * changeReduce, called from ModelImage_Delete, reselects a model and rebuilds the reduceGrid
 * thumbnails. Selection and mode state is shared with EditSimple and ConfirmReduce through
 * SimplePublic statics.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 模型编辑的手势操作控制
/// </summary>
public class FingerTouch : MonoBehaviour
{

    /// <summary>
    /// 判断是否有滑动
    /// </summary>
    private int fingerMoveFlag;
    /// <summary>
    /// Holds the model under the touch, hit-tested again in every frame that has one touch.
    /// </summary>
    private GameObject collisionObj;
    private float maxTouchDelta;
    /// <summary>
    /// 模型父物体
    /// </summary>
    public GameObject model;
    /// <summary>
    /// 模型材质
    /// </summary>
    public Material[] material;

    /// <summary>
    /// 按键顺序：返回按钮、编辑页面、删除合并模型界面
    /// </summary>
    public GameObject[] GO;

    /// <summary>
    /// 修改模型父物体
    /// </summary>
    public GameObject modifyModel;
    private Vector3 startFingerPos;
    private Vector3 nowFingerPos;
    private float xMoveDistance;
    private float yMoveDistance;
    /// <summary>
    /// changeModelTag reads this object, so it must be assigned before that method is called.
    /// </summary>
    private GameObject invokeObj;
    private int backValue;//表示手指滑动方向
    private bool singleFlag = false;
    /// <summary>
    /// Holds the model position and touch position captured at Began; a drag is always measured
    /// from these, not accumulated frame by frame.
    /// </summary>
    private Vector3 modelOldPos;
    private Vector3 touchOldPos;
    private float xOffset;
    private float yOffset;
    private Vector3 fingerPos = new Vector3();
    /// <summary>
    /// Stays true from a Began on a model until the touch ends.
    /// </summary>
    private bool moveFlag = false;
    /// <summary>
    /// Holds the model being dragged; it is null when no drag is under way.
    /// </summary>
    private GameObject collisionObjMove;
    /// <summary>
    /// 合并项预设
    /// </summary>
    public GameObject modelCombineItem;
    /// <summary>
    /// 削减项预设
    /// </summary>
    public GameObject modelReduceItem;
    /// <summary>
    /// 合并模型面板
    /// </summary>
    private GameObject combinePanel;
    /// <summary>
    /// 合并模型模型显示Scroll View
    /// </summary>
    private GameObject combineScrollView;
    /// <summary>
    /// 合并模型Gtid
    /// </summary>
    private GameObject combineGrid;
    /// <summary>
    /// 合并模型内部模型数量
    /// </summary>
    private int combineCount = 0;
    /// <summary>
    /// 削减模型面板
    /// </summary>
    private GameObject reducePanel;
    /// <summary>
    /// 削减模型模型显示Scroll View
    /// </summary>
    private GameObject reduceScrollView;
    /// <summary>
    /// 获取削减面板可用模型碰撞体
    /// </summary>
    private GameObject getReduceCollisionObj;
    /// <summary>
    /// 削减模型内部模型数量
    /// </summary>
    private int reduceCount = 0;
    /// <summary>
    /// 削减模型表格
    /// </summary>
    public GameObject reduceGrid;

    void Start()
    {

    }

    void Update()
    {
        // Only frames with exactly one touch are handled; two or more fingers do nothing here.
        if (Input.touchCount == 1)
        {
            collisionObj = ToolMethod.getCollisionObc(GetComponent<Camera>(), Input.GetTouch(0).position);
            // A selectable model's name starts with "Model" and has a kind digit at index 5, which
            // later code reads with Substring(5, 1).
            if (collisionObj != null && collisionObj.name.StartsWith("Model"))
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    // rotateFlag is cleared while a model is held and set again in the Ended
                    // branch below.
                    SimplePublic.rotateFlag = false;
                    collisionObjMove = collisionObj;
                    touchOldPos = Input.GetTouch(0).position;
                    modelOldPos = collisionObjMove.transform.localPosition;
                    moveFlag = true;
                    // In combine and reduce modes colors are left alone here; the Ended handlers
                    // below recolor instead.
                    if ((SimplePublic.editToggleId != 4 && SimplePublic.editToggleId != 5))
                    {
                        for (int i = 0; i < model.transform.childCount; i++)
                        {
                            foreach (Material material in model.transform.GetChild(i).GetComponent<Renderer>().materials)
                            {
                                material.color = SimplePublic.colorList[19];
                            } 
                        }
                        foreach (Material material in collisionObjMove.GetComponent<Renderer>().materials)
                        {
                            material.color = Color.red;
                        } 
                    }
                    // The selection changes on Began in every mode, before any drag or release
                    // handling.
                    SimplePublic.selectModelSin = collisionObjMove;
                }
            }
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (collisionObjMove != null)
                {
                    SimplePublic.rotateFlag = true;
                    collisionObjMove = null;
                    moveFlag = false;
                    // In move mode, ModelMove.initData runs again after each drag ends.
                    if (SimplePublic.editToggleId == 2)
                    {
                        GO[1].GetComponent<EditSimple>().EditBottomPanel.transform.GetChild(0).GetComponent<ModelMove>().initData();
                    }
                }
            }
            // Dragging also requires reduceMoveFlag, which ConfirmReduce.OnDisable sets back to
            // true.
            if (Input.GetTouch(0).phase == TouchPhase.Moved && (SimplePublic.reduceMoveFlag))
            {
                if (moveFlag)
                {
                    xOffset = Input.GetTouch(0).position.x - touchOldPos.x;
                    yOffset = Input.GetTouch(0).position.y - touchOldPos.y;
                    // A 10-pixel dead zone keeps small finger jitter during a tap from moving the
                    // model.
                    if (Mathf.Abs(xOffset) > 10 || Mathf.Abs(yOffset) > 10)
                    {
                        // Screen x is subtracted and screen y added, at 0.0015 world units per
                        // pixel per unit of camera distance. For example, with distance 10 and
                        // xOffset 100, x drops by 1.5 while z is unchanged.
                        collisionObjMove.transform.localPosition = new Vector3(modelOldPos.x - 0.0015f * gameObject.GetComponent<RotateCamera>().distance * xOffset, modelOldPos.y + 0.0015f * gameObject.GetComponent<RotateCamera>().distance * yOffset, modelOldPos.z);
                    }
                }
            }
            else
            {
                // A release reaches here in the same frame as the release block above, and the
                // model is hit-tested again at the lifted position, so a drag that ends off any
                // model does nothing.
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    collisionObj = ToolMethod.getCollisionObc(GetComponent<Camera>(), Input.GetTouch(0).position);
                    if (collisionObj != null && collisionObj.name.StartsWith("Model") && SimplePublic.editSimpleFlag)
                    {

                        if (SimplePublic.editToggleId == 4)
                        {
                            // The combine panel is EditBottomPanel child 2, its child 2 is the
                            // scroll view and that view's child 0 is the grid.
                            combinePanel = GO[1].GetComponent<EditSimple>().EditBottomPanel.transform.GetChild(2).gameObject;//合并的Panel
                            NGUITools.SetActive(combinePanel, true);
                            combineScrollView = combinePanel.transform.GetChild(2).gameObject;//显示模型的ScrollView
                            combineGrid = combineScrollView.transform.GetChild(0).gameObject;//显示模型的Grid
                            NGUITools.SetActive(GO[1].GetComponent<EditSimple>().promptCombineLabel, false);//移除提示性文字
                            NGUITools.SetActive(combineScrollView, true);//显示出合并的模型
                            string kind = collisionObj.name.Substring(5, 1);
                            // The "CombineModel" tag marks a model already listed, so tapping it
                            // again adds no duplicate item; deleteCombineImage resets the tag to
                            // "Untagged".
                            if (collisionObj.tag != "CombineModel")
                            {
                                collisionObj.tag = "CombineModel";
                                GameObject combineItem = NGUITools.AddChild(combineGrid, modelCombineItem);
                                // The item name is "combineItem" plus the model name from index 5,
                                // which ModelImage_Delete reverses. For example, "Model3a" becomes
                                // "combineItem3a", and Substring(11) gives "3a" back, so the name
                                // is rebuilt as "Model3a".
                                combineItem.name = "combineItem" + collisionObj.name.Substring(5);
                                combineItem.transform.GetChild(0).GetComponent<UISprite>().spriteName = "SimpleReduce_" + kind;
                                combineItem.transform.GetChild(0).GetComponent<UISprite>().color = collisionObj.GetComponent<Renderer>().material.color;
                                combineGrid.GetComponent<UIGrid>().repositionNow = true;
                            }
                        }
                        else if (SimplePublic.editToggleId == 5 && !SimplePublic.modelReduceConfirm)
                        {
                            foreach (Material material in collisionObj.GetComponent<Renderer>().materials)
                            {
                                material.color = Color.red;
                            } 
                            SimplePublic.selectModelSin = collisionObj;
                            // The tapped model becomes the root of a fresh contact map, and every
                            // connected model is recolored.
                            changeReduceColor(SimplePublic.modelTypeClick, SimplePublic.mapClick, SimplePublic.selectModelSin);
                        }
                        else
                        {

                            for (int i = 0; i < model.transform.childCount; i++)
                            {
                                foreach (Material material in model.transform.GetChild(i).GetComponent<Renderer>().materials)
                                {
                                    material.color = SimplePublic.colorList[19];
                                } 
                            }
                            foreach (Material material in collisionObj.GetComponent<Renderer>().materials)
                            {
                                material.color = Color.red;
                            } 
                                SimplePublic.selectModelSin = collisionObj;
                                // Stores the scale and position the model had when it was
                                // selected.
                                SimplePublic.modelScaleOriginal = SimplePublic.selectModelSin.transform.localScale;
                                SimplePublic.modelPositionOriginal = SimplePublic.selectModelSin.transform.localPosition;
                        }
                    }
                }
            }
        }

    }



    /// <summary>
    /// 手势滑动的方向判断
    /// </summary>
    /// <returns></returns>
    private int judueFinger()
    {
        // startFingerPos is set only on Began, so later phases measure from the point where the
        // touch started.
        if (Input.GetTouch(0).phase == TouchPhase.Began)//记录手指触碰屏幕时候的起点
        {
            startFingerPos = Input.GetTouch(0).position;
        }
        nowFingerPos = Input.GetTouch(0).position;

        xMoveDistance = Mathf.Abs(nowFingerPos.x - startFingerPos.x);
        yMoveDistance = Mathf.Abs(nowFingerPos.y - startFingerPos.y);
        // The dominant axis decides the result. For a start of (100,100) and a current point of
        // (130,110), dx 30 beats dy 10 and the move is rightward, so it returns -1. Equal
        // distances, including no movement, fall to the vertical branch and return -2.
        if (xMoveDistance > yMoveDistance)
        {
            if ((nowFingerPos.x - startFingerPos.x) > 0)
            {
                backValue = -1;//x 正方向
            }
            else
            {
                backValue = 1;//x 负方向
            }
        }
        else
        {
            if ((nowFingerPos.y - startFingerPos.y) > 0)
            {
                backValue = 2;//y 正方向
            }
            else
            {
                backValue = -2;//y 负方向
            }
        }
        return backValue;
    }

    /// <summary>
    /// 进行合并投掷操作之后过一定的时间进行模型标记改变
    /// </summary>
    /// <param name="waitTime"></param>
    private void changeModelTag(float waitTime)
    {
        // The tag depends only on the material name: "bg" gives "CombineModel", and any other name
        // gives "Untagged".
        if (invokeObj.GetComponent<Renderer>().material.name == "bg")
        {
            invokeObj.tag = "CombineModel";
        }
        else
        {
            invokeObj.tag = "Untagged";
        }
    }

    /// <summary>
    /// 改变打开削减界面时候所有模型的颜色
    /// </summary>
    /// <param name="modelType"></param>
    /// <param name="map"></param>
    /// <param name="reduceObj"></param>
    private void changeReduceColor(int[] modelType,Dictionary<string,GameObject> map,GameObject reduceObj)
    {
        // mapClick is rebuilt from scratch, seeded with the tapped model and then filled with
        // every model reachable through contacts.
        SimplePublic.mapClick.Clear();
        SimplePublic.mapClick.Add(reduceObj.name, reduceObj);
        getConModel(reduceObj);
        changeMapMaterial(SimplePublic.mapClick, modelType);
    }
    /// <summary>
    /// 得到选中物体的接触体
    /// </summary>
    /// <param name="map"></param>
    /// <param name="reduceObj"></param>
    /// <returns></returns>
    private Dictionary<string,GameObject> getCollisionModel(Dictionary<string,GameObject> map,GameObject reduceObj)
    {
        // The passed map is cleared and returned, and it holds the model, its direct contacts and
        // their contacts, keyed by name.
        map.Clear();
        LanralorChan.LanralorLog.Log("=======map.count======" + map.Count);
        map.Add(reduceObj.name, reduceObj);
        foreach (GameObject obj in reduceObj.GetComponent<GetCollision>().collisionMap.Values)
        {
            if (!map.ContainsKey(obj.name))
            {
                map.Add(obj.name, obj);
            }
            // This walk goes only two levels deep. If A touches B, B touches C and C touches D,
            // starting from A collects A, B and C but not D.
            foreach (GameObject obj1 in obj.GetComponent<GetCollision>().collisionMap.Values)
            {
                if (!map.ContainsKey(obj1.name))
                {
                    map.Add(obj1.name, obj1);
                }
            }
        }
        return map;
    }

    private void changeMapMaterial(Dictionary<string, GameObject> map,int[] modelType)
    {
        // Resets the per-kind counters, so the first model of each kind in the map starts again at
        // colorList[0].
        for (int j = 0; j < modelType.Length; j++)
                    {
                        modelType[j] = 0;
                    }

        if (map.Count > 0)
        {
            // Before the map models are colored, every model gets the neutral colorList[19].
            for (int i = 0; i < model.transform.childCount; i++)
            {
                foreach (Material material in model.transform.GetChild(i).GetComponent<Renderer>().materials)
                {
                    material.color = SimplePublic.colorList[19];
                } 
            }

            int colorIndex = 0;
            foreach (GameObject obj in map.Values)
            {
                // The kind digit at name index 5 is parsed as an int, so modelType must be longer
                // than the largest kind digit.
                colorIndex = int.Parse(obj.gameObject.name.Substring(5, 1));
                if (obj == SimplePublic.selectModelSin)
                {
                    foreach (Material material in obj.GetComponent<Renderer>().materials)
                    {
                        material.color = Color.red;
                    } 
                }
                else
                {
                    foreach (Material material in obj.GetComponent<Renderer>().materials)
                    {
                        material.color = SimplePublic.colorList[modelType[colorIndex]];
                    } 
                }
                // The counter advances for the selected model too, so it uses up a color slot.
                // With Model2a (selected), Model2b and Model1c in that order, Model2a is red,
                // Model2b gets colorList[1] and Model1c gets colorList[0].
                modelType[colorIndex]++;
            }
        }
        else
        {
            // With an empty map, every model gets material[0] instead of a color tint.
            for (int i = 0; i < model.transform.childCount; i++)
            {
                model.transform.GetChild(i).GetComponent<Renderer>().material = material[0];
            }
        }
    }
    

    /// <summary>
    /// 删除合并项中选中的小图
    /// </summary>
    /// <param name="imageItem"></param>
    /// <param name="modelName"></param>
    public void deleteCombineImage(GameObject imageItem,string modelName)
    {
        Destroy(imageItem);
        for (int i = 0; i < model.transform.childCount; i++)
        {
            if (model.transform.GetChild(i).name == modelName)
            {
                // Untagging the matching model lets it be added to the combine list again.
                model.transform.GetChild(i).gameObject.tag = "Untagged";
            }
        }
        combineGrid.GetComponent<UIGrid>().repositionNow = true;
        // combineGrid must already have been set by a combine tap. The destroyed item still counts
        // until the frame ends, so a count of 1 means the list is now empty: the prompt returns
        // and the grid is hidden.
        if (combineGrid.transform.childCount == 1)
        {
            NGUITools.SetActive(GO[1].GetComponent<EditSimple>().promptCombineLabel, true);
            NGUITools.SetActive(combineGrid, false);
        }
    }

    /// <summary>
    /// 底层小图的选择
    /// </summary>
    /// <param name="nowSelectImage"></param>
    /// <param name="selectModelName"></param>
    public void changeReduce(GameObject nowSelectImage,string selectModelName)
    {

        for (int i = 0; i < model.transform.childCount; i++)
        {
            // If no child has this name, the previous selection is kept.
            if (model.transform.GetChild(i).name == selectModelName)
            {
                SimplePublic.selectModelSin = model.transform.GetChild(i).gameObject;
            }
        }
        // mapClick is recolored with the new selection but not rebuilt, so the thumbnails keep the
        // same set of models.
        changeMapMaterial(SimplePublic.mapClick,SimplePublic.modelTypeClick);
        for (int i = 0; i < reduceGrid.transform.childCount; i++)
        {
            Destroy(reduceGrid.transform.GetChild(i).gameObject); 
        }
        // Builds one thumbnail per mapClick entry, named "reduceItem" plus the model name from
        // index 5; ModelImage_Delete.selectModel rebuilds the model name with Substring(10).
        foreach (GameObject obj in SimplePublic.mapClick.Values)
        {
            string kind = obj.name.Substring(5, 1);
            GameObject reduceItem = NGUITools.AddChild(reduceGrid, modelReduceItem);
            reduceItem.name = "reduceItem" + obj.name.Substring(5);
            reduceItem.transform.GetChild(0).GetComponent<UISprite>().spriteName = "SimpleReduce_" + kind;
            if (obj == SimplePublic.selectModelSin)
            {
                // Child 1 of an item marks the selected model's thumbnail.
                NGUITools.SetActive(reduceItem.transform.GetChild(1).gameObject, true);  
            }
            // The thumbnail copies the color the model has after changeMapMaterial, so the
            // thumbnails match the scene.
            reduceItem.transform.GetChild(0).GetComponent<UISprite>().color = obj.GetComponent<Renderer>().material.color;
        }
        reduceGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    private void getConModel(GameObject obj)
    {
        // Depth-first walk over the contacts, and the recursion depth can reach the number of
        // connected models.
        foreach (GameObject obj1 in obj.GetComponent<GetCollision>().collisionMap.Values)
        {
            // The ContainsKey check stops cycles such as A touching B and B touching A from
            // recursing forever, and the truth test on obj1 skips destroyed entries.
            if (obj1 && !SimplePublic.mapClick.ContainsKey(obj1.name))
            {
                SimplePublic.mapClick.Add(obj1.name, obj1);
                getConModel(obj1);
            }
        }
    }
}
