/*
 * Drives the printer control buttons from the temperature state in InitApp. Each frame, the object
 * named Heat_Button enables or greys out its linked buttons, swaps its own icon and switches
 * between two heat views. Clicks either send a hotend temperature command or enable buttons. GO is
 * indexed by position: 0 and 1 follow the current temperature, 2 and 3 follow the heating flag,
 * and 4 and 5 are the idle and heating views. Activate and Deactivate add or remove a trailing "2"
 * on a sprite name, and only when it currently holds one of the two names passed.
 */
using UnityEngine;

public class ActivationButton : MonoBehaviour
{
	public GameObject[] GO;

	void Start ()
	{
	}

	void Update ()
	{
		if (name == "Heat_Button") {
			int tem = int.Parse (InitApp.Current_Tem);
			// Strictly above 180 enables GO[0] and GO[1]; at exactly 180 they are greyed out.
			if (tem > 180) {
				for (int i = 0; i < 2; i++) {
					Activate (GO [i], "Return_wire", "Ext");
				}
			} else {
				for (int i = 0; i < 2; i++) {
					Deactivate (GO [i], "Return_wire2", "Ext2");
				}
			}

			// newClient picks where the heating flag comes from: 1 uses OrHot, and 0 treats any
			// non-zero target temperature as heating. Other values leave the views as they were.
			if (InitApp.newClient == 1) {
				ShowHeating (InitApp.OrHot);
			} else if (InitApp.newClient == 0) {
				ShowHeating (int.Parse (InitApp.Target_Tem) != 0);
			}

			UISprite icon = transform.GetChild (0).gameObject.GetComponent<UISprite> ();
			// From 91 to 170 inclusive no branch matches, so the icon keeps its last sprite; for
			// example, 120 leaves whatever was set at 90 or below.
			if (tem <= 40) {
				icon.spriteName = "Default_Tem";
			} else if (tem <= 90) {
				icon.spriteName = "Orang_Tem";
			} else if (tem > 170) {
				icon.spriteName = "Default_Tem2";
			}

			bool heating;
			if (InitApp.newClient == 1) {
				heating = InitApp.OrHot;
			} else {
				heating = int.Parse (InitApp.Target_Tem) != 0;
			}
			for (int i = 2; i < 4; i++) {
				if (heating) {
					Activate (GO [i], "Lower_Tem", "Warming");
				} else {
					Deactivate (GO [i], "Lower_Tem2", "Warming2");
				}
			}
		}
	}

	void OnClick ()
	{
		switch (name) {
		case "XY_Re_Zero_Button":
			// The flag lets ActivateAll run only on the first click, because each run appends
			// another "2" to every sprite name.
			if (!InitApp.XYbtn_boo) {
				ActivateAll ();
			}
			InitApp.XYbtn_boo = true;
			break;
		case "Z_Re_Zero_Button":
			if (!InitApp.Zbtn_boo) {
				ActivateAll ();
			}
			InitApp.Zbtn_boo = true;
			break;
		case "Heat_Button":
			// Parsing and joining the text again normalises the target, so "0200" becomes "200".
			string target = int.Parse (InitApp.Target_Tem) + "";
			// When OrHot is set, the click sends S0 to stop heating and clears the flag. Otherwise
			// it sends the target and leaves OrHot unchanged.
			if (InitApp.OrHot) {
				ServerConnection.Send ("APPTo3D:M104 T0 S" + 0);
				InitApp.OrHot = false;
			} else {
				ServerConnection.Send ("APPTo3D:M104 T0 S" + target);
			}
			break;
		default:
			for (int i = 0; i < GO.Length; i++) {
				GO [i].GetComponent<UIButton> ().isEnabled = true;
			}
			break;
		}
	}

	void ShowHeating (bool heating)
	{
		if (heating) {
			NGUITools.SetActiveSelf (GO [4], false);
			NGUITools.SetActiveSelf (GO [5], true);
		} else {
			NGUITools.SetActiveSelf (GO [5], false);
			NGUITools.SetActiveSelf (GO [4], true);
		}
	}

	void ActivateAll ()
	{
		for (int i = 0; i < GO.Length; i++) {
			GO [i].GetComponent<UIButton> ().isEnabled = true;
			UISprite icon = IconOf (GO [i]);
			icon.spriteName = icon.spriteName + "2";
			LabelOf (GO [i]).color = new Color (1f, 1f, 1f);
		}
	}

	void Activate (GameObject button, string spriteA, string spriteB)
	{
		button.GetComponent<UIButton> ().isEnabled = true;
		UISprite icon = IconOf (button);
		string sprite = icon.spriteName;
		if (sprite.Equals (spriteA) || sprite.Equals (spriteB)) {
			icon.spriteName = sprite + "2";
		}
		LabelOf (button).color = new Color (1f, 1f, 1f);
	}

	void Deactivate (GameObject button, string spriteA, string spriteB)
	{
		button.GetComponent<UIButton> ().isEnabled = false;
		UISprite icon = IconOf (button);
		string sprite = icon.spriteName;
		if (sprite.Equals (spriteA) || sprite.Equals (spriteB)) {
			// Drops the last character, undoing the "2" that Activate appended, so "Lower_Tem2"
			// becomes "Lower_Tem".
			icon.spriteName = sprite.Substring (0, sprite.Length - 1);
		}
		LabelOf (button).color = new Color (0.58f, 0.58f, 0.58f);
	}

	/// <summary>
	/// Child 0 of each button is its icon sprite and child 1 is its label, and both helpers depend
	/// on that child order.
	/// </summary>
	UISprite IconOf (GameObject button)
	{
		return button.transform.GetChild (0).gameObject.GetComponent<UISprite> ();
	}

	UILabel LabelOf (GameObject button)
	{
		return button.transform.GetChild (1).gameObject.GetComponent<UILabel> ();
	}
}
