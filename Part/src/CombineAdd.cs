/*
 * Runs the combine step of simple printing. On enable it tints each model under Model by its type.
 * On confirm it merges every object tagged CombineModel into one, using an additive CSG operation.
 * The merge is a chain, so each pass folds the running result into the next tagged object. Cancel
 * and confirm both close this panel, show bottomPanel and call EditSimple.initData, and OnDisable
 * clears the list items and tags.
 */
using UnityEngine;
/// <summary>
/// 	简易打印合并线
/// </summary>
public class CombineAdd : MonoBehaviour {
    public GameObject cancelBtn;
    public GameObject sureBtn;
    public GameObject combinePrefab;
    public GameObject Model;
    public Material[] material;
    public GameObject bottomPanel;
    private GameObject combineObj;
    public GameObject Scrollow;
    public GameObject promptCombineLabel;
	public GameObject editPanel;
    private GameObject[] combineModel;
    /// <summary>
    /// Count per model type, indexed by the single digit at name position 5, so types 0 to 8 fit;
    /// the array is recreated on every enable.
    /// </summary>
    public int[] modelType;
    private GameObject[] addModels;
    private GameObject remainModel;
    public GameObject loadData;

    void Awake() {
        addModels = new GameObject[2];
    }

	void Start () {
        UIEventListener.Get(cancelBtn).onClick = cancel;
        UIEventListener.Get(sureBtn).onClick = combine;
	}

    void OnEnable() {
        modelType=new int[9];
        int index = 0;
        if (Model.transform.childCount < 20) {
            for (int j = 0; j < Model.transform.childCount; j++) {
                // Each model of a type takes the next color: the first of type 3 uses
                // colorList[0], the second colorList[1].
                index = int.Parse(Model.transform.GetChild(j).gameObject.name.Substring(5,1));
                Model.transform.GetChild(j).GetComponent<Renderer>().material.color = SimplePublic.colorList[modelType[index]];
                modelType[index]++;
            }
        } else {
            for (int j = 19; j < Model.transform.childCount; j++) {
                Model.transform.GetChild(j).GetComponent<Renderer>().material.color = SimplePublic.colorList[modelType[0]];
            }
        }
        NGUITools.SetActive(promptCombineLabel, true);
    }

    private void cancel(GameObject button) {
        NGUITools.SetActive(this.gameObject, false);
		NGUITools.SetActive(bottomPanel,true);
		editPanel.GetComponent<EditSimple>().initData();
    }

    private void combine(GameObject button) {
        // Clearing this stops AddSimpleModel.replaceModel from swapping a single model after a
        // merge.
        SimplePublic.replaceModel = false;
        combineModel=GameObject.FindGameObjectsWithTag("CombineModel");
        if (combineModel.Length > 1) {
            CSGObject mergeTarget=null;
            // Example with three tagged objects: pass 0 merges 0 and 1, pass 1 merges that result
            // with 2, and each pass destroys addModels[0], leaving one object.
            for (int j = 0; j < combineModel.Length-1; j++) {
                if (j==0) {
                    addModels[0] = combineModel[0];
                    addModels[1] = combineModel[1];
                }else{
                    addModels[0] = remainModel;
                    addModels[1] = combineModel[j+1];
                }
                for (int k = 0; k < addModels.Length; k++) {
                    // After this loop mergeTarget is the CSGObject of addModels[1], the object
                    // that is kept.
                    mergeTarget = addModels[k].GetComponent<CSGObject>();
                }
                mergeTarget.PerformCSG(CsgOperation.ECsgOperation.CsgOper_Additive, addModels);
                // The collider is refreshed from the merged mesh so later hit tests follow the new
                // shape.
                addModels[1].GetComponent<MeshCollider>().sharedMesh = addModels[1].GetComponent<MeshFilter>().mesh;
                foreach (Material mat in addModels[1].GetComponent<Renderer>().materials) {
                    mat.color = Color.red;
                }
                remainModel = addModels[1];
                Destroy(addModels[0]);
            }
            addModels[1].GetComponent<GetCollision>().collisionMap.Clear();
            // The name is Model0 plus a counter, so character 5 is 0 and OnEnable treats merged
            // objects as type 0; untagging removes the object from the next search.
            addModels[1].name = "Model0" + SimplePublic.combineNumber;
            addModels[1].tag = "Untagged";
            SimplePublic.combineNumber++;
        }
        NGUITools.SetActive(this.gameObject, false);
        NGUITools.SetActive(bottomPanel, true);
        editPanel.GetComponent<EditSimple>().initData();
    }
    void OnDisable() {
        // The bound is the list's item count, and Model children at the same indexes are untagged.
        for (int i = 0; i < Scrollow.transform.GetChild(0).childCount; i++) {
            Destroy(Scrollow.transform.GetChild(0).GetChild(i).gameObject);
            if (Model.transform.GetChild(i).gameObject) {
                Model.transform.GetChild(i).gameObject.tag = "Untagged";
            }
        }
        NGUITools.SetActive(Scrollow, false);
        NGUITools.SetActive(promptCombineLabel, true);
    }
}
