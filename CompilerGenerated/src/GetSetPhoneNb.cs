/*
 * Shows stored account details in GO[0] when one of three named panels is enabled, and copies the
 * typed phone number back into InitApp.Phone when the button named Once_Phone_Forget_Button is
 * clicked.
 */
using UnityEngine;
[System.Serializable]
public class GetSetPhoneNb : MonoBehaviour {
		public GameObject[] GO;
	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
	}
	
	public void OnEnable()
	{
		if(name=="sjs_forgetpassword_phone_Panel")
		{
		((UIInput)GO[0].GetComponent(typeof(UIInput))).value=InitApp.Phone;
		}else if(name=="sjs_Sure_Email_Code_Panel"){//邮箱验证码注册框
			((UILabel)GO[0].GetComponent(typeof(UILabel))).text=InitApp.User_name;
		}else if(name=="sjs_Sure_Code_Panel"){
		((UILabel)GO[0].GetComponent(typeof(UILabel))).text=InitApp.Code+" "+InitApp.Phone;
		}
	}
	 
	public void OnClick()
{
		if(name=="Once_Phone_Forget_Button")
		{
			InitApp.Phone=((UIInput)GO[0].GetComponent(typeof(UIInput))).value;
			print ("phone=="+((UIInput)GO[0].GetComponent(typeof(UIInput))).value);
		}
}
}
