/*
 * Fetches two resource lists from the app/resourceList endpoint: category 0 fills the Font fields
 * and category 1 fills the Seal fields. Each coroutine must be run with StartCoroutine, and its
 * fields are filled only after the request ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GetJsonData  {
	/// <summary>
	/// json图章数据类型
	/// </summary>
	public List<object> FontjsonList;

	public Dictionary<string,object> FontItemData;   

	/// <summary>
	/// json文字图章类型
	/// </summary>
	public List<object> SealjsonList;

	public Dictionary<string,object> SealItemData;

	/// <summary>
	/// Gets the font data.
	/// </summary>
	/// <returns>The font data.</returns>
	public IEnumerator getFontData()
	{
		WWWForm form = new WWWForm();
		form.AddField("category","0");
		WWW www = ConnectNetWork.ConnectWork.doNetWorkWithSession(LanralorPublic.Model_account + "/app/resourceList", form, false);
		yield return www;
		// When dealWWW returns null, the previous list stays. A reply with no data key throws, and
		// a data value that is not a list leaves a null list.
		FontItemData = ConnectNetWork.ConnectWork.dealWWW(www);
		if (FontItemData != null)
		{
			FontjsonList = FontItemData["data"] as List<object>;
		}
	}

	public IEnumerator getSealData()
	{
		WWWForm form = new WWWForm();
		form.AddField("category","1");
		WWW www = ConnectNetWork.ConnectWork.doNetWorkWithSession(LanralorPublic.Model_account + "/app/resourceList", form, false);
		yield return www;
		Debug.Log(www.text);
		SealItemData = ConnectNetWork.ConnectWork.dealWWW(www);
		if (SealItemData != null)
		{
			SealjsonList = SealItemData["data"] as List<object>;
		}
	}
}
