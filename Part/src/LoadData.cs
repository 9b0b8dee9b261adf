/*
 * Binds one list item to a dictionary of server data, either a font entry or a seal entry. It then
 * asks LanralorImageCache to load the entry's image into the item's child UITexture.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class LoadData : MonoBehaviour {

	//原始数据
	public List<object> jsonList;
	//itemData对应表格中的item的数据
	public Dictionary<string,object> itemData;

	// Use this for initialization
	void Awake () {
		itemData = new Dictionary<string,object>();
	}
	
	/**
	 * 设置item中的数据
	 * */
	public void setFontList(Dictionary<string,object> Dic){
		itemData = Dic;
		string file = Application.persistentDataPath +"/Font/"+ Dic["id"].ToString() + ".assetbundle";
		//判断当前字体包是否存在
		if(File.Exists(file)){
			gameObject.GetComponentInChildren<UITexture>().color = new Color32(255,255,255,255);
			// itemData is the caller's own dictionary, so this key is added to it as well; Add
			// throws if the key already exists.
			itemData.Add("IsDownLoad","0");
		}
		//去加载对应的字体图片
		LanralorImageCache.perfectFlag = true;
		LanralorImageCache.Instance.SetAsyncImage(Dic["image"].ToString(),gameObject.GetComponentInChildren<UITexture>());
		
	}
	/**
	 * 设置item中的数据
	 * */
	public void setSealList(Dictionary<string,object> Dic){
		itemData = Dic;
		// Children 1 to 3 must each hold a UILabel, for name, area and height in that order.
		gameObject.transform.GetChild(1).GetComponent<UILabel>().text = Dic["name"].ToString();
		gameObject.transform.GetChild(2).GetComponent<UILabel>().text = Dic["area"].ToString();
		gameObject.transform.GetChild(3).GetComponent<UILabel>().text = Dic["height"].ToString();
		LanralorImageCache.perfectFlag = false;
		LanralorImageCache.Instance.SetAsyncImage(Dic["image"].ToString(),gameObject.GetComponentInChildren<UITexture>());
	}
}
