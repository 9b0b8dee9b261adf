/*
 * Loads uploaded models from app/myModels and lists them under GO[0] using the GO[1] template. It
 * shows the current user's uploads, or those of InitApp.OtherUser_Id when that string is
 * non-empty, and the request sends the session from InitApp.User_PHPSESSID as a cookie. The flow
 * matches the recommended list: OnEnable loads page one, refresh loads a page with flag 1 to
 * replace the items or 2 to append, closeRefPanel ends the refresh, and OnDisable resets the
 * scroll panel, here GO[4]. An empty result shows the GO[2] placeholder in place of the grid.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
[Serializable]
public class IUpLoad : MonoBehaviour {
	/// <summary>
	/// Used by index: 0 is the grid parent, 1 the item template, 2 the empty placeholder, 3 is
	/// hidden when empty, 4 the scroll panel, 5 the title label, and 6 is passed to RefreshData.
	/// </summary>
	public GameObject[] GO;
	public int page;
	public int page_count;
	public int refreshFlag;
	public void OnEnable ()
	{
		if(name=="garvevik_IUpload_Panel")
		{
			// As with the recommended list, an enable with the flag cleared (back from a screen
			// opened over the list) only arms the flag and does not fetch.
			if(InitApp.IUpLoadFlag)
			{
				LanralorPublic.loadDataFlag=true;
				// A non-empty OtherUser_Id means another user's uploads are shown, so the title
				// uses the He_uploaded key.
				if(InitApp.OtherUser_Id.Length>0)
				{
					GO[5].GetComponent<UILabel>().text=Localization.Get("He_uploaded");
				}
				else
				{
					GO[5].GetComponent<UILabel>().text=Localization.Get("I_uploaded");
				}
				NGUITools.SetActiveSelf(InitApp.static_GameOb[12],true);
				StartCoroutine(getPrintModel(InitApp.Model_account+"app/myModels",10,1));
			}
			else
			{
				InitApp.IUpLoadFlag=true;
			}
		}
	}
	public IEnumerator getPrintModel(string _Url,int page_size,int page_num)
	{
		this.page=page_num;
		//创建POST表单
		WWWForm Form=new WWWForm();
		//设置POST表单上传值
		Form.AddField("user_id",InitApp.OtherUser_Id.Length<=0?"":(InitApp.OtherUser_Id));
		Form.AddField("is_upload",1);
		Form.AddField("page_size",page_size);
		Form.AddField("page",page_num);
		Form.AddField("country",LanralorPublic.languageFlag);
		// Headers and body are taken out of the form so a Cookie header can be added to the form's
		// own headers before the request is built.
		Hashtable formHeaders=Form.headers;
		byte[] rawData=Form.data;
		//在POST表单中设置一个Cookie值
		formHeaders["Cookie"]="PHPSESSID="+InitApp.User_PHPSESSID+";";
		WWW www=new WWW(_Url,rawData,formHeaders);
		yield return www;
		//如果收到错误信息，则输出错误信息
		if(www.error!=null)
		{
			// An error here only sets the shared LanralorPublic load flags.
			LanralorPublic.loadbackFlag=true;
			LanralorPublic.loadDataFlag=false;
			LanralorPublic.loadData_String="Request_an_error_return";
			yield break;
		}
		Dictionary<string, object> respObj=MiniJSON.Json.Deserialize(www.text) as System.Collections.Generic.Dictionary<string, object>;
		Dictionary<string, object> page=respObj["page"] as System.Collections.Generic.Dictionary<string, object>;
		page_count= Convert.ToInt32(page["page_count"]);
		List<object> templateList=respObj["product"] as System.Collections.Generic.List<object>;
		// An empty page hides GO[3] and shows a single placeholder item instead of the grid; a
		// load-more past the last page keeps the grid.
		if(templateList.Count>0)
		{
			setIUploadModel(templateList);
		}
		else if(refreshFlag==2)
		{
			closeRefPanel();
		}
		else
		{
			// A replacing refresh that comes back empty also removes the old items before the
			// placeholder is added at y -250.
			if(refreshFlag==1) InitApp.destroyItem(GO[0]);
			NGUITools.SetActiveSelf(InitApp.static_GameOb[12],false);
			NGUITools.SetActiveSelf(GO[3],false);
			GameObject mObj= NGUITools.AddChild(GO[0],GO[2]);
			mObj.transform.localPosition=new Vector3(0,-250,0);
			closeRefPanel();
		}
	}
	public void setIUploadModel(List<object> IUploadList)
	{
		// A flag of 1 removes the current items first; otherwise the new page is added after them.
		if(refreshFlag==1)
		{
			for(int i=0;i<GO[0].transform.childCount;i++)
			{
				UnityEngine.Object.Destroy(GO[0].transform.GetChild(i).gameObject);
			}
		}
		for(int i=0;i<IUploadList.Count;i++)
		{
			Dictionary<string, object> product=IUploadList[i] as System.Collections.Generic.Dictionary<string, object>;

			GameObject mObj= NGUITools.AddChild(GO[0],GO[1]);
			List<object> attachment=product["attachment"] as System.Collections.Generic.List<object>;
			Dictionary<string, object> attachment_zero=attachment[0] as System.Collections.Generic.Dictionary<string, object>;

			// Each value is read with 'as string', so any value in the JSON that is not a string
			// is passed as null.
			mObj.GetComponent<SetData>().setIUploadList(attachment_zero["image_60_60"] as string,attachment_zero["id"] as string,attachment_zero["stl"] as string,product["id"] as string,product["create_time"] as string,product["image_110_110"] as string,product["name"] as string,product["attachmentsize"] as string,product["attachmentsize"] as string);
		}
		GO[0].GetComponent<UIGrid>().repositionNow=true;
		NGUITools.SetActiveSelf(InitApp.static_GameOb[12],false);
		closeRefPanel();
		int set_height=new int();
		// Page 1 of 2 gives 890-245*1*10 = -1560; the last page uses the real count, so page 2
		// with 3 items gives 890-245*(10+3) = -2295.
		if(page<page_count)
		{
			set_height=890-245*page*10;
		}
		else
		{
			set_height=890-245*((page-1)*10+IUploadList.Count);
		}
		RefreshData.initData(this.gameObject,GO[4],GO[0],5,37,50,set_height,GO[6],page,page_count,3);
	}
	public void OnDisable()
	{
		if(name=="garvevik_IUpload_Panel")
		{
			if(InitApp.IUpLoadFlag)
			{
				NGUITools.SetActiveSelf(InitApp.static_GameOb[12],false);
				InitApp.destroyItem(GO[0]);
				int set_posY=-40;
				Vector3 vec3=GO[4].transform.localPosition;
				vec3.y=set_posY;
				GO[4].transform.localPosition=vec3;
				GO[4].GetComponent<UIPanel>().clipRange=new Vector4(0,0,640,1050);
				int set_clipY=0;
				Vector2 vec2=GO[4].GetComponent<UIPanel>().clipOffset;
				vec2.y=set_clipY;
				GO[4].GetComponent<UIPanel>().clipOffset=vec2;
				// Uses this class's own page field, so the spring to y -42 happens when the last
				// page loaded here was past the first.
				if(page>1)
				{
					GO[4].GetComponent<SpringPanel>().target.y=-42;
					GO[4].GetComponent<SpringPanel>().enabled=true;
				}
			}
		}
	}
	public void refresh(int pageSize,int page,int flag)
	{
		// The flag is stored before the request starts so the response handling and closeRefPanel
		// know which kind of refresh is running.
		refreshFlag=flag;
		StartCoroutine(getPrintModel(InitApp.Model_account+"app/myModels",pageSize,page));
	}
	public void closeRefPanel()
	{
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
