/*
 * Switches the parent UIInput between plain and masked text while the object named Eye_Sprite is
 * held down. pressFlag makes sure that repeated press events only change the type once before the
 * next release.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ChangeInput : MonoBehaviour
{
	private bool Press;
	private bool pressFlag;

	public ChangeInput()
	{
		pressFlag = true;
	}

	public void OnPress(bool press)
	{
		Press = press;
		var name = gameObject.name;
		if (name == ("Eye_Sprite")) {
			if (Press) {
				if (pressFlag) {
					((UIInput)transform.parent.GetComponent(typeof(UIInput))).inputType = UIInput.InputType.Standard;
					((UIInput)transform.parent.GetComponent(typeof(UIInput))).UpdateLabel();
					// Cleared so that later press=true events are skipped until a release sets it
					// back to true.
					pressFlag = false;
				}
			}
			else {
				((UIInput)transform.parent.GetComponent(typeof(UIInput))).inputType = UIInput.InputType.Password;
				((UIInput)transform.parent.GetComponent(typeof(UIInput))).UpdateLabel();
				pressFlag = true;
			}
		}
	}
}
