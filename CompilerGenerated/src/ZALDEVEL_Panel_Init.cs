/*
 * On start, the object named cjh_PrintConfirm_Panel adds an instance of Pref under Panel and links
 * each named button inside it to its target panel. The button at position i in LinkButtons gets
 * paramLinkPanel[i + 1], while paramLinkPanel[0] goes to the print button.
 */
using UnityEngine;

public class ZALDEVEL_Panel_Init : MonoBehaviour
{
	public GameObject Panel; //显示面板
	public GameObject Pref;
	public GameObject[] paramLinkPanel;

	// Buttons whose target panel is paramLinkPanel [index + 1]
	static readonly string[] LinkButtons = {
		"PrintParam_EachLayer_Button",
		"PrintParam_PackingDensity_Button",
		"PrintParam_PrintSpeed_Button",
		"PrintParam_SupportType_Button",
		"PrintParam_BasePlate_Button",
		"Quality_SealingLayer_Button",
		"Quality_WallQuantily_Button",
		"BackRection_RectionSpeed_Button",
		"BackRection_RectionDistance_Button",
		"Support_Angle_Button",
		"Support_LayerNum_Button",
		"Support_FillNum_Button",
		"Support_XYDistance_Button",
		"Support_ZDistance_Button",
		"Speed_EmptySpeed_Button",
		"Speed_Underly_Button"
	};

	void Start ()
	{
		if (name == "cjh_PrintConfirm_Panel") {
			GameObject item = NGUITools.AddChild (Panel, Pref);
			Transform[] children = item.GetComponentsInChildren<Transform> ();
			foreach (Transform child in children) {
				GameObject go = child.gameObject;
				// IndexOf returns -1 for names not in LinkButtons. For example,
				// Support_Angle_Button sits at position 9, so it is linked to paramLinkPanel[10].
				int index = System.Array.IndexOf (LinkButtons, go.name);
				if (index >= 0) {
					go.GetComponent<GoTO> ().GO [0] = paramLinkPanel [index + 1];
				} else if (go.name == "PrintConfirm_Print_New_Button") {
					go.GetComponent<PrintSendData> ().GO [0] = paramLinkPanel [0];
				}
			}
		}
	}

	void Update ()
	{
	}
}
