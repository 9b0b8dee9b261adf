/*
 * Starts a restore of one setting or all of them. The clicked button's name selects values for
 * InitApp.Reduc_str and InitApp.Reduc_switch, and then GO[0] is opened through
 * AndroidBack.nextScene. ReductionParameters later reads Reduc_switch to decide what to restore.
 */
using UnityEngine;

public class ReductionGOTO : MonoBehaviour {
    public GameObject[] GO;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {

        // Both InitApp values are set before nextScene, so they are in place when the opened
        // panel's button is clicked.
        switch (this.name)
        {
            // all restores every setting at once. Each of the other switch values names a single
            // key of PublicMethods.Default_Basi_Dic.
            case "Rection_AllParam_Button": InitApp.Reduc_str = "Restore_setting"; InitApp.Reduc_switch = "all"; AndroidBack.nextScene(GO[0]); break;
            case "Rection_EachThick_Button": InitApp.Reduc_str = "Restore_layer_thickness"; InitApp.Reduc_switch = "layer_height";AndroidBack.nextScene(GO[0]); break;
            case "Rection_FillDensity_Button": InitApp.Reduc_str = "Restore_density"; InitApp.Reduc_switch = "fill_density"; AndroidBack.nextScene(GO[0]); break;
            case "Rection_PrintSpeed_Button": InitApp.Reduc_str = "Restore_printing_speed"; InitApp.Reduc_switch = "print_speed"; AndroidBack.nextScene(GO[0]); break;
            case "Rection_SealingLayer_Button": InitApp.Reduc_str = "Restore_sealing_layers"; InitApp.Reduc_switch = "solid_layer_count"; AndroidBack.nextScene(GO[0]); break;
            case "Rection_WallnNum_Button": InitApp.Reduc_str = "Restore_number_of_wall_shell"; InitApp.Reduc_switch = "wall_count"; AndroidBack.nextScene(GO[0]); break;
            case "Rection_RectionSpeed_Button": InitApp.Reduc_str = "Restore_retraction_speed"; InitApp.Reduc_switch = "retraction_speed"; AndroidBack.nextScene(GO[0]); break;
            case "Rection_RectionDstance_Button": InitApp.Reduc_str = "Restore_retraction_distance"; InitApp.Reduc_switch = "retraction_amount"; AndroidBack.nextScene(GO[0]); break;
            case "Rection_SupportAngle_Button": InitApp.Reduc_str = "Restore_support_angle"; InitApp.Reduc_switch = "support_angle"; AndroidBack.nextScene(GO[0]); break;
            // suppor_surface must keep this exact spelling, because it has to equal both the case
            // label in ReductionParameters and the dictionary key restored there.
            case "Rection_BearLayer_Button": InitApp.Reduc_str = "Restore_support_surface_layers"; InitApp.Reduc_switch = "suppor_surface"; AndroidBack.nextScene(GO[0]); break;
            case "Rection_FillNum_Button": InitApp.Reduc_str = "Restore_amount_of_padding"; InitApp.Reduc_switch = "support_fill_rate"; AndroidBack.nextScene(GO[0]); break;
            case "Rection_XYDistance_Button": InitApp.Reduc_str = "Restore_XY_distance"; InitApp.Reduc_switch = "support_xy_distance"; AndroidBack.nextScene(GO[0]); break;
            case "Rection_ZDistance_Button": InitApp.Reduc_str = "Restore_Z_distance"; InitApp.Reduc_switch = "support_z_distance"; AndroidBack.nextScene(GO[0]); break;
            case "Rection_EmptySpeed_Button": InitApp.Reduc_str = "Restore_Idling_speed"; InitApp.Reduc_switch = "travel_speed"; AndroidBack.nextScene(GO[0]); break;
            case "Rection_UnderlySpeed_Button": InitApp.Reduc_str = "Restore_the_bottom_speed"; InitApp.Reduc_switch = "bottom_layer_speed"; AndroidBack.nextScene(GO[0]); break;
            // Any other button name changes nothing and opens no panel.
            default:
                break;
        }
    }
}
