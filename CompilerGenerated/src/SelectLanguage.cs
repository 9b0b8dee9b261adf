/*
 * On the settings panel, GO[0]'s label shows Localization.language at start and on every enable.
 * On the language panel, Start clones GO[1] under GO[0] once for each listed language and fills
 * each clone through SetData. It then asks the grid to reposition and turns on the toggle that
 * matches LanralorPublic.SysLanguage.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SelectLanguage : MonoBehaviour
{
	public GameObject[] GO;//0-Grid,1-Lan_Toggle

	public void Start()
	{
		var name = gameObject.name;
		if (name == "sjs_Set_Panel") {
			((UILabel)GO[0].GetComponent(typeof(UILabel))).text = Localization.language;
		} 
		else if (name == "cjh_SelectLanguage_Panel") {
			string[] arrLanguage = { "English", "简体中文", "繁體中文" };
			for (int i = 0; i < arrLanguage.Length; i++) {
				var go = NGUITools.AddChild(GO[0], GO[1]);
				var setData = ((SetData)go.GetComponent(typeof(SetData)));
				setData.setLanguage(arrLanguage[i]);
				go.name = "SelectLanguage_Lan_Toggle";
			}
			((UIGrid)GO[0].GetComponent(typeof(UIGrid))).repositionNow = true;
			print("arrLanguage.length=="+arrLanguage.Length);
			print("--sls--"+LanralorPublic.SysLanguage);
			// Assumes child i is the clone made for arrLanguage[i], which holds when GO[0] had no
			// children before the first loop.
			for (int i = 0; i < arrLanguage.Length; i++) {
				print("----"+arrLanguage[i]);
				if (arrLanguage[i].Equals(LanralorPublic.SysLanguage))
				{
					print("-------TTTTTTT--------");
					((UIToggle)GO[0].transform.GetChild(i).GetComponent(typeof(UIToggle))).value = true;
				}
			}
			print("-------LLLLLLL--------");
		}
	}

	public void OnEnable()
	{
		var name = gameObject.name;
		if (name == "sjs_Set_Panel") {
			((UILabel)GO[0].GetComponent(typeof(UILabel))).text = Localization.language;
		} 
	}

}
