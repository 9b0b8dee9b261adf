/*
 * Fills the seal-shape list from server data and opens the design screen for the shape that is
 * tapped. Each time the panel is enabled it fetches the data, but rebuilds the grid only when the
 * server's last_time differs from the value saved in PlayerPrefs or the grid is empty. select then
 * picks the platform-specific bundle URL and passes it, with the id and image flag, to
 * AdjustPattern.InitData.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class Seal : MonoBehaviour {
	/// <summary>
	/// 字体项
	/// </summary>
	public GameObject sealItem;
	/// <summary>
	/// 印章和字体网格
	/// </summary>
	public GameObject grid;
	GameObject sealObj;
	public GameObject AdjustPattern;

	GetJsonData getJson;
	List<string> downLoadList;
	void Awake(){
		downLoadList = new List<string> ();
		getJson = new GetJsonData ();
	}
	void Start () {
	}

	void OnEnable(){
		StartCoroutine (initData ());
	}

	/// <summary>
	/// 初始化印章数据
	/// </summary>
	IEnumerator initData(){
		//获取接口数据
		yield return StartCoroutine (getJson.getSealData ());
		//判断上次进来的时间和本次 是否相同,相同不加载,不同再加载; an empty grid (a fresh start) loads too
		string lastTime = getJson.SealItemData["last_time"].ToString();
		//删除所有的条目 重新加载
		if(PlayerPrefs.GetString("SealRefreshTime") !=  lastTime || grid.transform.childCount == 0){
			Debug.Log ("========加载数据======");
			PlayerPrefs.SetString ("SealRefreshTime", lastTime);
			// Old items are destroyed before new ones are added; because Destroy is deferred,
			// childCount stays stable during the loop.
			for (int i = 0; i < grid.transform.childCount; i++) {
				Destroy (grid.transform.GetChild (i).gameObject);
			}
			setSeal(getJson.SealjsonList);
		}
	}
	/// <summary>
	/// 设置印章列表
	/// </summary>
	void setSeal(List<object> list){
		// One grid item per entry; each item's LoadData keeps its entry dictionary, which select
		// reads back.
		for (int i = 0; i < list.Count; i++) {
			GameObject s;
			s = NGUITools.AddChild (grid, sealItem);
			s.GetComponent<LoadData> ().setSealList (list [i] as Dictionary<string, object>);
			UIEventListener.Get (s).onClick = select;
		}
		grid.GetComponent<UIGrid> ().repositionNow = true;
	}

	/// <summary>
	/// 印章的选中
	/// </summary>
	void select(GameObject Btn){
		string imageFlag = Btn.GetComponent<LoadData> ().itemData ["image_flag"].ToString();
		string sealUrl = string.Empty;
		string id = Btn.GetComponent<LoadData> ().itemData ["id"].ToString();
		// URL key by platform: win → "file", android → "android", ios → "ios"; any other platform
		// leaves the URL empty.
		if (Lanralor.RunPlatform == "win") {
			sealUrl = Btn.GetComponent<LoadData> ().itemData ["file"].ToString();
		} else if (Lanralor.RunPlatform == "android") {
			sealUrl = Btn.GetComponent<LoadData> ().itemData ["android"].ToString();
		} else if (Lanralor.RunPlatform == "ios") {
			sealUrl = Btn.GetComponent<LoadData> ().itemData ["ios"].ToString();
		}
		// The design screen is opened before InitData fills it.
		AndroidBack.nextScene (AdjustPattern);
		AdjustPattern.GetComponent<AdjustPattern> ().InitData (imageFlag, sealUrl,id);
	}
}
