/*
 * Spins its object about its own up axis at 50 degrees per second and logs OnFinished calls.
 */
using System;
using UnityEngine;

[Serializable]
public class setOrnament : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.Rotate(Vector3.up * Time.deltaTime * 50f);
	}

	public virtual void OnFinished()
	{
		print("OnFinished");
	}
}
