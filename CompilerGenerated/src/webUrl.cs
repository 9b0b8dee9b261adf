/*
 * Opens a fixed web address in the system browser once, when this component starts.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class webUrl : MonoBehaviour
{
	public void Start()
	{
		Application.OpenURL("http://game.ceeger.com/");
	}

	public void Update()
	{
	}

}
