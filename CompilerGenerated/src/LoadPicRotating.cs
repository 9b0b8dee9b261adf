/*
 * Spins this object about its Z axis at 500 degrees per second, whatever the frame rate.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LoadPicRotating : MonoBehaviour
{
	public bool rotateFlag;

	public void Update()
	{
		gameObject.transform.Rotate(0, 0, -500 * Time.deltaTime);
	}
}
