/*
 * Lets the user pick a print width for the uploaded photo and sends the photo and settings to the
 * server to make a model. Each instance acts by its GameObject name. The
 * "garvevik_UploadSelectPar_Panel" instance holds width and widthMax and refreshes the width/depth
 * labels every frame from the slider. The reduce, add and sure buttons read those values through
 * GO[0]. A successful upload stores the returned ids and URLs in static fields and moves on to the
 * scene in GO[2].
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;

[System.Serializable]
public class UploadSelectPar : MonoBehaviour {

	public GameObject[] GO;
    private float machineMax;
    private float max;
    public float widthMax;
    private float widthOld; 
	private float depthOld; 
	public float sliderValue;
	public float width;
	private float depth;

	public void OnEnable(){
		switch (name) {
				case "garvevik_UploadSelectPar_Panel":
					// Pixel size divided by 5 gives the default width and depth. For 1000x600 px:
					// widthOld 200, depthOld 120, max 200; with Machines_Actual_W "210",
					// machineMax is 200 and widthMax is 200*200/200 = 200.
					widthOld = LanralorPublic.imagePrintSize.x/5;
					depthOld = LanralorPublic.imagePrintSize.y/5;
					max = widthOld <= depthOld?depthOld:widthOld;
					machineMax = float.Parse(InitApp.Machines_Actual_W)-10;
					// widthMax scales the width so the longer side fits machineMax. For 600x1000
					// px: widthOld 120, max 200, so widthMax is 120 when machineMax is 200.
					widthMax = widthOld * machineMax / max;
					GO[2].GetComponent<UILabel>().text = ((int)widthMax).ToString();
					// The slider maps linearly from 30 at 0 to widthMax at 1, so it starts at the
					// default width.
					GO[3].GetComponent<UISlider>().value = (widthOld-30)/(widthMax-30);
					break;
			}
		}

	public void Update(){
		switch (name) {
		case "garvevik_UploadSelectPar_Panel":
			sliderValue = GO[3].GetComponent<UISlider> ().value;
			// With slider 0.5 and widthMax 200, width is 115 and depth is 120*115/200 = 69,
			// keeping the photo's aspect ratio.
			width = 30 + sliderValue * (widthMax-30);
			depth = depthOld * width  / widthOld;
			GO[0].GetComponent<UILabel>().text = ((int)width).ToString();
			GO[1].GetComponent<UILabel>().text = ((int)depth).ToString();
			break;
		}
	}
	
	public void OnClick () {
		print("=======OnClick======"+name);
		switch (name) {
		case "UploadSelectPar_Sure_Button":
	            PublicMethods.WebPrintDataAndBasi = PublicMethods.Default_Basi_Dic;
				StartCoroutine (ImagePrint ());
			break;
		case "UploadSelectPar_Reduce_Button":
			 float widthR = GO[0].GetComponent<UploadSelectPar> ().width;
			 float widthMaxR = GO[0].GetComponent<UploadSelectPar> ().widthMax;
			// Moves one width unit by converting width minus 1 back into a slider fraction.
			GO[1].GetComponent<UISlider> ().value = (widthR - 1 -30)/(widthMaxR -30);				
			break;
		case "UploadSelectPar_Add_Button":
				 float widthA = GO[0].GetComponent<UploadSelectPar> ().width;
				 float widthMaxA = GO[0].GetComponent<UploadSelectPar> ().widthMax;
				// Same conversion as reduce, but for width plus 1.
				GO[1].GetComponent<UISlider> ().value = (widthA + 1 -30)/(widthMaxA -30);
			break;
		}
	}
	//image print data upload fuction
	public IEnumerator ImagePrint ()
	{
		WWWForm form = new WWWForm ();
		float width = GO[0].GetComponent<UploadSelectPar> ().width;
		// Height and base height are fixed; width is sent as the truncated integer from the panel.
		form.AddField ("height", "1.5");
		form.AddField ("baseHeight","1.0");
		form.AddField ("width", (int)width);
		form.AddField ("text", "照片打印");
		//add <int>invert 0 for noinvert 1 for invert
		form.AddField ("invert", LanralorPublic.imageInvert);
		//add filedata
		form.AddBinaryData ("filedata", LanralorPublic.imagePrintData, "imagePrint.png", "image/png");
		
		// form.headers carries the multipart content type matching form.data, so both are taken
		// from the same form before the cookie is added.
		Hashtable headers = form.headers;
        byte[] rawData = form.data;
        string url = InitApp.Model_account + "app/imageToStl.html";
        headers["Cookie"] = "PHPSESSID=" + InitApp.User_PHPSESSID + ";";
        //create WWW
		WWW www = new WWW (url, rawData, headers);
		// Sets the loading state and shows progress panel GO[1] before waiting on the request.
		LanralorPublic.loadDataFlag = false;
		LanralorPublic.loadData_String = "Model_data_is_uploading";
		NGUITools.SetActiveSelf(GO[1], true);
		
		yield return www;
		if (www.error != null) {
			print (www.error);
			// A transport error shows the error text instead of the loading text.
			LanralorPublic.loadbackFlag = true;
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Request_an_error_return";
		} else {
			//请求结果
			print (www.text);
			var Result = Json.Deserialize (www.text) as Dictionary<string, object>;
			var data = Result ["data"] as Dictionary<string, object>;
			// A reply without a data object throws here; a non-zero errorCode leaves the progress
			// panel GO[1] shown with the error, closed by a tap on its shadow.
			if (data ["errorCode"] != null && System.Convert.ToInt64 (data ["errorCode"]) == 0) {
				LanralorPublic.modelId = data ["product_id"] as string;
				LanralorPublic.stlId = data ["stlid"] as string;
				InitApp.modelStlUrl = data ["stlurl"] as string;
				LanralorPublic.printFlag = 0;
				InitApp.StlImageUrl = data ["imageurl"] as string;
                InitApp.StlName = data["text"] as string;
                // The stored model transform is a 180-degree turn about Z, with no offset or
                // scaling.
                Vector3 pos = new Vector3(0, 0, 0);
                Quaternion rot = Quaternion.Euler(0, 0, 180);
                Vector3 scal = new Vector3(1, 1, 1);
                Matrix4x4 m4 = Matrix4x4.TRS(pos, rot, scal);
                InitApp.modelParam = m4;
                NGUITools.SetActiveSelf(GO[1], false);
                InitApp.photoP = 1;
                print("data['product_id']=" + data["product_id"] + "----data['stlid']=" + data["stlid"] + "----data['stlurl']=" + data["stlurl"] + "------data['imageurl']=" + data["imageurl"] + "------data['text']=" + data["text"]);
				AndroidBack.nextScene(GO[2]);
			} else {
				LanralorPublic.loadbackFlag = true;
				LanralorPublic.loadDataFlag = false;
				LanralorPublic.loadData_String = "Request_an_error_return";
			}
		}
	}
	
	public void OnDisable(){
		if(name == "UploadSelectPar_Sure_Button")
        {
			// Hides the progress panel when the sure button is disabled, e.g. on leaving the
			// scene.
			NGUITools.SetActiveSelf(GO[1], false);
        }
	}
}
