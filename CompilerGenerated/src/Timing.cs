/*
 * Auto-hides this object one second after each enable. Every disable puts its local Y back to 0,
 * so it reappears at the same height next time.
 */
using System;
using Boo.Lang;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using MiniJSON;
using UnityScript.Lang;

[Serializable]
public class Timing : MonoBehaviour
{
	//定时器
	public GameObject[] GO;
	public void OnEnable()
	{
		StartCoroutine(WaitAndPrint(1.0f));
	}

	public IEnumerator WaitAndPrint(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		NGUITools.SetActiveSelf(gameObject, false);
	}

	public void OnDisable()
	{
		float posY = 0;
		Vector3 tem_position = gameObject.transform.localPosition;
		tem_position.y = posY;
		gameObject.transform.localPosition = tem_position;
	}
}
