/*
 * Fills confirmation panels from InitApp state when they are enabled and blanks the labels again
 * when disabled, choosing what to show by the GameObject's name.
 */
using UnityEngine;
[System.Serializable]
public class GetSureString : MonoBehaviour {
	
	public GameObject[] GO;
	 
	public void Start () {
	}
	
	public void Update () {
	}
	
	public void OnEnable()
{
		// Every branch writes to GO[0], and the reduction panel also writes to GO[1], so GO must
		// hold the right widget types for the panel's name.
		if(name=="sjs_Tip_Sure_phone_Panel")
		{
			((UILabel)GO[0].GetComponent(typeof(UILabel))).text=InitApp.Code+" "+InitApp.Phone;
		}else if(name=="sjs_Email_FoegetPassword_Panel")
		{
			((UIInput)GO[0].GetComponent(typeof(UIInput))).value=InitApp.User_name;
		}else if(name=="sjs_Tip_Sure_Email_Panel")
		{
			((UILabel)GO[0].GetComponent(typeof(UILabel))).text=InitApp.User_name; 
		}else if(name=="sjs_Tip_Reduction_Panel")
		{
			((UILabel)GO[0].GetComponent(typeof(UILabel))).text=Localization.Get("Make")+Localization.Get(InitApp.Reduc_str)+Localization.Get("Restore_the_factory_Settings");
			((UILabel)GO[1].GetComponent(typeof(UILabel))).text=InitApp.Reduc_str; 
		}else if(name=="sjs_Tip_Serial_Panel")
		{
			((UILabel)GO[0].GetComponent(typeof(UILabel))).text=InitApp.IdentificationCode; 
		}
	}

	/// <summary>
	/// Only the label panels are cleared here; sjs_Email_FoegetPassword_Panel and
	/// sjs_Tip_Serial_Panel keep their text after being disabled.
	/// </summary>
	public void OnDisable()
{	
		if(name=="sjs_Tip_Sure_phone_Panel")
		{
			((UILabel)GO[0].GetComponent(typeof(UILabel))).text=string.Empty;
		}else if(name=="sjs_Tip_Sure_Email_Panel")
		{
			((UILabel)GO[0].GetComponent(typeof(UILabel))).text=string.Empty;
		}else if(name=="sjs_Tip_Reduction_Panel")
		{
			((UILabel)GO[0].GetComponent(typeof(UILabel))).text=string.Empty;
			((UILabel)GO[1].GetComponent(typeof(UILabel))).text=string.Empty;
		}
}
}
