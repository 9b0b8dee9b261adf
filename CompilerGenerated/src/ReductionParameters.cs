/*
 * Restores settings to their reset values when clicked, using the key that ReductionGOTO left in
 * InitApp.Reduc_switch. Each case empties one saved PlayerPrefs item and copies the matching entry
 * from PublicMethods.Reduction_Basi_Dic into Default_Basi_Dic. all does this for every item and
 * also clears the saved Default_Basi string. Afterwards the switch is emptied and the previous
 * scene is shown.
 */
using UnityEngine;

public class ReductionParameters : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        
    }

    void OnClick()
    {
        // A string switch sends a null or unmatched value to default, so only the restore is
        // skipped and the panel still goes back.
        switch (InitApp.Reduc_switch)
        {
            case "all":
                // These sixteen item keys are the same ones that the single cases below clear one
                // at a time.
                PlayerPrefs.SetString("sjs_EachLayer_Item", string.Empty);
                PlayerPrefs.SetString("sjs_PackingDensity_Item", string.Empty);
                PlayerPrefs.SetString("sjs_PrintSpeed_Item", string.Empty);
                PlayerPrefs.SetString("sjs_SupportType_Item", string.Empty);
                PlayerPrefs.SetString("sjs_BasePlate_Item", string.Empty);
                PlayerPrefs.SetString("sjs_Seal_Layer_Item", string.Empty);
                PlayerPrefs.SetString("sjs_Ektexine_Item", string.Empty);
                PlayerPrefs.SetString("sjs_Pumpback_Speed_Item", string.Empty);
                PlayerPrefs.SetString("sjs_Pumpback_Distance_Item", string.Empty);
                PlayerPrefs.SetString("sjs_Angle_Item", string.Empty);
                PlayerPrefs.SetString("sjs_Face_Item", string.Empty);
                PlayerPrefs.SetString("sjs_Fill_Item", string.Empty);
                PlayerPrefs.SetString("sjs_XY_Distance_Item", string.Empty);
                PlayerPrefs.SetString("sjs_Z_Distance_Item", string.Empty);
                PlayerPrefs.SetString("sjs_Empty_Speed_Item", string.Empty);
                PlayerPrefs.SetString("sjs_Bottom_Speed_Item", string.Empty);
                // Default_Basi holds the whole settings string that SaveData builds. It is cleared
                // only on this path, and SaveData writes it again from Default_Basi_Dic the next
                // time its object is disabled.
                PlayerPrefs.SetString("Default_Basi", string.Empty);

                // Default_Basi_Dic holds the in-memory values that SaveData serialises. For
                // example, if Reduction_Basi_Dic holds 0.2 for layer_height, Default_Basi_Dic
                // takes 0.2 whatever was chosen before.
                PublicMethods.Default_Basi_Dic["layer_height"] = PublicMethods.Reduction_Basi_Dic["layer_height"];
                PublicMethods.Default_Basi_Dic["fill_density"] = PublicMethods.Reduction_Basi_Dic["fill_density"];
                PublicMethods.Default_Basi_Dic["print_speed"] = PublicMethods.Reduction_Basi_Dic["print_speed"];
                PublicMethods.Default_Basi_Dic["support"] = PublicMethods.Reduction_Basi_Dic["support"];
                PublicMethods.Default_Basi_Dic["platform_adhesion"] = PublicMethods.Reduction_Basi_Dic["platform_adhesion"];
                PublicMethods.Default_Basi_Dic["solid_layer_count"] = PublicMethods.Reduction_Basi_Dic["solid_layer_count"];
                PublicMethods.Default_Basi_Dic["wall_count"] = PublicMethods.Reduction_Basi_Dic["wall_count"];
                PublicMethods.Default_Basi_Dic["retraction_speed"] = PublicMethods.Reduction_Basi_Dic["retraction_speed"];
                PublicMethods.Default_Basi_Dic["retraction_amount"] = PublicMethods.Reduction_Basi_Dic["retraction_amount"];
                PublicMethods.Default_Basi_Dic["support_angle"] = PublicMethods.Reduction_Basi_Dic["support_angle"];
                PublicMethods.Default_Basi_Dic["suppor_surface"] = PublicMethods.Reduction_Basi_Dic["suppor_surface"];
                PublicMethods.Default_Basi_Dic["support_fill_rate"] = PublicMethods.Reduction_Basi_Dic["support_fill_rate"];
                PublicMethods.Default_Basi_Dic["support_xy_distance"] = PublicMethods.Reduction_Basi_Dic["support_xy_distance"];
                PublicMethods.Default_Basi_Dic["support_z_distance"] = PublicMethods.Reduction_Basi_Dic["support_z_distance"];
                PublicMethods.Default_Basi_Dic["travel_speed"] = PublicMethods.Reduction_Basi_Dic["travel_speed"];
                PublicMethods.Default_Basi_Dic["bottom_layer_speed"] = PublicMethods.Reduction_Basi_Dic["bottom_layer_speed"];
                // retraction_enable is restored only here, because no single-key case below covers
                // it.
                PublicMethods.Default_Basi_Dic["retraction_enable"] = PublicMethods.Reduction_Basi_Dic["retraction_enable"];

                break;
            // Each single case pairs one item key with one dictionary key, for example
            // sjs_Ektexine_Item with wall_count and sjs_Pumpback_Distance_Item with
            // retraction_amount.
            case "layer_height":
                PlayerPrefs.SetString("sjs_EachLayer_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["layer_height"] = PublicMethods.Reduction_Basi_Dic["layer_height"];
                break;
            case "fill_density":
                PlayerPrefs.SetString("sjs_PackingDensity_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["fill_density"] = PublicMethods.Reduction_Basi_Dic["fill_density"];
                break;
            case "print_speed":
                PlayerPrefs.SetString("sjs_PrintSpeed_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["print_speed"] = PublicMethods.Reduction_Basi_Dic["print_speed"];
                break;
            case "support":
                PlayerPrefs.SetString("sjs_SupportType_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["support"] = PublicMethods.Reduction_Basi_Dic["support"];
                break;

            case "platform_adhesion":
                PlayerPrefs.SetString("sjs_BasePlate_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["platform_adhesion"] = PublicMethods.Reduction_Basi_Dic["platform_adhesion"];
                break;
            case "solid_layer_count":
                PlayerPrefs.SetString("sjs_Seal_Layer_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["solid_layer_count"] = PublicMethods.Reduction_Basi_Dic["solid_layer_count"];
                break;
            case "wall_count":
                PlayerPrefs.SetString("sjs_Ektexine_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["wall_count"] = PublicMethods.Reduction_Basi_Dic["wall_count"];
                break;
            case "retraction_speed":
                PlayerPrefs.SetString("sjs_Pumpback_Speed_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["retraction_speed"] = PublicMethods.Reduction_Basi_Dic["retraction_speed"];
                break;
            case "retraction_amount":
                PlayerPrefs.SetString("sjs_Pumpback_Distance_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["retraction_amount"] = PublicMethods.Reduction_Basi_Dic["retraction_amount"];
                break;
            case "support_angle":
                PlayerPrefs.SetString("sjs_Angle_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["support_angle"] = PublicMethods.Reduction_Basi_Dic["support_angle"];
                break;
            case "suppor_surface":
                PlayerPrefs.SetString("sjs_Face_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["suppor_surface"] = PublicMethods.Reduction_Basi_Dic["suppor_surface"];
                break;
            case "support_fill_rate":
                PlayerPrefs.SetString("sjs_Fill_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["support_fill_rate"] = PublicMethods.Reduction_Basi_Dic["support_fill_rate"];
                break;
            case "support_xy_distance":
                PlayerPrefs.SetString("sjs_XY_Distance_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["support_xy_distance"] = PublicMethods.Reduction_Basi_Dic["support_xy_distance"];
                break;
            case "support_z_distance":
                PlayerPrefs.SetString("sjs_Z_Distance_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["support_z_distance"] = PublicMethods.Reduction_Basi_Dic["support_z_distance"];
                break;
            case "travel_speed":
                PlayerPrefs.SetString("sjs_Empty_Speed_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["travel_speed"] = PublicMethods.Reduction_Basi_Dic["travel_speed"];
                break;
            case "bottom_layer_speed":
                PlayerPrefs.SetString("sjs_Bottom_Speed_Item", string.Empty);
                PublicMethods.Default_Basi_Dic["bottom_layer_speed"] = PublicMethods.Reduction_Basi_Dic["bottom_layer_speed"];
                break;


            default:
                break;

        }
        // Clearing the switch makes a repeated click fall to default, so a restore runs at most
        // once per selection.
        InitApp.Reduc_switch = string.Empty;

        // Runs last, after PlayerPrefs and Default_Basi_Dic both hold the restored values.
        AndroidBack.BackScene();
    }
}
