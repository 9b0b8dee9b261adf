/*
 * Every frame, enables or disables button[0] from the lengths of the input fields, choosing the
 * rule by this GameObject's name; a name with no case leaves the button untouched. Lengths count
 * characters of any kind, not only digits. input[0] is always checked, and some panels also check
 * input[1] and input[2]. OnEnable empties the three fields of sjs_changePassword_Panel, so that
 * panel's button is disabled on the first frame after it opens.
 */
using System;
using UnityEngine;
[Serializable]
public class InputActivationButton : MonoBehaviour
{
	public GameObject[] input;
	public GameObject[] button;
	public virtual void  Start (){}
	public virtual void  OnEnable (){
		var  name = this.name;
		switch (name) {
		case "sjs_changePassword_Panel":
			input [0].GetComponent<UIInput> ().value = string.Empty;
			input [1].GetComponent<UIInput> ().value = string.Empty;
			input [2].GetComponent<UIInput> ().value = string.Empty;
			break;
		}
	}
	public virtual void Update (){
		var  name = this.name;
		switch (name) {
		case "sjs_Once_Phone_log_Panel":
			// A length above 5 means at least 6 characters in the first field, and the second
			// field also needs 6 or more; for example, 6 and 5 characters keep the button
			// disabled.
			if (input [0].GetComponent<UIInput> ().value.Length > 5 && input [1].GetComponent<UIInput> ().value.Length >= 6) {
				button [0].GetComponent<UIButton> ().isEnabled = true;
				
			} else {
				button [0].GetComponent<UIButton> ().isEnabled = false;	
			}
			break;
		case "sjs_Re_phone_one_Panel":
			// Both phone-entry panels need at least 6 characters in their single field.
			if (input [0].GetComponent<UIInput> ().value.Length > 5) {
				button [0].GetComponent<UIButton> ().isEnabled = true;
			} else {
				button [0].GetComponent<UIButton> ().isEnabled = false;	
			}
			break;
		case "sjs_forgetpassword_phone_Panel":
			if (input [0].GetComponent<UIInput> ().value.Length > 5) {
				button [0].GetComponent<UIButton> ().isEnabled = true;
			} else {
				button [0].GetComponent<UIButton> ().isEnabled = false;	
			}
			break;
		case "sjs_Sure_Code_Panel":
			// The code must be exactly 6 characters long; a 7th character disables the button
			// again.
			if (input [0].GetComponent<UIInput> ().value.Length == 6) {
				button [0].GetComponent<UIButton> ().isEnabled = true;
				
			} else {
				button [0].GetComponent<UIButton> ().isEnabled = false;	
			}
			break;
		case "sjs_Set_password_Panel":
			if (input [0].GetComponent<UIInput> ().value.Length >= 6) {
				button [0].GetComponent<UIButton> ().isEnabled = true;
				
			} else {
				button [0].GetComponent<UIButton> ().isEnabled = false;	
			}
			break;
		case "sjs_Set_personal_information_Panel":
			// Two characters are enough to enable this button.
			if (input [0].GetComponent<UIInput> ().value.Length >= 2) {
				button [0].GetComponent<UIButton> ().isEnabled = true;
				
			} else {
				button [0].GetComponent<UIButton> ().isEnabled = false;	
			}
			break;
		case "sjs_Manual_Input_BindPrint_Panel":
			// Seven or more characters are needed here.
			if (input [0].GetComponent<UIInput> ().value.Length >= 7) {
				button [0].GetComponent<UIButton> ().isEnabled = true;
				
			} else {
				button [0].GetComponent<UIButton> ().isEnabled = false;	
			}

			break;
		case "sjs_Out_Log_Panel":
			if (input [0].GetComponent<UIInput> ().value.Length >= 6) {
				button [0].GetComponent<UIButton> ().isEnabled = true;
				
			} else {
				button [0].GetComponent<UIButton> ().isEnabled = false;	
			}
			break;
		case "sjs_Once_Other_Log_Panel":
			// A length above 2 means at least 3 characters in the first field, and the second
			// field needs 5 or more.
			if (input [0].GetComponent<UIInput> ().value.Length > 2 && input [1].GetComponent<UIInput> ().value.Length >= 5) {
				button [0].GetComponent<UIButton> ().isEnabled = true;
			} else {
				button [0].GetComponent<UIButton> ().isEnabled = false;	
			}
			break;
		case "sjs_Email_FoegetPassword_Panel":
			if (input [0].GetComponent<UIInput> ().value.Length > 5) {
				button [0].GetComponent<UIButton> ().isEnabled = true;
			} else {
				button [0].GetComponent<UIButton> ().isEnabled = false;	
			}
			break;
		case "sjs_Email_Re_Panel":
			if (input [0].GetComponent<UIInput> ().value.Length > 5) {
				button [0].GetComponent<UIButton> ().isEnabled = true;
			} else {
				button [0].GetComponent<UIButton> ().isEnabled = false;	
			}
			break;
		case "sjs_Sure_Email_Code_Panel":
			if (input [0].GetComponent<UIInput> ().value.Length == 6) {
				button [0].GetComponent<UIButton> ().isEnabled = true;
				
			} else {
				button [0].GetComponent<UIButton> ().isEnabled = false;	
			}
			break;
		case "sjs_changePassword_Panel":
			// All three fields need 5 or more characters, and a single short field disables the
			// button.
			if (input [0].GetComponent<UIInput> ().value.Length >= 5 && input [1].GetComponent<UIInput> ().value.Length >= 5 && input [2].GetComponent<UIInput> ().value.Length >= 5) {
				button [0].GetComponent<UIButton> ().isEnabled = true;
			} else {
				button [0].GetComponent<UIButton> ().isEnabled = false;	
			}
			break;
		}
	}
}
