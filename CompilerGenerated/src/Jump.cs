/*
 * Each time this object is enabled, it reads the shared SimplePublic.jumpId and navigates. Id 0
 * goes back, and ids 1 to 4 open one of the assigned panels through AndroidBack. Each of those
 * branches then hides this object, so the routing runs once per activation. Any other id leaves
 * the object active.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Jump : MonoBehaviour
{
	public GameObject modifyPanel;
	public GameObject editPanel;
	public GameObject printPanel;
	public GameObject simpleObj;
	public GameObject bg;
	public GameObject re_log;
	public GameObject dateLoad;

	public void Start()
	{
	}
	
	public void OnEnable()
	{
		print("============="+SimplePublic.jumpId);
		if (SimplePublic.jumpId == 0) {
			AndroidBack.BackScene();
			NGUITools.SetActiveSelf(gameObject, false);
		} else if (SimplePublic.jumpId == 1) {
			AndroidBack.nextScene(modifyPanel);
			NGUITools.SetActiveSelf(gameObject, false);
		} else if (SimplePublic.jumpId == 2) {
			AndroidBack.nextScene(editPanel);
			NGUITools.SetActiveSelf(gameObject, false);
		} else if (SimplePublic.jumpId == 3) {//模型数据正在上传
			// The shared load flag and message key are written before nextScene, so they are
			// already set when the loading panel is activated.
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Model_data_is_uploading";
			AndroidBack.nextScene(dateLoad);
			
			NGUITools.SetActiveSelf(gameObject, false);
		} else if (SimplePublic.jumpId == 4) {//连接到打印机
			AndroidBack.nextScene(printPanel);
			NGUITools.SetActiveSelf(gameObject, false);
			
			// Along with opening the print panel, this swaps the backdrop: simpleObj and re_log
			// are hidden and bg is shown.
			NGUITools.SetActiveSelf(simpleObj, false);
			NGUITools.SetActiveSelf(bg, true);
			NGUITools.SetActiveSelf(re_log, false);
		}
	}
}
