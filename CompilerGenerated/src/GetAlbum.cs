/*
 * Fills the collection panel with one button per album fetched from the album list endpoint, each
 * set up with the album's id, name and count. OnEnable starts getAlbumList, which posts the
 * session cookie and passes the parsed data array to setAlbum, and OnDisable destroys the buttons.
 * MyAlbumFlag decides whether an enable reloads and whether a disable clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

[System.Serializable]
public class GetAlbum : MonoBehaviour
{
	public GameObject[] GO;

	public virtual void OnEnable ()
	{
		// An enable with MyAlbumFlag cleared only sets it again; other enables load the album list.
		if (name == "garvevik_MyCollect_Panel") {
			if(InitApp.MyAlbumFlag)
				StartCoroutine(getAlbumList(InitApp.Model_account + "app/albumList"));
			else
				InitApp.MyAlbumFlag = true;
		}
	}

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
			Dictionary<string,object> jsonObj = Json.Deserialize(www.text) as Dictionary<string,object>;
			List<object> albumList = jsonObj["data"] as List<object>;
			setAlbum(albumList);
		}
	}

	public virtual void setAlbum(List<object> albumList){
		for(int i=0;i<albumList.Count; i++){
			Dictionary<string,object> albumInfo = albumList[i] as Dictionary<string,object>;
			GameObject albumButton = NGUITools.AddChild(GO[0],GO[1]);
			(albumButton.GetComponent(typeof(SetData)) as SetData).setAlbum((string)albumInfo["id"],(string)albumInfo["name"],albumInfo["count"].ToString());
			albumButton.name = "MyCollect_Album_Button";
		}
		(GO[0].GetComponent(typeof(UIGrid)) as UIGrid).repositionNow = true;
		GO[2].transform.localPosition = new Vector3(0,420 - 90 * albumList.Count,0);
	}

	public virtual void OnDisable ()
	{
		if (name == "garvevik_MyCollect_Panel") {
			// Items are cleared only while the flag is set.
			if(InitApp.MyAlbumFlag)
				InitApp.destroyItem(GO[0]);
		}
	}
}
