/*
 * Saves the current settings from PublicMethods.Default_Basi_Dic to PlayerPrefs each time this
 * object is disabled, as one JSON-style string under Default_Basi.
 */
using UnityEngine;

public class SaveData : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDisable()
    {
		string t0ss = string.Empty;
		// Builds the text by hand from the same 17 keys that the restore-all path in
		// ReductionParameters copies. Each value is quoted as a string, so a layer_height of 0.2
		// is written as "layer_height":"0.2".
		t0ss = "{\"layer_height\":\"" + PublicMethods.Default_Basi_Dic["layer_height"] + "\"," +
                "\"fill_density\":\"" + PublicMethods.Default_Basi_Dic["fill_density"] + "\"," +
                "\"travel_speed\":\"" + PublicMethods.Default_Basi_Dic["travel_speed"] + "\","+
                "\"bottom_layer_speed\":\"" + PublicMethods.Default_Basi_Dic["bottom_layer_speed"] + "\"," +
                "\"support_angle\":\"" + PublicMethods.Default_Basi_Dic["support_angle"] + "\"," +
                "\"suppor_surface\":\"" + PublicMethods.Default_Basi_Dic["suppor_surface"] + "\"," +
                "\"support_fill_rate\":\"" + PublicMethods.Default_Basi_Dic["support_fill_rate"] + "\"," +
                "\"support_xy_distance\":\"" + PublicMethods.Default_Basi_Dic["support_xy_distance"] + "\"," +
                "\"support_z_distance\":\"" + PublicMethods.Default_Basi_Dic["support_z_distance"] + "\"," +
                "\"solid_layer_count\":\"" + PublicMethods.Default_Basi_Dic["solid_layer_count"] + "\"," +
                "\"wall_count\":\"" + PublicMethods.Default_Basi_Dic["wall_count"] + "\"," +
                "\"retraction_enable\":\"" + PublicMethods.Default_Basi_Dic["retraction_enable"] + "\"," +
                "\"retraction_speed\":\"" + PublicMethods.Default_Basi_Dic["retraction_speed"] + "\"," +
                "\"retraction_amount\":\"" + PublicMethods.Default_Basi_Dic["retraction_amount"] + "\"," +
                "\"print_speed\":\"" + PublicMethods.Default_Basi_Dic["print_speed"] + "\"," +
                "\"support\":\"" + PublicMethods.Default_Basi_Dic["support"] + "\"," +
                "\"platform_adhesion\":\"" + PublicMethods.Default_Basi_Dic["platform_adhesion"] + "\"}";
        // Overwrites any earlier value, including the empty one left by a restore-all in
        // ReductionParameters.
        PlayerPrefs.SetString("Default_Basi", t0ss);
    }
}
