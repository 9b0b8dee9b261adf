/*
 * Click handler shared by two labels; it only logs whether "Email_Label" or "Phone_Label" was
 * clicked and ignores other names.
 */
using UnityEngine;

[System.Serializable]
public class GToPhoneEmail : MonoBehaviour
{
	public GToPhoneEmail()
	{
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
	}
	public virtual void OnClick()
	{
		if (this.name == "Email_Label")
		{
			print("Email_Label");
		}
		else if (this.name == "Phone_Label")
		{
			print("Phone_Label");
		}
	}
	public virtual void Main()
	{
	}
}
