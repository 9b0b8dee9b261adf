/*
 * Adds a typed value to the stored list of choices for one print setting. The clicked button's
 * name picks the setting's range, its PlayerPrefs key and its default list. AddItem parses the
 * input and ignores it when it falls outside the inclusive range. Otherwise it appends the value
 * to the '|'-separated list, unless an equal entry already exists, in which case a localised tip
 * is shown through InitApp.static_GameOb[1].
 */
using UnityEngine;
using System.Globalization;

public class cn : MonoBehaviour
{
	public GameObject GO;
	string str;

	void Start ()
	{	
	}

	void Update ()
	{
	}

	void OnClick ()
	{
		// The value is kept in a field because AddItem's duplicate check and append read str
		// rather than its input parameter. OnClick passes the same text as both.
		str = GO.GetComponent<UIInput> ().value;
		switch (name) {
		case "AddThick_Button":
			AddItem (str, "0.05", "0.35", "sjs_EachLayer_Item", PublicMethods.Default_layer_height);
			break;
		case "Add_PackingDensity_Button":
			AddItem (str, "0", "100", "sjs_PackingDensity_Item", PublicMethods.Default_fill_density);
			break;
		case "Add_PrintSpeed_Button":
			AddItem (str, "20", "300", "sjs_PrintSpeed_Item", PublicMethods.Default_print_speed);
			break;
		case "Add_Seal_Input_Button":
			AddItem (str, "2", "20", "sjs_Seal_Layer_Item", PublicMethods.Default_solid_layer_count);
			break;
		case "Add_Ektexine_Input_Button":
			AddItem (str, "1", "20", "sjs_Ektexine_Item", PublicMethods.Default_wall_count);
			break;
		case "Add_Pumpback_Speed_Input_Button":
			AddItem (str, "60", "200", "sjs_Pumpback_Speed_Item", PublicMethods.Default_retraction_speed);
			break;
		case "Add_Pumpback_Distance_Input_Button":
			AddItem (str, "1", "10", "sjs_Pumpback_Distance_Item", PublicMethods.Default_retraction_amount);
			break;
		case "Add_Angle_Input_Button":
			AddItem (str, "10", "80", "sjs_Angle_Item", PublicMethods.Default_support_angle);
			break;
		case "Add_Face_Input_Button":
			AddItem (str, "1", "10", "sjs_Face_Item", PublicMethods.Default_suppor_surface);
			break;
		case "Add_Fill_Input_Button":
			AddItem (str, "1", "50", "sjs_Fill_Item", PublicMethods.Default_support_fill_rate);
			break;
		case "Add_XY_Distance_Input_Button":
			AddItem (str, "0.1", "10", "sjs_XY_Distance_Item", PublicMethods.Default_support_xy_distance);
			break;
		case "Add_Z_Distance_Input_Button":
			AddItem (str, "0", "10", "sjs_Z_Distance_Item", PublicMethods.Default_support_z_distance);
			break;
		case "Add_Empty_Speed_Input_Button":
			AddItem (str, "60", "200", "sjs_Empty_Speed_Item", PublicMethods.Default_travel_speed);
			break;
		case "Add_Bottom_Speed_Input_Button":
			AddItem (str, "10", "50", "sjs_Bottom_Speed_Item", PublicMethods.Default_bottom_layer_speed);
			break;
		}
	}

	public void AddItem (string input, string min, string max, string Localname, string Defaultname)
	{
		// Invariant culture makes "0.1" parse the same way on devices whose locale uses a comma as
		// the decimal separator.
		float value = float.Parse (input, CultureInfo.InvariantCulture);
		if (float.Parse (min, CultureInfo.InvariantCulture) > value || value > float.Parse (max, CultureInfo.InvariantCulture)) {
			return;
		}

		string saved = PlayerPrefs.GetString (Localname);
		// An empty saved string falls back to the default list, so the first addition builds on
		// the defaults. For example, a default of "0.1|0.2" plus "0.15" stores "0.1|0.2|0.15".
		string list = saved.Equals ("") ? Defaultname : saved;
		string[] items = list.Split ('|');
		for (int i = 0; i < items.Length; i++) {
			// Matching is by exact text, so "0.2" and "0.20" count as different entries even
			// though they parse to the same number.
			if (items [i] == str) {
				InitApp.LogReTipLabel = Localization.Get ("This_value_already");
				AndroidBack.nextScene (InitApp.static_GameOb [1]);
				return;
			}
		}
		PlayerPrefs.SetString (Localname, list + "|" + str);
		AndroidBack.BackScene ();
	}

}
