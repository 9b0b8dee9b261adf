using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 字体下载确认框：确定后由 SelectFont 下载该字体，取消则关闭
/// </summary>
public class ConfirmDown : MonoBehaviour {

	public SelectFont selectFont;
	public GameObject yesButton;
	public GameObject noButton;
	private Dictionary<string,object> itemData;
	private GameObject item;

	void Awake () {
		UIEventListener.Get(yesButton).onClick = yes;
		UIEventListener.Get(noButton).onClick = no;
	}

	public void InitData(Dictionary<string,object> data, GameObject Btn){
		itemData = data;
		item = Btn;
	}

	void yes(GameObject Btn){
		AndroidBack.BackScene();
		GameObject progress = item.GetComponentInChildren<UISlider>(true).gameObject;
		selectFont.downLoad(itemData["id"].ToString(), itemData["android"].ToString(), progress, item);
	}

	void no(GameObject Btn){
		AndroidBack.BackScene();
	}
}
