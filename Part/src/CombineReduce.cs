/*
 * Prepares the confirmation list for reducing models. sure needs more than one entry in
 * SimplePublic.mapClick and otherwise shows the MoveCollision prompt. openConfirm fills reduceGrid
 * with one item per entry, and cancel closes the panel, restores bottomPanel and resets
 * EditSimple.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 简易打印合并体前部分的数据处理 
/// </summary>
public class CombineReduce : MonoBehaviour {

    public  GameObject[] reduceModel;
    public  GameObject Model;
    public  Material[] material;
    public int number;
    public GameObject bottomPanel;
    private GameObject reduceObj;
    public GameObject cancelBtn;
    public GameObject sureBtn;
    public GameObject reduceConfirm;
    public GameObject confirmCancel;
    public GameObject editPanel;
    public GameObject reduceItem;
    public GameObject reduceGrid;

    void Start() {
        number = 0;
        UIEventListener.Get(cancelBtn).onClick = cancel;
        UIEventListener.Get(sureBtn).onClick = sure;
    }

	private void cancel(GameObject button) {
        NGUITools.SetActive(this.gameObject, false);
        NGUITools.SetActive(bottomPanel, true);
        editPanel.GetComponent<EditSimple>().initData();
    }

    private void sure(GameObject button) {
        if (SimplePublic.mapClick.Count > 1) {
            NGUITools.SetActive(reduceConfirm, true);
            openConfirm(SimplePublic.mapClick);
        } else { 
        //提示信息
            LanralorPublic.prompt_flag = true;
            LanralorPublic.prompt_string = "MoveCollision";
            NGUITools.SetActive(Lanralor.static_GO[0], true);
        }
    }
   public void openConfirm(Dictionary<string, GameObject> confirmMap) { 
    //button 图标
        string modelID;
        GameObject confirmObj;
        foreach (GameObject go in confirmMap.Values) {
            // Character 5 of the model name picks the sprite: C and R share the combine sprite,
            // and any other value uses SimpleReduce_ plus that character.
            modelID = go.name.Substring(5, 1);
            confirmObj = NGUITools.AddChild(reduceGrid, reduceItem);
            // Item names carry the model name from position 5 onward.
            confirmObj.name = "reduceItem" + go.name.Substring(5);
            if (modelID != "C" && modelID != "R") {
                confirmObj.transform.GetChild(0).GetComponent<UISprite>().spriteName = "SimpleReduce_" + modelID;
            } else {
                confirmObj.transform.GetChild(0).GetComponent<UISprite>().spriteName = "SimpleReduce_Combine";
            }
            //选中的模型对应的图表
            if (go == SimplePublic.selectModelSin) {
                NGUITools.SetActive(confirmObj.transform.GetChild(1).gameObject, true);
            }
            // The icon takes the model's current material color, the same tint the model shows in
            // the scene.
            confirmObj.transform.GetChild(0).GetComponent<UISprite>().color = go.GetComponent<Renderer>().material.color;
        }
        // Makes the UIGrid lay out the newly added items.
        reduceGrid.GetComponent<UIGrid>().repositionNow = true;
    }
}
