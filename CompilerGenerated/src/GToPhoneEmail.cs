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
		string switch_401 = this.name;
		if (switch_401 == "Email_Label")
		{
			print("Email_Label");
		}
		else if (switch_401 == "Phone_Label")
		{
			print("Phone_Label");
		}
	}
	public virtual void Main()
	{
	}
}
