/*
 * Builds a simple-print scene by placing copies of the SimpleModel prefabs under the Model parent
 * and exporting them as an STL file. Each model-picker button has two handlers. Pressing and
 * releasing it (AddModel) drops a copy where the touch lands on an object whose name starts with
 * Rotat. Clicking it (replaceModel) swaps the only child, or adds one at the origin when Model is
 * empty. Every new instance goes through changModelMaterial, which highlights it and records it as
 * SimplePublic.selectModelSin, and SimplePrint merges several children into one mesh before
 * handing the result to LanralorPublic.createStl.
 */
using UnityEngine;

public class AddSimpleModel :MonoBehaviour {
    /// <summary>
    /// Buttons and panels are read by index: Awake uses entries 1 to 10 and OnEnable uses 11, 13
    /// and 14, so the array needs at least 15 elements.
    /// </summary>
    public GameObject[] GO;
    public GameObject Model;
    public GameObject[] SimpleModel;
    private GameObject AddObject;
    public GameObject modifyPanel;
    public GameObject combinePrefab;
    public GameObject removeAllBtn;
    public GameObject modelEditBtn;
    public Camera cameraMain;
    private Vector3 collisionPos;
    public Material[] material;
    /// <summary>
    /// Set on press and kept until release; the prefab used is SimpleModel[modelId - 1], so IDs
    /// start at 1.
    /// </summary>
    private int modelId = 0;
    private int oldModelId;
    /// <summary>
    /// Suffix appended to each instance name; it only grows, so a prefab name gets 1, then 2, and
    /// so on for as long as this component lives.
    /// </summary>
    private int modelNumber = 1;
    public GameObject addModel;
    public GameObject remainModel;


    void Awake() {
        GameObject simplePrintBtn = GO[1];
        GameObject cube_model = GO[2];
        GameObject cylinder_model = GO[3];
        GameObject circular_model = GO[4];
        GameObject ellipse_model = GO[5];
        GameObject recliningFange_model = GO[6];
        GameObject straightAngle_model = GO[7];
        GameObject bevelingFange_model = GO[8];
        GameObject flatPlate_model = GO[9];
        GameObject cone_model = GO[10];
        UIEventListener.Get(simplePrintBtn).onClick = SimplePrint;
        // Each model button gets both onPress and onClick, so one tap reaches AddModel for press
        // and release and also replaceModel for the click.
        UIEventListener.Get(cube_model).onPress = AddModel;
        UIEventListener.Get(cylinder_model).onPress = AddModel;
        UIEventListener.Get(circular_model).onPress = AddModel;
        UIEventListener.Get(ellipse_model).onPress = AddModel;
        UIEventListener.Get(recliningFange_model).onPress = AddModel;
        UIEventListener.Get(straightAngle_model).onPress = AddModel;
        UIEventListener.Get(bevelingFange_model).onPress = AddModel;
        UIEventListener.Get(flatPlate_model).onPress = AddModel;
        UIEventListener.Get(cone_model).onPress = AddModel;
        UIEventListener.Get(cube_model).onClick = replaceModel;
        UIEventListener.Get(cylinder_model).onClick = replaceModel;
        UIEventListener.Get(circular_model).onClick = replaceModel;
        UIEventListener.Get(ellipse_model).onClick = replaceModel;
        UIEventListener.Get(recliningFange_model).onClick = replaceModel;
        UIEventListener.Get(straightAngle_model).onClick = replaceModel;
        UIEventListener.Get(bevelingFange_model).onClick = replaceModel;
        UIEventListener.Get(flatPlate_model).onClick = replaceModel;
        UIEventListener.Get(cone_model).onClick = replaceModel;
        UIEventListener.Get(removeAllBtn).onClick = removeAll;
        UIEventListener.Get(modelEditBtn).onClick = modelEdit;
    }
    /// <summary>
    /// Shows GO[13], hides GO[11] and GO[14], and raises addSimpleFlag while this component is
    /// enabled; OnDisable lowers it again.
    /// </summary>
    void OnEnable() {
        NGUITools.SetActive(GO[13], true);
        NGUITools.SetActive(GO[11], false);
        NGUITools.SetActive(GO[14], false);
        SimplePublic.addSimpleFlag = true;
    }
    private void removeAll(GameObject button) {
        if (Model.transform.childCount > 0) {
            // Destroy is deferred to the end of the frame, so childCount stays fixed during this
            // loop and every child is visited.
            for (int i = 0; i < Model.transform.childCount; i++) {
                Destroy(Model.transform.GetChild(i).gameObject);
            }
        }
    }

    //打开多模型编辑界面
    private void modelEdit(GameObject button) {
        // The editor opens only when at least one model exists; jumpId 2 is left in SimplePublic
        // for the opened panel.
        if (Model.transform.childCount > 0) {
            SimplePublic.jumpId = 2;
            NGUITools.SetActive(SimplePublic.static_GO[2], true);
        }
    }

    private void replaceModel(GameObject button) {
        // The model number is whatever follows the first 12 characters of the button name, e.g. a
        // suffix of 4 selects SimpleModel[3].
        oldModelId = int.Parse(button.name.Substring(12));
        // Replacement needs exactly one child and SimplePublic.replaceModel set, which
        // CombineAdd.combine clears; with two or more children a click changes nothing.
        if (Model.transform.childCount == 1 && SimplePublic.replaceModel) {
            GameObject removeChild = Model.transform.GetChild(0).gameObject;
            Vector3 removeScalue = removeChild.transform.localScale;
            // Destroy is deferred, so removeChild's position is still readable on the next line
            // and it still counts in changModelMaterial's loop.
            Destroy(removeChild);
            AddObject = (GameObject)Instantiate(SimpleModel[oldModelId - 1], removeChild.transform.localPosition, SimpleModel[oldModelId - 1].transform.localRotation);
            AddObject.name = SimpleModel[oldModelId - 1].name+modelNumber;
            AddObject.transform.parent = Model.transform;
            // The replacement keeps the old model's position and scale but takes the prefab's
            // rotation.
            AddObject.transform.localScale = removeScalue;
            modelNumber += 1;
            changModelMaterial(AddObject);
        } else if (Model.transform.childCount == 0) {
            int modelId = int.Parse(button.name.Substring(12));
            AddObject = (GameObject)Instantiate(SimpleModel[modelId - 1], new Vector3(0, 0, 0), SimpleModel[modelId - 1].transform.localRotation);
            AddObject.name = SimpleModel[modelId - 1].name + modelNumber;
            AddObject.transform.parent = Model.transform;
            modelNumber += 1;
            changModelMaterial(AddObject);
        }
    }
    /// <summary>
    /// 添加模型
    /// </summary>
    /// <param name="button">Button.</param>
    private void AddModel(GameObject button, bool isPressed) {
        // Press only records which prefab to place and pauses rotation; the model is placed on
        // release.
        if (isPressed) {
            modelId = int.Parse(button.name.Substring(12));
            SimplePublic.rotateFlag = false;
        } else {
            // Release reads the first touch, and a model is placed only if the object found under
            // it has a name starting with Rotat.
            Vector3 screenPos = Input.GetTouch(0).position;//记录touch
            GameObject collisionObj = ToolMethod.getCollisionObc(cameraMain.GetComponent<Camera>(), Input.GetTouch(0).position);
            if (collisionObj != null && collisionObj.name.StartsWith("Rotat")) {
                collisionPos = ToolMethod.getCollisionObcPos(cameraMain.GetComponent<Camera>(), Input.GetTouch(0).position);
                int modelCount = Model.transform.childCount;
                // x and y come from the hit point and z from the prefab's own local position, so
                // the model sits on the prefab's depth plane.
                Vector3 tempPos = SimpleModel[modelId-1].transform.localPosition;
                // Both branches build the same instance, so the existing child count does not
                // change placement.
                if (modelCount > 0) {
                    AddObject = (GameObject)Instantiate(SimpleModel[modelId-1], new Vector3(collisionPos.x, collisionPos.y, tempPos.z), SimpleModel[modelId-1].transform.localRotation);
                    AddObject.name = SimpleModel[modelId - 1].name + modelNumber;
                    AddObject.transform.parent = Model.transform;
                    modelNumber += 1;
                    changModelMaterial(AddObject);
                } else {
                    AddObject = (GameObject)Instantiate(SimpleModel[modelId - 1], new Vector3(collisionPos.x, collisionPos.y, tempPos.z), SimpleModel[modelId - 1].transform.localRotation);
                    AddObject.name = SimpleModel[modelId - 1].name + modelNumber;
                    AddObject.transform.parent = Model.transform;
                    modelNumber += 1;
                    changModelMaterial(AddObject);
                    }
                }
            // Rotation is turned back on after every release, whether or not a model was placed.
            SimplePublic.rotateFlag = true;
        }
    }

    /// <summary>
    /// 简易打印
    /// </summary>
    /// <param name="button">Button.</param>
    private void SimplePrint(GameObject button) {
        // jumpId 3 is set for any non-empty scene; with no children nothing is exported.
        int simpleModelNum = Model.transform.childCount;
		
        if (simpleModelNum >= 1) {
            SimplePublic.jumpId = 3;
        }
        if (simpleModelNum > 1) {//简易打印
            MeshRenderer[] meshRenderers = Model.GetComponentsInChildren<MeshRenderer>();
            Material[] materials = new Material[meshRenderers.Length];
            for (int i = 0; i < meshRenderers.Length; i++) {
                materials[i] = meshRenderers[i].sharedMaterial;
            }
            MeshFilter[] meshFilters = Model.GetComponentsInChildren<MeshFilter>();
            CombineInstance[] combineInstances = new CombineInstance[meshFilters.Length];
            for (int i = 0; i < meshFilters.Length; i++) {
                combineInstances[i].mesh = meshFilters[i].sharedMesh;
                // localToWorldMatrix bakes each child's world position, rotation and scale into
                // the combined vertices, so the merged mesh keeps the on-screen layout.
                combineInstances[i].transform = meshFilters[i].transform.localToWorldMatrix;
            }
            // The merged mesh goes on a new instance of addModel at the origin, and the children
            // under Model stay in place.
            GameObject combineObj = (GameObject)Instantiate(addModel, new Vector3(0, 0, 0), Quaternion.identity);
            combineObj.GetComponent<MeshFilter>().mesh = new Mesh();
            combineObj.GetComponent<MeshFilter>().mesh.CombineMeshes(combineInstances);
            StartCoroutine(LanralorPublic.ScreenImage());
            // The last argument differs by path: 0 for the merged object, 1 when a single child is
            // exported directly.
            LanralorPublic.createStl(combineObj, "simplePrintModel.stl", 0);
        } else if (simpleModelNum == 1) {
            StartCoroutine(LanralorPublic.ScreenImage());
            LanralorPublic.createStl(Model.transform.GetChild(0).gameObject, "simplePrintModel.stl", 1);
        }
    }
    /// <summary>
    /// Resets every child under Model to material[0] and then gives go material[1], so only go ends
    /// up with the second material.
    /// </summary>
    private void changModelMaterial(GameObject go) {
        for (int i = 0; i < Model.transform.childCount; i++) {
            Model.transform.GetChild(i).GetComponent<Renderer>().material = material[0];
        }
        go.GetComponent<Renderer>().material = material[1];
        SimplePublic.selectModelSin = go;
    }
    void OnDisable() {
        SimplePublic.addSimpleFlag = false;
    }
}
