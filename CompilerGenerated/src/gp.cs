/*
 * An option row: SetSelectData sets its label, toggle group and starting state and keeps the value
 * and a key name; a click writes that value under the key into Default_Basi_Dic or
 * WebPrintDataAndBasi, chosen by InitApp.MainToParameterSettings, then goes back one scene.
 */
using UnityEngine;

[System.Serializable]
public class gp : MonoBehaviour {
	public GameObject[] GO;
	string change;
	string Dedata;
	
	public virtual void Start () {
	
	}
	
	public virtual void Update () {
	
	}


	public virtual void SetSelectData (string data, int group, bool boo, string name)
	{
		string str = group+string.Empty;
		// Groups 15 and 16 treat the data as a localization key for the label; other groups show
		// it as raw text. Both store the raw data for OnClick.
		if (str.Equals("15")||str.Equals("16")) {
			Dedata = data;
			print("SetSelectData_data==="+data);
			((UILabel)GO[0].GetComponent(typeof(UILabel))).text = Localization.Get(data);
			((UIToggle)GO[1].GetComponent(typeof(UIToggle))).group = group;
			((UIToggle)GO[1].GetComponent(typeof(UIToggle))).startsActive = boo;
			change = name;
		}else{
			Dedata = data;
			((UILabel)GO[0].GetComponent(typeof(UILabel))).text = Dedata;
			((UIToggle)GO[1].GetComponent(typeof(UIToggle))).group = group;
			((UIToggle)GO[1].GetComponent(typeof(UIToggle))).startsActive = boo;
			change = name;
		}
	}

	public virtual void OnClick()
	{
		
		if (InitApp.MainToParameterSettings) {
		
			PublicMethods.Default_Basi_Dic[change] = Dedata;
			
		}else {

			PublicMethods.WebPrintDataAndBasi[change] = Dedata;
		} 
		AndroidBack.BackScene();
	}
	

}
