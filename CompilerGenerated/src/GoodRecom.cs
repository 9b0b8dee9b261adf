/*
 * Fetches a paged list of models from the server's app/models endpoint and adds one grid item per
 * product under GO[0], copied from the GO[1] template. OnEnable loads the first page, and refresh
 * loads a given page with a flag: 1 replaces the items, 2 appends to them, and 0 marks a first
 * load. The page count in the response and the requested page set the value handed to
 * RefreshData.initData. closeRefPanel ends whichever refresh the flag marks, and OnDisable clears
 * the items and puts the scroll panel GO[3] back at its start.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
[Serializable]
public class GoodRecom : MonoBehaviour {
	/// <summary>
	/// Used by index: 0 is the grid parent, 1 the item template, 3 the scrolling panel, and 4 is
	/// passed on to RefreshData.
	/// </summary>
	public GameObject[] GO;
	public int page;
	public int page_count;
	/// <summary>
	/// 0 for a first load, 1 for a refresh that replaces the items, 2 for one that appends;
	/// closeRefPanel reads it and clears it.
	/// </summary>
	public int refreshFlag;
	public void OnEnable ()
	{
		// Only the panel object with this exact name reacts; any other object carrying this
		// component does nothing on enable or disable.
		if(name=="garvevik_GoodRecom_Panel")
		{
			// An enable with the flag cleared (back from a screen opened over the list) only sets
			// it again and keeps the list; every other enable fetches it.
			if(InitApp.GoodRecomFlag)
			{
				LanralorPublic.loadDataFlag=true;
				// Shown while the request runs and hidden again once the items are built.
				NGUITools.SetActiveSelf(InitApp.static_GameOb[12],true);
				StartCoroutine(getGoodRecomList(InitApp.Model_account+"app/models",10,1));
			}
			else
			{
				InitApp.GoodRecomFlag=true;
			}
		}
	}
	public IEnumerator getGoodRecomList(string _Url,int page_size,int page_num)
	{
		// Stored before the request so the height calculation after the response uses the page
		// being loaded.
		this.page=page_num;
		//创建POST表单
		WWWForm Form=new WWWForm();
		Form.AddField("order_type",4);
		Form.AddField("page_size",page_size);
		Form.AddField("page",page_num);
		Form.AddField("country",LanralorPublic.languageFlag);
		WWW www=new WWW(_Url,Form);
		yield return www;
		//如果收到错误信息，则输出错误信息
		if(www.error!=null)
		{
			// On a network error the shared LanralorPublic flags carry the error key, and
			// closeRefPanel still ends any pending refresh.
			LanralorPublic.loadbackFlag=true;
			LanralorPublic.loadDataFlag=false;
			LanralorPublic.loadData_String="Request_an_error_return";
			closeRefPanel();
			yield break;
		}
		Dictionary<string, object> respObj=MiniJSON.Json.Deserialize(www.text) as System.Collections.Generic.Dictionary<string, object>;
		www.Dispose();
		// This local shadows the int field page; only page_count is taken from the server's page
		// object.
		Dictionary<string, object> page=respObj["page"] as System.Collections.Generic.Dictionary<string, object>;
		page_count= Convert.ToInt32(page["page_count"]);
		List<object> modelList=respObj["product"] as System.Collections.Generic.List<object>;
		setGoodRecomData(modelList);
	}
	public void setGoodRecomData(List<object> modelList)
	{
		// A flag of 1 removes the current items first so the new page replaces them; otherwise new
		// items are added after the old ones.
		if(refreshFlag==1)
		{
			for(int i=0;i<GO[0].transform.childCount;i++)
			{
				UnityEngine.Object.Destroy(GO[0].transform.GetChild(i).gameObject);
			}
		}
		for(int i=0;i<modelList.Count;i++)
		{
			Dictionary<string, object> product=modelList[i] as System.Collections.Generic.Dictionary<string, object>;
			GameObject mObj=NGUITools.AddChild(GO[0],GO[1]);
			string set_title=product["name"] as string;
			// A ten-character name, for example, becomes its first eight characters followed by
			// "...".
			if(set_title.Length>8)
			{
				set_title=set_title.Substring(0,8)+"...";
			}
			else
			{
				set_title=set_title;
			}
			List<object> attachment=product["attachment"] as System.Collections.Generic.List<object>;
			// Only the first attachment supplies the thumbnail, attachment id and stl values.
			Dictionary<string, object> attachment_zero=attachment[0] as System.Collections.Generic.Dictionary<string, object>;
			mObj.GetComponent<SetData>().setGoodRecomData(attachment_zero["image_60_60"] as string,attachment_zero["id"].ToString(),product["uid"].ToString(),product["user_id"].ToString(),attachment_zero["stl"] as string,product["id"].ToString(),product["image_110_110"] as string,product["username"] as string,set_title,product["attachmentsize"] as string,product["like_count"].ToString(),product["comment_count"].ToString(),product["attachmentsize"] as string,product["create_time"] as string);
			mObj.GetComponent<SetData>().setGoodRecomData(attachment_zero["image_60_60"] as string,attachment_zero["id"].ToString(),product["uid"].ToString(),product["user_id"].ToString(),attachment_zero["stl"] as string,product["id"].ToString(),product["image_110_110"] as string,product["username"] as string,set_title,product["attachmentsize"] as string,product["like_count"].ToString(),product["comment_count"].ToString().ToString(),product["attachmentsize"] as string,product["create_time"] as string);
			
		}
		GO[0].GetComponent<UIGrid>().repositionNow=true;
		NGUITools.SetActiveSelf(InitApp.static_GameOb[12],false);
		closeRefPanel();
		int set_height=new int();
		// Before the last page, page 1 of 3 gives 950-390*1*10 = -2950; on the last page the real
		// item count is used, so page 3 with 4 items gives 950-390*(20+4) = -8410.
		if(page<page_count)
		{
			set_height=950-390*page*10;
		}
		else
		{
			set_height=950-390*((page-1)*10+modelList.Count);
		}
		RefreshData.initData(this.gameObject,GO[3],GO[0],5,37,50,set_height,GO[4],page,page_count,5);
	}
	public void OnDisable()
	{
		if(name=="garvevik_GoodRecom_Panel")
		{
			// With the flag cleared nothing is reset, so the list is kept for the return to this
			// panel.
			if(InitApp.GoodRecomFlag)
			{
				NGUITools.SetActiveSelf(InitApp.static_GameOb[12],false);
				InitApp.destroyItem(GO[0]);
				int set_posY=-40;
				Vector3 vec3=GO[3].transform.localPosition;
				vec3.y=set_posY;
				GO[3].transform.localPosition=vec3;
				GO[3].GetComponent<UIPanel>().clipRange=new Vector4(0,0,640,1050);
				int set_clipY=0;
				Vector2 vec2=GO[3].GetComponent<UIPanel>().clipOffset;
				vec2.y=set_clipY;
				GO[3].GetComponent<UIPanel>().clipOffset=vec2;
				// Reads RefreshData.page rather than this class's page field.
				if(RefreshData.page>1)
				{
					GO[3].GetComponent<SpringPanel>().target.y=-42;
					GO[3].GetComponent<SpringPanel>().enabled=true;
				}
			}
		}
	}
	public void refresh(int pageSize,int page,int flag)
	{
		refreshFlag=flag;
		StartCoroutine(getGoodRecomList(InitApp.Model_account+"app/models",pageSize,page));
	}
	public void closeRefPanel()
	{
		// Flag 1 ends the refresh through refreshDownEnd and flag 2 through refreshUpEnd, and each
		// resets the flag to 0; a flag of 0 does nothing.
		if(refreshFlag==1)
		{
			RefreshData.refreshDownEnd();
			refreshFlag=0;
		}
		else if(refreshFlag==2)
		{
			RefreshData.refreshUpEnd();
			refreshFlag=0;
		}
	}
}
