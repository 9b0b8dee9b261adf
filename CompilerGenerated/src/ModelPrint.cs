/*
 * Shows the loaded model's real size and lets the user mark the model for the app and start
 * printing. Update turns mesh bounds and scale into millimetres each frame and publishes them
 * through LanralorPublic.modeSizeNow. InitToggle may fetch the model's stored mark and tick the
 * matching toggle, while a toggle click posts the chosen modelTag back. The print button takes a
 * screenshot, stores a transform matrix in InitApp.modelParam and only then opens PrintConPanel.
 */
using UnityEngine;
using System.Collections;
using System;
using Object = UnityEngine.Object;
using MiniJSON;
using System.Collections.Generic;

[Serializable]
public class ModelPrint : MonoBehaviour {
	public GameObject ModelTestPanel;
	public GameObject ModelPrintBtn;
	public int modelTag = 0;
	public GameObject PrintConPanel;
	public GameObject Model;
	public GameObject modelSizeLabel;

	public Vector3 size;
	public float x;
	public float y;
	public float z;
	public Vector3 modelScale;
	
	public virtual void Awake (){
		LanralorPublic.machineSizeL = InitApp.Machines_Actual_L;
		LanralorPublic.machineSizeW = InitApp.Machines_Actual_W;
		LanralorPublic.machineSizeH = InitApp.Machines_Actual_H;
		// Children 0, 1 and 2 of ModelTestPanel map in order to modelTag 0, 1 and 2, the same
		// indices getModelState uses when it ticks a toggle.
		UIEventListener.Get(ModelTestPanel.transform.GetChild(0).gameObject).onClick = NoMark;
		UIEventListener.Get(ModelTestPanel.transform.GetChild(1).gameObject).onClick = Normal;
		UIEventListener.Get(ModelTestPanel.transform.GetChild(2).gameObject).onClick = NoNormal;
		UIEventListener.Get(ModelPrintBtn).onClick = print;
	}
	
	public virtual void Start (){
		
	}
	
	public virtual void Update (){
		size = Model.GetComponent<MeshFilter>().mesh.bounds.size;
		modelScale = Model.transform.localScale;
		// Each axis is the mesh bounds times local scale in millimetres: LoadSTL fits the largest
		// build dimension to 200 units on every axis. It recomputes every frame, so a changed
		// scale or machine size shows at once.
		float mm = Mathf.Max(float.Parse(InitApp.Machines_Actual_L), Mathf.Max(float.Parse(InitApp.Machines_Actual_W), float.Parse(InitApp.Machines_Actual_H))) / 200f;
		x = size.x * modelScale.x * mm;
		y = size.y * modelScale.y * mm;
		z = size.z * modelScale.z * mm;
		LanralorPublic.modeSizeNow = new Vector3(x,y,z);
		modelSizeLabel.GetComponent<UILabel>().text = "X: " + x.ToString("f1") + "  Y: " + y.ToString("f1") + "  " + "Z: " + z.ToString("f1");
	}

	/// <summary>
	/// When printFlag is 1 or 2 the panel is hidden. Otherwise the state is fetched only for
	/// admins, and for anyone else the panel keeps its current visibility.
	/// </summary>
	public virtual void InitToggle (){
		modelTag = 0;
			if(LanralorPublic.printFlag == 1 || LanralorPublic.printFlag ==2 )
				NGUITools.SetActiveSelf(ModelTestPanel,false);
			else{
				if(InitApp.is_admin == "1")
					StartCoroutine(getModelState("http://www.modelprint.example/app/stlUrl"));
			}
		
	}

	/// <summary>
	/// Posts the stl id with the session cookie. A failed request raises the shared load-error
	/// flags. A reply with is_for_app "0", "1" or "2" ticks toggle 0, 1 or 2, and any other value
	/// leaves every toggle unchanged.
	/// </summary>
	public virtual IEnumerator getModelState (string url){
		WWWForm Form = new WWWForm();
		Form.AddField("id",LanralorPublic.stlId);
		Hashtable headers = Form.headers;
		byte[] rawData = Form.data;            
		headers["Cookie"] = "PHPSESSID=" + InitApp.User_PHPSESSID  +";";   
        WWW  www = new WWW(url, rawData, headers);
		yield return www;
		if(www.error != null){
			LanralorPublic.loadbackFlag = true;
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Request_an_error_return";
		}else{
			Dictionary<string, object> ru=Json.Deserialize(www.text) as Dictionary<string, object>;
			NGUITools.SetActiveSelf(ModelTestPanel, true);
			if(object.Equals(ru["is_for_app"], "0")){
				(ModelTestPanel.transform.GetChild(0).GetComponent(typeof(UIToggle)) as UIToggle).value = true;
			}else if(object.Equals(ru["is_for_app"], "1")){
				(ModelTestPanel.transform.GetChild(1).GetComponent(typeof(UIToggle)) as UIToggle).value = true;
			}else if(object.Equals(ru["is_for_app"], "2")){
				(ModelTestPanel.transform.GetChild(2).GetComponent(typeof(UIToggle)) as UIToggle).value = true;		
			}
		}
		www.Dispose();
	}

	public virtual void NoMark (GameObject toogle){		
		modelTag = 0;
		StartCoroutine(uploadData("http://www.modelprint.example/app/canforapp"));
	}
	
	public virtual void Normal (GameObject toogle){
		modelTag = 1;
		StartCoroutine(uploadData("http://www.modelprint.example/app/canforapp"));
	}
	
	public virtual void NoNormal (GameObject toogle){
		modelTag = 2;
		StartCoroutine(uploadData("http://www.modelprint.example/app/canforapp"));
		
	}
	
	/// <summary>
	/// Starting the coroutine by name lets it be stopped by name with StopCoroutine("Screen").
	/// </summary>
	public virtual void print (GameObject button){
		InitApp.MainToParameterSettings = false;
		StartCoroutine("Screen");
	}

	/// <summary>
	/// Sends the stl id and modelTag as type. Only a failed request is reported, through the same
	/// flags as getModelState, and any reply body is ignored.
	/// </summary>
	public virtual IEnumerator uploadData (string _Url){
		
		WWWForm Form = new WWWForm();
		
		Form.AddField("id",LanralorPublic.stlId);
		Form.AddField("type",modelTag);
		Hashtable headers = Form.headers;
		byte[] rawData = Form.data;            
		headers["Cookie"] = "PHPSESSID=" + InitApp.User_PHPSESSID  +";";   
        WWW  www = new WWW(_Url, rawData, headers);
		yield return www;
		if(www.error != null){
			LanralorPublic.loadbackFlag = true;
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Request_an_error_return";
		}
		www.Dispose();
	}

	/// <summary>
	/// The factor is 1 when the largest renderer bound times 568 is at most 200, and 200 divided by
	/// that product otherwise. Example: a largest bound of 0.5 gives 284, so the factor is 200/284,
	/// about 0.70. Each axis of local scale is divided by ModelScaleLWH and multiplied by this
	/// factor.
	/// </summary>
	public virtual void saveModelInfo (){
		Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
		bounds = Model.renderer.bounds;
		float max =Mathf.Max((bounds.size.x * 568) , (bounds.size.y * 568));
		max = Mathf.Max(max , (bounds.size.z * 568));
		if(max <= 200){
			max = 1.0f;
		}else{
			max = 200f / max;
		}
		
		float x =  ( Model.transform.localScale.x /InitApp.ModelScaleLWH ) * max;
		float y =  (Model.transform.localScale.y /InitApp.ModelScaleLWH ) * max;
		
		Vector3 scale = new Vector3(x , y ,( Model.transform.localScale.z/InitApp.ModelScaleLWH ) *max );
		Matrix4x4 matrix = Matrix4x4.TRS(Model.transform.position, Model.transform.rotation, scale);
		InitApp.modelParam = matrix;
	}
	
	/// <summary>
	/// Waiting for the end of the frame lets the screenshot start first. The matrix is saved before
	/// switching panels, so the print panel can read it.
	/// </summary>
	public virtual IEnumerator Screen (){
		StartCoroutine(LanralorPublic.ScreenImage());
		yield return new WaitForEndOfFrame();
		InitApp.StlDesFlag = false;
		saveModelInfo();
		AndroidBack.nextScene(PrintConPanel);
	}

	/// <summary>
	/// Clearing isModelTest and hiding the panel means the next InitToggle decides visibility
	/// again.
	/// </summary>
	public virtual void OnDisable (){
		LanralorPublic.isModelTest = false;
		NGUITools.SetActiveSelf(ModelTestPanel,false);
	}
	
	public virtual void Main (){
		
	}
}
