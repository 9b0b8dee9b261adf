/*
 * Fills a settings picker with one selectable row per option value whenever a settings panel is
 * enabled, and clears it again when the panel is disabled. OnEnable identifies the panel by its
 * GameObject name. It takes that panel's option list from PlayerPrefs or, if that is empty, from
 * the matching PublicMethods default. It passes the list to GetSelectItem along with a parameter
 * key and a toggle id from 12 to 27. GetSelectItem creates the rows under GO[0] through the gp
 * component, marks the one equal to the current value in PublicMethods.Default_Basi_Dic, and sizes
 * GO[1] and the scroll view on GO[2].
 */
using UnityEngine;
[System.Serializable]
public class GetSelectedData : MonoBehaviour {
	 
	public GameObject[] GO;	public GameObject pref;
	public void Start () {
	}
	
	public void Update () {
	}
	
	public void OnEnable()
{
		// A name that matches none of the branches adds no rows; the branches differ only in their
		// PlayerPrefs key, default list, parameter key and toggle id.
		if(name=="sjs_EachLayer_Panel")
		{
			// An empty stored string, which PlayerPrefs.GetString also returns for a missing key,
			// falls back to the default option list.
			if(PlayerPrefs.GetString("sjs_EachLayer_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_layer_height,"layer_height",12);//layer_height，12
			else GetSelectItem(PlayerPrefs.GetString("sjs_EachLayer_Item"),"layer_height",12);
		}else if(name=="sjs_PackingDensity_Panel")
		{
			if(PlayerPrefs.GetString("sjs_PackingDensity_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_fill_density,"fill_density",13);//fill_density，13
			else GetSelectItem(PlayerPrefs.GetString("sjs_PackingDensity_Item"),"fill_density",13);
		}else if(name=="sjs_PrintSpeed_Panel")
		{
			if(PlayerPrefs.GetString("sjs_PrintSpeed_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_print_speed,"print_speed",14);//print_speed,14
			else GetSelectItem(PlayerPrefs.GetString("sjs_PrintSpeed_Item"),"print_speed",14);
		}else if(name=="sjs_SupportType_Panel")
		{
			if(PlayerPrefs.GetString("sjs_SupportType_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_support,"support",15);//support,15
			else GetSelectItem(PlayerPrefs.GetString("sjs_SupportType_Item"),"support",15);
			
			
				// Besides the rows, the support panel shows GO[3] unless InitApp.sethid is 1.
				if(InitApp.sethid== 1)
			NGUITools.SetActiveSelf(GO[3],false);//第一次设置，提示按墙锁定隐藏;
			else NGUITools.SetActiveSelf(GO[3],true);
			
		}else if(name=="sjs_BasePlate_Panel")
		{
			if(PlayerPrefs.GetString("sjs_BasePlate_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_platform_adhesion,"platform_adhesion",16);//platform_adhesion,16
			else GetSelectItem(PlayerPrefs.GetString("sjs_BasePlate_Item"),"platform_adhesion",16);
		}else if(name=="sjs_Seal_Layer_Panel")
		{
			if(PlayerPrefs.GetString("sjs_Seal_Layer_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_solid_layer_count,"solid_layer_count",17);//solid_layer_count,17
			else GetSelectItem(PlayerPrefs.GetString("sjs_Seal_Layer_Item"),"solid_layer_count",17);
		}else if(name=="sjs_Ektexine_Panel")
		{
			if(PlayerPrefs.GetString("sjs_Ektexine_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_wall_count,"wall_count",18);//wall_count,18
			else GetSelectItem(PlayerPrefs.GetString("sjs_Ektexine_Item"),"wall_count",18);
		}else if(name=="sjs_Pumpback_Speed_Panel")
		{
			if(PlayerPrefs.GetString("sjs_Pumpback_Speed_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_retraction_speed,"retraction_speed",19);//retraction_speed,19
			else GetSelectItem(PlayerPrefs.GetString("sjs_Pumpback_Speed_Item"),"retraction_speed",19);
		}else if(name=="sjs_Pumpback_Distance_Panel")
		{
			if(PlayerPrefs.GetString("sjs_Pumpback_Distance_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_retraction_amount,"retraction_amount",20);//retraction_amount,20
			else GetSelectItem(PlayerPrefs.GetString("sjs_Pumpback_Distance_Item"),"retraction_amount",20);
		}else if(name=="sjs_Angle_Panel")
		{
			if(PlayerPrefs.GetString("sjs_Angle_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_support_angle,"support_angle",21);//support_angle,21
			else GetSelectItem(PlayerPrefs.GetString("sjs_Angle_Item"),"support_angle",21);
		}else if(name=="sjs_Face_Panel")
		{
			if(PlayerPrefs.GetString("sjs_Face_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_suppor_surface,"suppor_surface",22);//suppor_surface,22
			else GetSelectItem(PlayerPrefs.GetString("sjs_Face_Item"),"suppor_surface",22);
		}else if(name=="sjs_Fill_Panel")
		{
			if(PlayerPrefs.GetString("sjs_Fill_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_support_fill_rate,"support_fill_rate",23);//support_fill_rate,23
			else GetSelectItem(PlayerPrefs.GetString("sjs_Fill_Item"),"support_fill_rate",23);
		}else if(name=="sjs_XY_Distance_Panel")
		{
			if(PlayerPrefs.GetString("sjs_XY_Distance_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_support_xy_distance,"support_xy_distance",24);//support_xy_distance,24
			else GetSelectItem(PlayerPrefs.GetString("sjs_XY_Distance_Item"),"support_xy_distance",24);
		}else if(name=="sjs_Z_Distance_Panel")
		{
			if(PlayerPrefs.GetString("sjs_Z_Distance_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_support_z_distance,"support_z_distance",25);//support_z_distance,25
			else GetSelectItem(PlayerPrefs.GetString("sjs_Z_Distance_Item"),"support_z_distance",25);
		}else if(name=="sjs_Empty_Speed_Panel")
		{
			if(PlayerPrefs.GetString("sjs_Empty_Speed_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_travel_speed,"travel_speed",26);//travel_speed,26
			else GetSelectItem(PlayerPrefs.GetString("sjs_Empty_Speed_Item"),"travel_speed",26);
		}else if(name=="sjs_Bottom_Speed_Panel")
		{
			if(PlayerPrefs.GetString("sjs_Bottom_Speed_Item").Equals(string.Empty))
			GetSelectItem(PublicMethods.Default_bottom_layer_speed,"bottom_layer_speed",27);//bottom_layer_speed,27
			else GetSelectItem(PlayerPrefs.GetString("sjs_Bottom_Speed_Item"),"bottom_layer_speed",27);
		}
	}
	
	/// <summary>
	/// Inside this method the name parameter hides the component's own name, so comparisons and row
	/// names use the parameter key, not the panel name.
	/// </summary>
	public void GetSelectItem	(string Def,string name,int toogle_id)
	{
		
	// Splitting on '|' gives one option per piece, so a|b|c yields three rows; an empty Def still
	// yields one empty row.
	string [] array=Def.Split("|"[0]);
		int kk=array.Length;
		for(int i=0;i<kk;i++)
		{
		GameObject GOB=NGUITools.AddChild(GO[0],pref);

			// A row is flagged as selected only when it equals the current stored value for this
			// key; if none matches, no row is marked.
			if(array[i].Equals(PublicMethods.Default_Basi_Dic[name]))
			{ //当前选中项
			((gp)GOB.GetComponent(typeof(gp))).SetSelectData(array[i],toogle_id,true,name);
				
			}else {
			((gp)GOB.GetComponent(typeof(gp))).SetSelectData(array[i],toogle_id,false,name);
			}
			GOB.name =name; 
		}

			// Seven or more options fill the view, so GO[1] is pinned at -162 and scrolling is
			// enabled.
			if(kk>=7){//如果参数大于6条以上，那么滚动页面

				GO[1].transform.localPosition=new Vector3(GO[1].transform.localPosition.x, -162f,GO[1].transform.localPosition.z);

					((UIScrollView)GO[2].GetComponent(typeof(UIScrollView))).enabled=true;
			}
			else
			{
			// GO[1] moves down 90 per option: 3 options give -(100+270+118)+638 = 150, and 6
			// options give -120.
			float locat=-1*(100+kk*90+118)+638;
			GO[1].transform.localPosition=new Vector3(GO[1].transform.localPosition.x, locat,GO[1].transform.localPosition.z);
					((UIScrollView)GO[2].GetComponent(typeof(UIScrollView))).enabled=false;
			}
			((UIGrid)GO[0].GetComponent(typeof(UIGrid))).repositionNow = true;
	
		 
	}
	
	public void OnDisable()
{
			// Rows are removed on disable so the next OnEnable builds a fresh list instead of
			// appending to the old one. The panel at GO[2] goes back to y 40 with a zero vertical
			// clip offset, undoing any scroll.
			for(int childC=0;childC<GO[0].transform.childCount;childC++)Destroy(GO[0].transform.GetChild(childC).gameObject);
			GO[2].transform.localPosition=new Vector3(GO[2].transform.localPosition.x,40f,GO[2].transform.localPosition.z);//恢复原
			((UIPanel)GO[2].GetComponent(typeof(UIPanel))).clipOffset=new Vector2(((UIPanel)GO[2].GetComponent(typeof(UIPanel))).clipOffset.x,0);
}
}
