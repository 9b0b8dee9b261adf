/*
 * Loads a paged album of models from the server and lays its items out as a vertical list, or, on
 * the selection panel, loads the album list as a grid of toggles. OnEnable and refresh start the
 * getAlbum coroutine, which posts the form with the session cookie, parses the JSON and hands the
 * product list to setAlbumModel. setAlbumModel builds items under GO[0], stacks them by running
 * height, then passes a scroll extent to RefreshData. The layout counters itemHeigth, itemCount,
 * albumItemHeight and Comment_count carry over between pages and are reset only by a first load or
 * a refresh with flag 1. refreshFlag marks which refresh is in progress, and closeRefPanel ends it
 * and sets it back to 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

[System.Serializable]
public class AlbumInfo : MonoBehaviour
{
	/// <summary>
	/// Scene references by index: GO[0] item parent, GO[1] and GO[2] the single- and
	/// multi-attachment item prefabs (GO[1] is the toggle prefab on the selection panel), GO[3]
	/// series row, GO[4] title label, GO[5] empty placeholder, GO[7] scroll panel.
	/// </summary>
	public GameObject[] GO;
	/// <summary>
	/// Y of the last placed item; starts at 400 and drops by each earlier item's height plus 20.
	/// </summary>
	public int itemHeigth = 400;
	public int itemCount;
	public int albumItemHeight;
	public int page;
	public int page_count;
	/// <summary>
	/// Rows counted for the scroll extent: the attachment count for a multi-attachment item and 1
	/// for a single one, summed across loaded pages.
	/// </summary>
	public int Comment_count;
	/// <summary>
	/// 0 idle, 1 a reload that clears existing items, 2 an append of the next page; set by refresh
	/// and cleared by closeRefPanel.
	/// </summary>
	public int refreshFlag;
	public int albumTwoItemHeight;
	public int albumOneItemHeight;

	public virtual void OnEnable ()
	{
		// With AlbumInfoFlag cleared (back from a screen opened over it) an enable of the album
		// panel only sets it again; others reset the layout state and load page 1 with 10 items.
		if (name == "garvevik_AlbumInfo_Panel") {
			if(InitApp.AlbumInfoFlag){
				LanralorPublic.loadDataFlag = true;
				NGUITools.SetActiveSelf(InitApp.static_GameOb[12],true);
				itemHeigth = 400;
				itemCount = 0;
				albumItemHeight = 0;
				Comment_count = 0;
				StartCoroutine(getAlbum(InitApp.Model_account + "app/albumModels",10,1));
			}else{
				InitApp.AlbumInfoFlag = true;
			}
		} else if (name == "TypeSelection_Panel") {
			StartCoroutine(getAlbumList(InitApp.Model_account + "app/albumList"));
		}
	}

	public virtual IEnumerator getAlbum (string _Url ,int page_size, int page_num)
	{
		// Stored before the request so that setAlbumModel's extent formula and RefreshData see the
		// page being loaded.
		this.page = page_num;
		WWWForm Form = new WWWForm ();
		Form.AddField ("user_id",string.Empty);
		Form.AddField ("id",InitApp.AlbumInfoId);
		Form.AddField ("page_size",page_size);
		Form.AddField ("page",page_num);
		Form.AddField("country",LanralorPublic.languageFlag);
		Hashtable headers = Form.headers;
		byte[] rawData = Form.data;
		// The session cookie is added to the form's own headers so the server ties the request to
		// the logged-in session.
		headers ["Cookie"] = "PHPSESSID=" + InitApp.User_PHPSESSID + ";";
		WWW www = new WWW (_Url,rawData,headers);
		yield return www;
		if (www.error != null)
		{
			LanralorPublic.loadbackFlag = true;
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Request_an_error_return";
		}
		else
		{
			(GO[4].transform.GetComponent(typeof(UILabel)) as UILabel).text = InitApp.AlbumInfoName.Length <= 8 ? InitApp.AlbumInfoName : InitApp.AlbumInfoName.Substring(0,8) + "...";
			Dictionary<string,object> jsonObj = Json.Deserialize(www.text) as Dictionary<string,object>;
			Dictionary<string,object> albumPage = jsonObj["page"] as Dictionary<string,object>;
			this.page_count = System.Convert.ToInt32(albumPage["page_count"]);
			List<object> albumList = jsonObj["product"] as List<object>;
			// An empty product list shows the GO[5] placeholder instead of items; a load-more past
			// the last page keeps the items.
			if (albumList.Count > 0) {
				setAlbumModel (albumList);
			} else if (refreshFlag == 2) {
				closeRefPanel();
			} else {
				if (refreshFlag == 1) InitApp.destroyItem (GO [0]);
				NGUITools.SetActiveSelf(InitApp.static_GameOb[12],false);
				NGUITools.SetActiveSelf (GO [6], false);
				GameObject dataErrorId = NGUITools.AddChild (GO [0], GO [5]);
				closeRefPanel();
			}
		}
	}

	public virtual void setAlbumModel(List<object> albumList){
		if (refreshFlag == 1) {
			for (int i = 0; i < GO [0].transform.childCount; i++) {
				// Destroy is deferred to the end of the frame, so childCount stays stable while
				// this loop walks the children.
				GameObject.Destroy (GO [0].transform.GetChild (i).gameObject);
			}
        }
        for(int i=0;i<albumList.Count; i++){
			Dictionary<string,object> albumInfo = albumList[i] as Dictionary<string,object>;
			List<object> albumAttachment = albumInfo["attachment"] as List<object>;
			// Items with more than one attachment use the taller GO[2] layout with one GO[3] row
			// per attachment; otherwise the GO[1] layout shows the first attachment inline.
			if(albumAttachment.Count > 1){
				Comment_count += albumAttachment.Count;
				GameObject albumItem = NGUITools.AddChild(GO[0],GO[2]);
				string modelName = (string)albumInfo["name"];
				if(modelName.Length > 8){
					modelName = modelName.Substring(0,8) + "...";
				}
				(albumItem.GetComponent(typeof(SetData)) as SetData).setAlbumTwoItem((string)albumInfo["id"],(string)albumInfo["image_110_110"],(string)albumInfo["username"],modelName,albumAttachment.Count,(string)albumInfo["like_count"],(string)albumInfo["comment_count"],(string)albumInfo["create_time"]);
				
				int seriesCount = 0;
				for(; seriesCount<albumAttachment.Count; seriesCount++){
					Dictionary<string,object> series = albumAttachment[seriesCount] as Dictionary<string,object>;
					GameObject newItem = NGUITools.AddChild(albumItem,GO[3]);
					(newItem.GetComponent(typeof(SetData)) as SetData).setAlbumSeriesItem((string)albumInfo["id"],(string)series["image_60_60"],(string)series["stl"],(string)series["id"],(string)series["image_48_48"],modelName + (seriesCount + 1));
					if(seriesCount > 0){
						GameObject topLine = newItem.transform.GetChild(0).gameObject;
						NGUITools.SetActiveSelf(topLine,true);
					}
					// Rows sit 90 apart below the header: attachment 0 at -284 and attachment 1 at
					// -374. Every row after the first shows its top divider.
					newItem.transform.localPosition = new Vector3(0,-284 - seriesCount*90,0);
				}
				// With three attachments, seriesCount ends at 3, which gives 285 + 270 = 555.
				albumTwoItemHeight = 285 + seriesCount*90;
				if(itemCount == 0){
					albumItem.transform.localPosition = new Vector3(0,400,0);
				}else{
					// Steps down by the previous item's height plus a 20 gap. After a 375-high
					// single item, the next item sits at 400 - 395 = 5.
					itemHeigth -= (albumItemHeight + 20);
					albumItem.transform.localPosition = new Vector3(0,itemHeigth,0);
				}
				albumItem.name = "albumItemTwo";
				albumItemHeight = albumTwoItemHeight;
				itemCount++;
			}else{
				Comment_count += 1;
				GameObject albumItem = NGUITools.AddChild(GO[0],GO[1]);
				string modelName = (string)albumInfo["name"];
				if(modelName.Length > 8){
					modelName = modelName.Substring(0,8) + "...";
				}
				List<object> attachment = albumInfo["attachment"] as List<object>;
				// Index 0 is read without a count check, so this branch expects at least one
				// attachment.
				Dictionary<string,object> series = attachment[0] as Dictionary<string,object>;
				(albumItem.GetComponent(typeof(SetData)) as SetData).setAlbumOneItem(
					(string)albumInfo["id"],
					(string)series["image_60_60"],
					(string)series["stl"],
					(string)series["id"],
					(string)albumInfo["image_110_110"],
					(string)albumInfo["username"],
					modelName,
					(string)albumInfo["attachmentsize"],
					(string)albumInfo["like_count"],
					(string)albumInfo["comment_count"],
					(string)albumInfo["attachmentsize"],
					(string)albumInfo["create_time"]);
				albumOneItemHeight = 375;
				if(itemCount == 0){
					albumItem.transform.localPosition = new Vector3(0,400,0);
				}else{
					itemHeigth -= (albumItemHeight + 20);
					albumItem.transform.localPosition = new Vector3(0,itemHeigth,0);
				}
				albumItem.name = "albumItemOne";
				albumItemHeight = albumOneItemHeight;
				itemCount++;
			}
		}
        NGUITools.SetActiveSelf(InitApp.static_GameOb[12],false);
        closeRefPanel();

        // Negative scroll extent: 285 per item, 20 per gap, 90 per counted row, plus 82, less 1050
        // (the clip height set in OnDisable). With one page of 3 items and Comment_count 4: 855 +
        // 82 + 40 + 360 - 1050 = 287, so x = -287. Middle pages count page*10 items, taking each
        // earlier page as 10 full items.
        int x = default(int);
        if(page_count == 1){
			x = -(285 * albumList.Count + 82 + (albumList.Count - 1) * 20 + this.Comment_count * 90 - 1050);
        }else if(page < page_count){
			x = -(285 * page*10 + 82 + (page*10 - 1) * 20 + this.Comment_count * 90 - 1050);
        }else{
			x = -(285 * ((page-1)*10 + albumList.Count) + 82 + ((page-1)*10 + albumList.Count - 1) * 20 + this.Comment_count * 90 - 1050);
        }

		RefreshData.initData (gameObject, GO [7], GO [0], 30, 80, 50, x, GO [8], this.page, this.page_count, 4);
	}
	//选择首页的专辑
	public virtual IEnumerator getAlbumList (string _Url)
	{
		WWWForm Form = new WWWForm ();
		Form.AddField ("user_id",string.Empty);
		Form.AddField("country",LanralorPublic.languageFlag);
		Hashtable headers = Form.headers;
		byte[] rawData = Form.data;
		headers ["Cookie"] = "PHPSESSID=" + InitApp.User_PHPSESSID + ";";
		WWW www = new WWW (_Url,rawData,headers);
		yield return www;
		if (www.error != null)
		{
			LanralorPublic.loadbackFlag = true;
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Request_an_error_return";
		}
		else
		{
			var jsonObj = Json.Deserialize (www.text) as Dictionary<string, object>;
			var albumDataList = jsonObj["data"] as List<object>;
			setAlbumList (albumDataList);
		}
	}

	public virtual void setAlbumList (List<object> albumDataList)
	{
		for (int i=0; i<albumDataList.Count; i++) {
			var albumItem = albumDataList[i] as Dictionary<string, object>;
			// The first album's id becomes the default selection.
			if(i == 0)
				InitApp.AlbumSelectId = (string)albumItem["id"];
			GameObject typeButton = NGUITools.AddChild (GO [0], GO [1]);
			string albumItemId=(string)albumItem["id"];
			string albumItemName=(string)albumItem["name"];
			(typeButton.GetComponent(typeof(SetData)) as SetData).setAlbumList(albumItemId,albumItemName);
			// Three-column grid with columns at -173, 0 and 173 and rows 100 apart from 251, so
			// item 4 lands at (0, 151).
			typeButton.transform.localPosition =new Vector3(-173+(i%3)*173,251-(Mathf.FloorToInt(i/3))*100,0);
			typeButton.name="AlbumInfo_SetlectAlbum_Toggle";
		}
	}

	public virtual void OnDisable ()
	{
		if (name == "garvevik_AlbumInfo_Panel") {
			// The panel is reset only while the flag is set; otherwise items and scroll position
			// are kept.
			if(InitApp.AlbumInfoFlag){
                NGUITools.SetActiveSelf(InitApp.static_GameOb[12], false);
				InitApp.destroyItem (GO [0]);
				// Puts the scroll panel back at its start: y -40 and a 640x1050 clip with zero
				// offset. For lists paged past page 1, a SpringPanel is also pulled toward -42.
				Vector3 panelPosition = this.GO [7].transform.localPosition;
				panelPosition.y = -40;
				this.GO [7].transform.localPosition = panelPosition;
				(GO[7].GetComponent(typeof(UIPanel)) as UIPanel).clipRange = new Vector4(0,0,640,1050);
				Vector2 panelOffset = (GO[7].GetComponent(typeof(UIPanel)) as UIPanel).clipOffset;
				panelOffset.y = 0;
				(GO[7].GetComponent(typeof(UIPanel)) as UIPanel).clipOffset = panelOffset;
				if(this.page > 1){
					(GO[7].GetComponent(typeof(SpringPanel)) as SpringPanel).target.y = -42;
					(GO[7].GetComponent(typeof(SpringPanel)) as SpringPanel).enabled = true;
				}
                
			}
		} else if (name == "TypeSelection_Panel") {
			InitApp.destroyItem (GO [0]);
		}
	}

	public virtual void refresh(int pageSize, int page, int flag)
	{
		refreshFlag = flag;
		// Only a flag-1 reload resets the layout counters; other flags append below the existing
		// items.
		if(flag == 1){
			itemHeigth = 400;
			itemCount = 0;
			albumItemHeight = 0;
			Comment_count = 0;
		}
		StartCoroutine(getAlbum(InitApp.Model_account + "app/albumModels",pageSize,page));
	}

	public virtual void closeRefPanel()
	{
		if(refreshFlag == 1){
			RefreshData.refreshDownEnd ();
			refreshFlag = 0;
		}else if(refreshFlag == 2){
			RefreshData.refreshUpEnd ();
			refreshFlag = 0;
		}
	}
}
