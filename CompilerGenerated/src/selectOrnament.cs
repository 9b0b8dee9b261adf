/*
 * Handles a click that swaps the shown ornament. A digit in this object's name picks a prefab,
 * which is instantiated, shaped by the matching Ornament method using the current pottery curve
 * and height scales, and tweened toward the pottery position. State is shared through static
 * fields, and the last ornament id is remembered so the next click can destroy that ornament, or
 * on the first click hide the tagged pottery model instead.
 */
using System;
using UnityEngine;

[Serializable]
public class selectOrnament : MonoBehaviour
{
	public GameObject[] prefabs;

	public GameObject go;

	public virtual void OnClick()
	{
		// The name must have at least seven characters, and only one digit is read, so ids run
		// from 1 to 9; a name whose seventh character is '3' selects prefabs[2].
		string indexText = name.Substring(6, 1);
		int index = int.Parse(indexText);
		string ornamentName = prefabs[index - 1].name;
		print("OrnamentId OnClick=>" + ornamentName + " name=>" + name.Substring(0, 6) + indexText);
		// Instantiate appends "(Clone)", so the prefab name is restored below, after the lookup of
		// the previous ornament by "pPipe" plus id; the next lookup relies on it.
		GameObject ornament = (GameObject)Instantiate(prefabs[index - 1]);
		TweenPosition tweenPosition = (TweenPosition)ornament.GetComponent(typeof(TweenPosition));
		// Each branch sets the finger model flag to the prefab's number and hides go; pPipe1 and
		// pPipe2 tween to the pottery position itself, while pPipe3 to pPipe8 tween to a point
		// half the pottery height below it. A prefab with any other name matches no branch and
		// leaves the flag and go unchanged.
		if (ornamentName == "pPipe1")
		{
			InitApp.FingerModelFlag = 1;
			Ornament.pPipe1(ornament, PotteryDeform.currentCurveScale, PotteryDeform.currentHeightScale);
			tweenPosition.to = PotteryInit.curPosition;
			NGUITools.SetActiveSelf(go, false);
		}
		else if (ornamentName == "pPipe2")
		{
			InitApp.FingerModelFlag = 2;
			Ornament.pPipe2(ornament, PotteryDeform.currentCurveScale, PotteryDeform.currentHeightScale);
			tweenPosition.to = PotteryInit.curPosition;
			NGUITools.SetActiveSelf(go, false);
		}
		else if (ornamentName == "pPipe3")
		{
			InitApp.FingerModelFlag = 3;
			Ornament.pPipe3(ornament, PotteryDeform.currentCurveScale, PotteryDeform.currentHeightScale);
			tweenPosition.to = PotteryInit.curPosition - new Vector3(0f, PotteryDeform.potteryHeight / 2f, 0f);
			NGUITools.SetActiveSelf(go, false);
		}
		else if (ornamentName == "pPipe4")
		{
			InitApp.FingerModelFlag = 4;
			Ornament.pPipe4(ornament, PotteryDeform.currentCurveScale, PotteryDeform.currentHeightScale);
			tweenPosition.to = PotteryInit.curPosition - new Vector3(0f, PotteryDeform.potteryHeight / 2f, 0f);
			NGUITools.SetActiveSelf(go, false);
		}
		else if (ornamentName == "pPipe5")
		{
			InitApp.FingerModelFlag = 5;
			Ornament.pPipe5(ornament, PotteryDeform.currentCurveScale, PotteryDeform.currentHeightScale);
			tweenPosition.to = PotteryInit.curPosition - new Vector3(0f, PotteryDeform.potteryHeight / 2f, 0f);
			NGUITools.SetActiveSelf(go, false);
		}
		else if (ornamentName == "pPipe6")
		{
			InitApp.FingerModelFlag = 6;
			Ornament.pPipe6(ornament, PotteryDeform.currentCurveScale, PotteryDeform.currentHeightScale);
			tweenPosition.to = PotteryInit.curPosition - new Vector3(0f, PotteryDeform.potteryHeight / 2f, 0f);
			NGUITools.SetActiveSelf(go, false);
		}
		else if (ornamentName == "pPipe7")
		{
			InitApp.FingerModelFlag = 7;
			Ornament.pPipe7(ornament, PotteryDeform.currentCurveScale, PotteryDeform.currentHeightScale);
			tweenPosition.to = PotteryInit.curPosition - new Vector3(0f, PotteryDeform.potteryHeight / 2f, 0f);
			NGUITools.SetActiveSelf(go, false);
		}
		else if (ornamentName == "pPipe8")
		{
			InitApp.FingerModelFlag = 8;
			Ornament.pPipe8(ornament, PotteryDeform.currentCurveScale, PotteryDeform.currentHeightScale);
			tweenPosition.to = PotteryInit.curPosition - new Vector3(0f, PotteryDeform.potteryHeight / 2f, 0f);
			NGUITools.SetActiveSelf(go, false);
		}
		PotteryInit.preOrnamentGO = ornament;
		// An id of 0 means no ornament has been placed yet, so the pottery model is stored in
		// PotteryInit.Model and hidden rather than destroyed.
		if (PotteryInit.preOrnamentId == 0)
		{
			GameObject model = GameObject.FindGameObjectWithTag("PotteryModel");
			PotteryInit.Model = model;
			NGUITools.SetActiveSelf(model, false);
		}
		else
		{
			// The new clone still carries the "(Clone)" suffix here, so picking pPipe3 twice finds
			// only the older pPipe3.
			GameObject previous = GameObject.Find("pPipe" + PotteryInit.preOrnamentId);
			Destroy(previous);
		}
		ornament.name = ornamentName;
		// Rewinding before enabling restarts the tween from its start on every click.
		tweenPosition.ResetToBeginning();
		tweenPosition.enabled = true;
		PotteryInit.preOrnamentId = index;
	}
}
