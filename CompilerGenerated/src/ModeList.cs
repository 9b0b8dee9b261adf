/*
 * Loads a paged product list from the server and builds it into whichever of two NGUI grids is
 * active: rows of three items (GO[0]) or one item per row (GO[3]). When ModelListDesFlag is set,
 * enabling the panel named garvevik_ModeList_Panel requests page 1 with 15 items. refresh requests
 * any page and records a flag that decides whether current rows are destroyed first and which
 * RefreshData end call closeRefPanel makes. getModelList stores the response in InitApp.modelList
 * and passes it to a setter, which hides the loading indicator, ends the refresh and hands the
 * computed content height to RefreshData.initData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

[System.Serializable]
public class ModeList : MonoBehaviour 
{
	/// <summary>
	/// Indices 7 to 10 are also read: 7 and 8 are the scroll panels of the two layouts and 9 and 10
	/// go to RefreshData.initData, so the array needs at least 11 entries once both layouts are
	/// used.
	/// </summary>
	public GameObject[]	GO;											//0:Grid_ModelList_Panel_Type1;1:garvevik_ModelList_Grid_OneItem;2:garvevik_ModelList_ThreeSquare;3:Grid_ModelList_Panel_Type2;4:garvevik_ModelList_Panel_TwoItem;5:L_garvevik_x_labelTitle
	/// <summary>
	/// Set at the start of getModelList, before the response arrives; both setters read it for the
	/// height calculation.
	/// </summary>
	public int							page = 0;
	public int							page_count = 0;
	public int							refreshFlag = 0;											//1：上刷新，2：下刷新

	/// <summary>
	/// The enable after ModelListDesFlag was cleared (back from a screen opened over the list) only
	/// arms the flag and keeps the list; any other enable loads.
	/// </summary>
	void OnEnable () {
		    if (name == "garvevik_ModeList_Panel")
		    {		  
		        if (InitApp.ModelListDesFlag == true)
		        {
					page_count=0;
					LanralorPublic.loadDataFlag = true;
					NGUITools.SetActiveSelf(InitApp.static_GameOb[12],true);    					
					// A first page of 15 matches the 15-items-per-page height math in both
					// setters.
					StartCoroutine(getModelList(InitApp.Model_account + "app/models",15,1));
		      	}
				else
					InitApp.ModelListDesFlag = true;
			}
	}
	
	/// <summary>
	/// Posts the list filters, waits, then picks a setter by which grid is active in the hierarchy;
	/// GO[3] is checked first, and if neither grid is active the list is only stored in
	/// InitApp.modelList.
	/// </summary>
	public IEnumerator getModelList(string _Url,int page_size,int page_num)
	{
		this.page = page_num;
		WWWForm Form=new WWWForm();
		Form.AddField("order_type",1);
		Form.AddField("type_id",InitApp.ModelListId);
		Form.AddField("page_size",page_size);
		Form.AddField("page",page_num);
		Form.AddField("country",LanralorPublic.languageFlag);
		WWW www = new WWW(_Url, Form);
		yield return www;
		// On a network error the loading flags report failure and the refresh is closed, with no
		// items built.
		if (www.error != null) {
				LanralorPublic.loadbackFlag = true;
				LanralorPublic.loadDataFlag = false;
				LanralorPublic.loadData_String = "Request_an_error_return";
				closeRefPanel();
				yield break;
		}
		Dictionary<string,object> reader = MiniJSON.Json.Deserialize (www.text) as Dictionary<string,object>;
		// This local dictionary shadows the page field; this.page still holds the requested page
		// number.
		Dictionary<string,object>	page= reader["page"] as Dictionary<string,object>;
		page_count = System.Convert.ToInt32(page["page_count"]);
		List<System.Object> modelList = reader["product"] as List<System.Object>;
		www.Dispose();
		InitApp.modelList = modelList;
		if (GO[3].activeInHierarchy)
			setModelDataTwo(modelList);
		else if(GO[0].activeInHierarchy)
		   setModelDataOne(modelList);
	}

	public void setModelDataOne(List<System.Object> modelList)
	{
		// Only a flag-1 refresh destroys the current rows; with flag 2 or 0 the new page is added
		// after the existing children.
		if (refreshFlag == 1){
			for (int j = 0; j < GO[0].transform.childCount; j++) {
				Destroy(GO[0].transform.GetChild(j).gameObject);
			}
		}
		(GO[5].GetComponent(typeof(UILabel)) as UILabel).text = InitApp.ModelSecTypeName;
		// Rows of three; with 14 items, (14+2)/3 = 5 rows, the last one holding the remaining two.
		for (int i = 0; i < (modelList.Count+2)/3; i++) {
			GameObject	newThreeModel = NGUITools.AddChild(GO[0],GO[1]);
			newThreeModel.name = "ModelList_ThreeModel";	
			for (int j = 0; j < 3 && i*3+j < modelList.Count; j++) {
				Dictionary<string,object> reader = modelList[i*3+j] as Dictionary<string,object>;
				GameObject	instekC_1	= NGUITools.AddChild(newThreeModel,GO[2]);   
	            SetData		setdata		= (SetData)instekC_1.GetComponent(typeof(SetData));   
                setdata.SetModelListDataOne((string)reader["id"],
				                            (string)reader["image_185_185"],
				                            (string)reader["name"],
				                            (string)reader["print_count"]);	
				instekC_1.transform.localPosition=new Vector3(-198+(j%3)*198,0,0);
				instekC_1.name = "ModelListItem";
			}
			(GO[0].GetComponent(typeof(UIGrid))as UIGrid).repositionNow =true;
		}
		InitApp.modeListLoadFlag = true ; 
		NGUITools.SetActiveSelf(InitApp.static_GameOb[12],false);   
		// Runs after the destroy check above, because it resets refreshFlag to 0.
		closeRefPanel();
		int y = 0;
		if (page < page_count)
			y = 835-260*page*5;
		else
			y =  835-260*((page-1)*5+(modelList.Count+2)/3);
		// Page height math: each grid row is 260 units and a full page holds 5 rows of three (15
		// items), so page 2 of 4 gives y = 835-260*2*5 = -1765; on the last page only the rows
		// actually received count, a partial trailing row as a whole one.
		RefreshData.initData(this.gameObject,GO[7],GO[0],30,80,50,y,GO[9],page,page_count,7);	 
	}
	
	
	/// <summary>
	/// One grid row per record, showing the 110x110 image, like and comment counts, author and
	/// creation time.
	/// </summary>
	public void setModelDataTwo(List<System.Object> modelList)
	{
		if (refreshFlag == 1){
			for (int j = 0; j < GO[3].transform.childCount; j++) {
				Destroy(GO[3].transform.GetChild(j).gameObject);
			}
		}	
		(GO[5].GetComponent(typeof(UILabel)) as UILabel).text = InitApp.ModelSecTypeName;
		for (int i = 0; i < modelList.Count; i++) {
			Dictionary<string,object> reader = modelList[i] as Dictionary<string,object>;
			GameObject	instekC_1	= NGUITools.AddChild(GO[3],GO[4]);
			SetData		setdata		= (SetData)instekC_1.GetComponent(typeof(SetData));   
			setdata.SetModelListDataTwo((string)reader["id"],(string)reader["image_110_110"],(string)reader["name"],(string)reader["like_count"],(string)reader["comment_count"],(string)reader["username"],(string)reader["create_time"]);	
			instekC_1.name = "ModelListItem";	
			(GO[3].GetComponent(typeof(UIGrid))as UIGrid).repositionNow =true;
		}
		InitApp.modeListLoadFlag = true ; 
		NGUITools.SetActiveSelf(InitApp.static_GameOb[12],false);		
		closeRefPanel();
		int y = 0;
		// Same scheme as the three-per-row list, with 151-unit rows and 15 rows a page: page 1 of
		// 3 gives 865-151*15 = -1400; page 3 with 4 items gives 865-151*(30+4) = -4269.
		if (page < page_count)
			y = 865-151*page*15;
		else
			y =  865-151*((page-1)*15+modelList.Count);
		RefreshData.initData(this.gameObject,GO[8],GO[3],30,80,50,y,GO[10],page,page_count,7);			
	}

	/// <summary>
	/// The flag is stored before the request starts, so the setters and closeRefPanel see it when
	/// the response arrives.
	/// </summary>
	public void refresh(int pageSize,int page,int flag){
		refreshFlag = flag;
		StartCoroutine(getModelList(InitApp.Model_account + "app/models",pageSize,page));
	}
	
	/// <summary>
	/// Flag 1 ends with RefreshData.refreshDownEnd and flag 2 with refreshUpEnd, then the flag
	/// returns to 0; with 0 nothing is called.
	/// </summary>
	public void closeRefPanel(){
		if (refreshFlag == 1){
			RefreshData.refreshDownEnd();
			refreshFlag = 0;
		}
		else if(refreshFlag == 2){
			RefreshData.refreshUpEnd();
			refreshFlag =0;
		}
	}

	/// <summary>
	/// Only when ModelListDesFlag is true does disabling clear both grids, matching the full reload
	/// that OnEnable then performs.
	/// </summary>
	void OnDisable () {
		if (name == "garvevik_ModeList_Panel"){
				if (InitApp.ModelListDesFlag == true){
		  			NGUITools.SetActiveSelf(InitApp.static_GameOb[12],false);
		        	InitApp.destroyItem(GO[3]);
					InitApp.destroyItem(GO[0]);
					// Both scroll panels return to y -135 with a 640x880 clip window and clip
					// offset y 2, so the next load starts from the same view position.
					int y = -135;
					Vector3 pos = GO[7].transform.localPosition;
					pos.y = y;
					GO[7].transform.localPosition = pos;
					GO[7].GetComponent<UIPanel>().clipRange = new Vector4(0, 0,  640,  880);
					int clip = 2;
					Vector2 clipo = GO[7].GetComponent<UIPanel>().clipOffset;
					clipo.y = clip;
					GO[7].GetComponent<UIPanel>().clipOffset = clipo;
					
					int y1 = -135;
					Vector3 pos1 = GO[8].transform.localPosition;
					pos1.y = y1;
					GO[8].transform.localPosition = pos1;
					GO[8].GetComponent<UIPanel>().clipRange = new Vector4(0, 0,  640,  880);
					int clip1 = 2;
					Vector2 clipo1 = GO[8].GetComponent<UIPanel>().clipOffset;
					clipo1.y = clip1;
					GO[8].GetComponent<UIPanel>().clipOffset = clipo1;
					
					NGUITools.SetActiveSelf(InitApp.static_GameOb[12],false);
		      	}	
			}
	}

	void Main () {}
}
