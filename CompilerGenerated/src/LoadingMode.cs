/*
 * Each time it is enabled, clears InitApp.cel_print and shows GO[1] while InitApp.Printing is set,
 * otherwise GO[0], keeping exactly one of the two active.
 */
using System;
using UnityEngine;
[Serializable]
public class LoadingMode : MonoBehaviour
{
	public GameObject [] GO;
	public virtual void  Start (){}
	public virtual void  OnEnable (){
		InitApp.cel_print=false;
		if (InitApp.Printing) {
			NGUITools.SetActiveSelf (GO[0], false);
			NGUITools.SetActiveSelf (GO[1],true );
		} else {
			NGUITools.SetActiveSelf (GO[0],true );
			NGUITools.SetActiveSelf (GO[1], false);
		
		}
	}
	public virtual void Update (){}
}
