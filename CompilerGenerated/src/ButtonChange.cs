/*
 * Keeps a temperature display in step with InitApp each frame. GO[1] shows the current
 * temperature, GO[2] shows current over target, and GO[0]'s sprite swaps between Heating_Tem and
 * hot_Tem at 180 degrees. A click switches to the heating sprite and the current/target label.
 */
using UnityEngine;

public class ButtonChange : MonoBehaviour
{
	public GameObject[] GO;

	void Start ()
	{		
	}

	void Update ()
	{
		if (GO [1].activeInHierarchy) {
			GO [1].GetComponent<UILabel> ().text = InitApp.Current_Tem + "℃";
		}
		if (GO [2].activeInHierarchy) {
			GO [2].GetComponent<UILabel> ().text = InitApp.Current_Tem + "/" + InitApp.Target_Tem + "℃";
		}
		if (int.Parse (InitApp.Current_Tem) >= 180) {
			switch (GO [0].GetComponent<UISprite> ().spriteName) {
			case "Heating_Tem":
				GO [0].GetComponent<UISprite> ().spriteName = "hot_Tem";
				break;
			}
		}
		
		if (int.Parse (InitApp.Current_Tem) < 180) {
			switch (GO [0].GetComponent<UISprite> ().spriteName) {
			case "hot_Tem":
				GO [0].GetComponent<UISprite> ().spriteName = "Heating_Tem";
				break;
			}
		}

	}

	void OnClick ()
	{
		GO [0].GetComponent<UISprite> ().spriteName = "Heating_Tem";
		NGUITools.SetActiveSelf (GO [1], false);
		NGUITools.SetActiveSelf (GO [2], true);

	}
}
