/*
 * A country row in a list: setData fills its two labels and keeps an id, and a click copies
 * country, code and id into InitApp and goes back one scene.
 */
using UnityEngine;

[System.Serializable]
public class SetCountry : MonoBehaviour {
	public UILabel Country;
	public UILabel Code;
	string Id;
	public virtual void Start () {
	
	}
	
	public virtual void Update () {
	
	}

	public virtual void setData (string country, string code , string id)
	{
		Country.text = country;
		Code.text = code;
		Id = id;
	}

	public virtual void OnClick()
	{
		print ("Country.text===="+Country.text);
		print ("Code.text===="+Code.text);
		print ("InitApp.Country_Id===="+Id);
		InitApp.Country = Country.text;
		InitApp.Code = Code.text;

		InitApp.Country_Id = Id;
		
		AndroidBack.BackScene();
		
		
	}
}
