/*
 * Sizes a panel to the space below GO, fills this label with localized help text chosen by its own
 * name, and places GOb[1] under the label. The clip height, the panel position and the label
 * position all come from one value: GO's local y plus 458, minus 30. Scrolling on GOb[0] is turned
 * on only when the label is too tall for the panel.
 */
using System;
using UnityEngine;
[Serializable]
public class LabelphontLoaction : MonoBehaviour
{
	public GameObject GO;
	public GameObject[] GOb;
	public virtual void  Start (){}
	public virtual void  Update (){}
	public virtual void  OnEnable (){
		// For example, GO at y = -200 gives Ym = 258, a clip height of 228, a panel y of -224 and
		// a label y of 114.
		Int32 Ym= (int)(GO.transform.localPosition.y - 90 - 20 + 568);
		print("GO.transform.localPosition.y----------->"+Ym);
		int Hh = Ym - 30;
		var clip = GOb [0].GetComponent<UIPanel> ().baseClipRegion;
		// The w component of baseClipRegion is the clip height, while x and y keep the clip's
		// centre.
		clip.w = Hh;
		GOb [0].GetComponent<UIPanel> ().baseClipRegion = clip;
		var panelPos = GOb [0].transform.localPosition;
		// This is integer division, so an odd Hh such as 229 halves to 114.
		panelPos.y = -110 -((Ym - 30) / 2);
		GOb [0].transform.localPosition = panelPos;
		var name = this.name;
		switch (name) {
		case "Seal_Layer_instructions_Label":
			((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = Localization.Get("Bottom_and_top_count_layer");
			break;
		case "Ektexine_ainstructions_Label":
			((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = Localization.Get("proper_wall_thickness_could_be2");
			break;
		case "Angle_instructions_Label":
			((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = Localization.Get("Begin_to_generate_support_model");
			break;
		case "Face_instructions_Label":
			((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = Localization.Get("The_printer_binding_other_support");
			break;
		case "XY_Distance_instructions_Label":
			((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = Localization.Get("The_recommended_number_horizontal");
			break;
		case "Z_Distance_instructions_Label":
			((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text = Localization.Get("The_recommended_number_vertical");
			break;

		}
		print("text===="+((UILabel)this.gameObject.GetComponent(typeof(UILabel))).text);

	

		var selfPos = this.gameObject.transform.localPosition;
		selfPos.y = (Ym - 30) / 2;
		this.gameObject.transform.localPosition = selfPos;

		var height = ((UILabel)this.gameObject.GetComponent(typeof(UILabel))).height;
		var nextPos = GOb [1].transform.localPosition;
		// GOb[1] is placed 15 units below the label's bottom edge, using the height read just
		// above.
		nextPos.y = this.gameObject.transform.localPosition.y - height - 15;
		GOb [1].transform.localPosition = nextPos;
		print ("height===="+height);
		var celheight = (int)((UIPanel)this.GOb [0].GetComponent (typeof(UIPanel))).height;
		print ("celheight===="+celheight);
		// Scrolling turns on when the label height exceeds the panel height minus 200; with a
		// 228-high panel, a label 29 units tall is enough.
		if (height + 210 > celheight + 10) {
			GOb [0].GetComponent<UIScrollView> ().enabled = true;
		} else {
			GOb [0].GetComponent<UIScrollView> ().enabled = false;
		}
	}
}
