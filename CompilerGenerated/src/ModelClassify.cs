/*
 * Builds a category screen: a left column of first-level types, a grid of the selected type's
 * second-level types in rows of three, and an optional ad banner. When ModelTypeDesFlag is set,
 * enabling garvevik_ModelClassify_Panel starts the ad and type requests together. getType caches
 * the type list in InitApp.ModelClassify_TypeList, builds the left column and then the child grid
 * for InitApp.lastId. Each left item carries its own ModelClassify; its OnClick works through the
 * ModelClassify on its parent object to clear the child grid, move the highlight and rebuild from
 * the cached list. InitApp.lastId carries the selected index between these calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

[System.Serializable]
public class ModelClassify : MonoBehaviour 
{
	public GameObject[] GO;												//0:Grid_ModelClassfLeftNav0;1:Grid_ModelClassfLeftNav1;2:Grid_ModelClassf_Type1;3:garvevik_ModelClassf_ScrollView
	/// <summary>
	/// firstType[0] is the parent of the left items; prefab 2 is used when the language flag is
	/// "us" and prefab 1 otherwise.
	/// </summary>
	public GameObject[]	firstType;										//0:Grid_ModelClassfLeftNav1 1:garvevik_ModelClassf_Panel_LeftItem2;2:garvevik_ModelClassf_Panel_LeftItem;
	public GameObject[]	secType;										//0:Grid_ModelClassfLeftNav2;1:garvevik_ModelClassf_Panel_TwoItem;2:garvevik_ModelClassf_Panel_ThreeItem;
	public GameObject[] ad;												//0:L_garvevik_mp3_Pic;
	/// <summary>
	/// Index of a left item in the type list, set on each clone by setFirstType and read by its
	/// OnClick.
	/// </summary>
	private int TypeNum;
	public Color		color_red = new Color32(255, 9, 9, 255);		//RGBA
	public Color		color_gray = new Color32(146, 146, 146, 255);	//RGBA
	
	public int			page_count = 0;

	/// <summary>
	/// Same enable pattern as the model list: while ModelTypeDesFlag is cleared, an enable only
	/// sets it and keeps the built screen.
	/// </summary>
	void OnEnable () {
		    if (name == "garvevik_ModelClassify_Panel")
		    {		  
		        if (InitApp.ModelTypeDesFlag == true)
		        {
					LanralorPublic.loadDataFlag = true;
					NGUITools.SetActiveSelf(InitApp.static_GameOb[12],true);  
     		        // Both coroutines run at once and may finish in either order; the loading
     		        // indicator is hidden at the end of setSecType.
     		        StartCoroutine(getAd(InitApp.Model_account + "app/ad2"));   					
					StartCoroutine(getType(InitApp.Model_account + "app/productType"));
		      	}
				else
					InitApp.ModelTypeDesFlag = true;
			}
	}

	public IEnumerator getAd(string _Url)
	{
		WWWForm Form=new WWWForm();
		Form.AddField("country",LanralorPublic.languageFlag);
		print("=======LanralorPublic.languageFlag======"+LanralorPublic.languageFlag);
		WWW www = new WWW(_Url);
		yield return www;
		if (www.error != null) {
				LanralorPublic.loadbackFlag = true;
				LanralorPublic.loadDataFlag = false;
				LanralorPublic.loadData_String = "Request_an_error_return";
				yield break;
		}
	
		print (www.text);
		Dictionary<string,object> reader = MiniJSON.Json.Deserialize (www.text) as Dictionary<string,object>;
		// MiniJSON returns whole numbers as long, so only a numeric 1 hides the banner and moves
		// GO[4] and GO[1] up with a taller 966 clip; any other value, including a string, shows
		// the banner.
		if(reader["is_hide"] is long && (long)reader["is_hide"] == 1){
			NGUITools.SetActiveSelf(ad[0],false); 
			GO[4].transform.localPosition = new Vector3(90,-84,0);
			GO[4].GetComponent<UIPanel>().clipRange  = new Vector4(0,0,412,966);
			GO[1].transform.localPosition = new Vector3(0,395,0);
		}
		else{
			NGUITools.SetActiveSelf(ad[0],true);
			GO[4].transform.localPosition = new Vector3(90,-200,0);
			GO[4].GetComponent<UIPanel>().clipRange  = new Vector4(0,0,412,757);
			GO[1].transform.localPosition = new Vector3(0,290,0);
			List<System.Object> AdList = reader["data"] as List<System.Object>; 
			// This branch expects at least one data entry and shows only the first; its url and
			// name are stored in InitApp.
			Dictionary<string,object> adData = AdList[0] as Dictionary<string,object>; 
			InitApp.ModelClassifyAdUrl = (string)adData["url"];
			InitApp.ModelClassifyAdTitle = (string)adData["name"];
			AsyncImageDownload.Instance.SetAsyncImage((string)adData["image"], ad[0].GetComponent(typeof(UITexture)) as UITexture);	
		}

	}
	
	/// <summary>
	/// Requests the children of InitApp.ModelTypeId; the list is cached before anything is built so
	/// OnClick can rebuild without another request.
	/// </summary>
	public IEnumerator getType(string _Url)
	{
		WWWForm Form=new WWWForm();
		Form.AddField("id",InitApp.ModelTypeId);
		Form.AddField("country",LanralorPublic.languageFlag);
		WWW typeWww = new WWW(_Url, Form);
		yield return typeWww;
		if (typeWww.error != null) {
				LanralorPublic.loadbackFlag = true;
				LanralorPublic.loadDataFlag = false;
				LanralorPublic.loadData_String = "Request_an_error_return";
				yield break;
		}
		Dictionary<string,object> reader = MiniJSON.Json.Deserialize (typeWww.text) as Dictionary<string,object>;
		List<object> typeList = reader["data"] as List<object>;
		typeWww.Dispose();
		InitApp.ModelClassify_TypeList = typeList;
		// setFirstType runs first because it may move InitApp.lastId to the item named
		// InitApp.ModelTypeName, and setSecType builds that item's children.
		setFirstType(typeList);
		setSecType(typeList,InitApp.lastId);
	}

	public void setFirstType(List<System.Object> typeList)
	{
		for (int i = 0; i < typeList.Count; i++) {
			Dictionary<string,object> reader = typeList[i] as Dictionary<string,object>;
			GameObject tyLeftClone=null;
			if(LanralorPublic.languageFlag =="us")
				tyLeftClone = NGUITools.AddChild(firstType[0],firstType[2]);   
			else
				tyLeftClone = NGUITools.AddChild(firstType[0],firstType[1]);  
			UILabel textClonelabel	=	(UILabel)tyLeftClone.transform.GetChild(1).GetComponent(typeof(UILabel));
			textClonelabel.text = (string)reader["name"];
			// object.Equals compares the string values; a match is highlighted with the white
			// sprite and its marker child shown. If no name matches, lastId keeps its earlier
			// value.
			if(object.Equals(InitApp.ModelTypeName, reader["name"])){
				InitApp.lastId = i;
				UISprite sprite = (UISprite)tyLeftClone.GetComponent(typeof(UISprite));
				sprite.spriteName = "white";         	
				sprite.MakePixelPerfect();
				GameObject	labelSel =	tyLeftClone.transform.GetChild(0).gameObject;
				NGUITools.SetActiveSelf(labelSel,true);  
			}
			tyLeftClone.name = "FirsrTypeItem";
			((ModelClassify)tyLeftClone.GetComponent(typeof(ModelClassify))).TypeNum = i;
			(firstType[0].GetComponent(typeof(UIGrid))as UIGrid).repositionNow =true;
		}
	}
	
	public void setSecType(List<System.Object> typeList,int firstId)
	{
		Dictionary<string,object> responseDic = typeList[firstId] as Dictionary<string,object>;
		List<object> secTypeList = responseDic["child"] as List<object>;
		if (secTypeList.Count>0) {
			// Builds Count/3+1 rows, always with the extra row: 7 children give rows of 3, 3 and
			// 1; 6 children give 3, 3 and an empty third row.
			for (int i = 0; i < secTypeList.Count/3+1; i++) {
			    GameObject	instekC1	= NGUITools.AddChild(secType[0],secType[1]);   
				(secType[0].GetComponent(typeof(UIGrid))as UIGrid).repositionNow =true;	
					for (int j = 0; j < 3; j++) {
						if(i*3+j < secTypeList.Count){
							Dictionary<string,object> reader = secTypeList[i*3+j] as Dictionary<string,object>;
							GameObject	instekC_1	= NGUITools.AddChild(instekC1,secType[2]);   
							string name = (string)reader["name"];
							// Names longer than five characters keep their first five followed by
							// "...".
							if(name.Length >5)
			        			name = name.Substring(0,5) + "...";
							SetData		setdata		= (SetData)instekC_1.GetComponent(typeof(SetData));   
                    		setdata.setSecType((string)reader["id"], name,(string)reader["image_134_168"]);	
		                    instekC_1.name = "ModelClassifySecondType";	
		                    // For j = 0, 1 and 2 the column x is -140, 0 and 140.
		                    instekC_1.transform.localPosition=new Vector3(-140+(j%3)*140,0,0);
					     }
			        } 
			    }
			}
		else{
		    // With no children, an instance of GO[3] is added under GO[2] instead of the grid.
		    GameObject	instekC_1	= NGUITools.AddChild(GO[2],GO[3]);  
		}	
		//刷新时间			        
				    PlayerPrefs.SetInt("refreshTime_ModelClassify",LanralorPublic.getTimeStamp());
		//刷新时间END 	
	NGUITools.SetActiveSelf(InitApp.static_GameOb[12],false);   
    }
	
	/// <summary>
	/// Only the left-item clones renamed in setFirstType react; the panel's own instance ignores
	/// clicks.
	/// </summary>
	public void OnClick () {
		if(name == "FirsrTypeItem")
		{
			// The ModelClassify on the parent holds the grids, and every change below goes through
			// it.
			InitApp.destroyItem((transform.parent.GetComponent(typeof(ModelClassify))as ModelClassify).GO[0]);
			List<System.Object> typeList = InitApp.ModelClassify_TypeList;
			InitApp.nowId=TypeNum;
			// changeLeftNav must run before setSecTypeClone, which overwrites InitApp.lastId with
			// the new index.
			changeLeftNav(InitApp.lastId,InitApp.nowId,transform.parent.gameObject);
			setSecTypeClone(typeList,TypeNum,transform.parent.gameObject);
		}
	}
	
	
	/// <summary>
	/// Same row building as setSecType, but every grid and prefab comes from goSec's ModelClassify;
	/// the empty case uses this object's parent, which is goSec when called from OnClick.
	/// </summary>
	public void setSecTypeClone(List<System.Object> typeList,int firstId,GameObject goSec)
	{
		InitApp.lastId= firstId;
		Dictionary<string,object> responseDic = typeList[firstId] as Dictionary<string,object>;
		List<object> secTypeList = responseDic["child"] as List<object>;
		if (secTypeList.Count>0) {
			for (int i = 0; i < secTypeList.Count/3+1; i++) {
			    GameObject	instekC1	= NGUITools.AddChild(((ModelClassify)goSec.GetComponent(typeof(ModelClassify))).secType[0],((ModelClassify)goSec.GetComponent(typeof(ModelClassify))).secType[1]);   
				(((ModelClassify)goSec.GetComponent(typeof(ModelClassify))).secType[0].GetComponent(typeof(UIGrid))as UIGrid).repositionNow =true;	
					for (int j = 0; j < 3; j++) {
						if(i*3+j < secTypeList.Count){
							Dictionary<string,object> reader = secTypeList[i*3+j] as Dictionary<string,object>;
							GameObject	instekC_1	= NGUITools.AddChild(instekC1,((ModelClassify)goSec.GetComponent(typeof(ModelClassify))).secType[2]);   
							string name = (string)reader["name"];
							if(name.Length >5)
			        			name = name.Substring(0,5) + "...";
							SetData		setdata		= (SetData)instekC_1.GetComponent(typeof(SetData));   
                    		setdata.setSecType((string)reader["id"], name,(string)reader["image_134_168"]);	
		                    instekC_1.name = "ModelClassifySecondType";	
		                    instekC_1.transform.localPosition=new Vector3(-140+(j%3)*140,0,0);
					     }
			        } 
			    }
			}
		else{
		    
		    GameObject root = transform.parent.gameObject;
		    GameObject	instekC_1	= NGUITools.AddChild(((ModelClassify)root.GetComponent(typeof(ModelClassify))).GO[2],((ModelClassify)root.GetComponent(typeof(ModelClassify))).GO[3]);   
			}		
		}
	
	
	/// <summary>
	/// Restores the old item (input_bg sprite, hidden marker, gray label), then highlights the new
	/// one (white sprite, marker shown, red label); child order follows the type list because
	/// setFirstType adds items in list order. If both indexes are equal, the item ends up
	/// highlighted.
	/// </summary>
	public void changeLeftNav (int lastId,int nowId,GameObject leftNav)
	{
		UISprite sprite = (UISprite)leftNav.transform.GetChild(lastId).GetComponent(typeof(UISprite));
		sprite.spriteName = "input_bg";
		NGUITools.SetActiveSelf(leftNav.transform.GetChild(lastId).GetChild(0).gameObject,false);       
		(leftNav.transform.GetChild(lastId).GetChild(1).GetComponent(typeof(UILabel)) as UILabel).color = color_gray;	
		
		UISprite spriteClick = (UISprite)leftNav.transform.GetChild(nowId).GetComponent(typeof(UISprite));
		spriteClick.spriteName = "white";         	
		NGUITools.SetActiveSelf(leftNav.transform.GetChild(nowId).GetChild(0).gameObject,true);       
		(leftNav.transform.GetChild(nowId).GetChild(1).GetComponent(typeof(UILabel)) as UILabel).color = color_red;	
		
		GameObject root = leftNav.transform.parent.gameObject;
	}
	
	/// <summary>
	/// When ModelTypeDesFlag is set, disabling clears the child grid and the left column so the
	/// next OnEnable can rebuild both.
	/// </summary>
	void OnDisable () {
		    if (name == "garvevik_ModelClassify_Panel"){
		        if (InitApp.ModelTypeDesFlag == true){
		        	InitApp.destroyItem(GO[0]);
		        	InitApp.destroyItem(GO[1]);
		      	}	
			}
	}
	

	void Main () {}
}
