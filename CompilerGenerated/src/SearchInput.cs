/*
 * Has two roles, chosen by object name. On the search input, Update shows GO[0] only while the
 * text is non-empty. On the close button, a click clears the UIInput found on that instance's own
 * GO[0].
 */
using System;
using Boo.Lang;
using System.Security.Cryptography;
using UnityEngine;
using MiniJSON;
using UnityScript.Lang;

[Serializable]
public class SearchInput : MonoBehaviour
{
	public GameObject[] GO;
	//0-ModelSearch_CloseButton

	public void Update()
	{
		var name = gameObject.name;
		if (name == ("ModelSearch_SearchInput")) {
			if (((UIInput)gameObject.GetComponent(typeof(UIInput))).value.Length > 0)
			{	
				NGUITools.SetActiveSelf(GO[0], true);
			}
			else {
				NGUITools.SetActiveSelf(GO[0], false);
			}
		}
	}
		
	public void OnClick()
	{
		var name = gameObject.name;
		if (name == "ModelSearch_Close_Button") {
			((UIInput)GO[0].GetComponent(typeof(UIInput))).value = string.Empty;
		}
	}
}
