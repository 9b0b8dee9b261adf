/*
 * Keeps the NGUI widgets of several printing panels in step with shared static dictionaries and
 * flags, and picks its behaviour by the name of the GameObject it sits on. OnEnable fills the
 * panel's labels, scrollbars and toggles each time the panel is shown. The panel data comes from
 * PublicMethods.Default_Basi_Dic, PublicMethods.WebPrintDataAndBasi or InitApp.Slice_Dic. Update
 * polls live printer values and print-state flags every frame. It clears each flag once handled
 * and navigates through AndroidBack. The retraction switch, SetZhiCheng, zhuanjia and xinshou
 * write values back to the shared dictionaries or redraw the panel from WebPrintDataAndBasi.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections.Generic; //字典，修改键值STL

[System.Serializable]
public class DataSynchronization : MonoBehaviour
{
	//切片
	public GameObject []GO; //公用
	Color _color1 = new Color32 (0x00, 0x00, 0x00, 0x00);
	/// <summary>
	/// Filled only by xinshou. Each holds the UILabel components found under one of the support
	/// toggles GO[19], GO[20] and GO[21], and only the first element is used.
	/// </summary>
	Component[] L19;
	Component[] L20;
	Component[] L21;
	
	public	void Start()
	{

		// The cases match the exact object name, so renaming a panel in the scene or prefab
		// silently drops it from every switch in this class.
		switch(this.name){
		
			// The "(Clone)" suffix is what Unity appends to instantiated prefabs, so this case
			// only fires for the spawned copy. Only this panel subscribes to its scrollbar's
			// change event.
			case "zaldevel_Print_Param_Prefabs_Panel(Clone)":
				// OnCheckStatusChange is registered on GO[7]'s onChange list, so the retraction
				// buttons follow the scrollbar as the user drags it.
				EventDelegate.Add(GO[7].GetComponent<UIScrollBar>().onChange, OnCheckStatusChange);
			break;
		}
		
	}

	
	public	void OnCheckStatusChange(){  //自定义委托方法
		// NGUI sets UIProgressBar.current to the widget that raised onChange, and a UIScrollBar is
		// a UIProgressBar, so this reads GO[7]'s value during the callback.
		float val = UIProgressBar.current.value;
		
		// Only a value of exactly 1 counts as enabled. Mid-drag values such as 0.5, or 0, disable
		// GO[17] and GO[18] and store "0". The flag is written to Default_Basi_Dic as a string,
		// not to WebPrintDataAndBasi.
		if(val == 1){
				GO[17].GetComponent<UIButton>().isEnabled = true;
				GO[18].GetComponent<UIButton>().isEnabled = true;
				PublicMethods.Default_Basi_Dic["retraction_enable"] = "1";
		}else{
				GO[17].GetComponent<UIButton>().isEnabled = false;
				GO[18].GetComponent<UIButton>().isEnabled = false;
				PublicMethods.Default_Basi_Dic["retraction_enable"] = "0";
		}
		
	}  
	
	/// <summary>
	/// Runs every time the panel becomes active, so its fields are re-read from the dictionaries on
	/// each showing rather than once.
	/// </summary>
	public virtual void OnEnable(){
		Debug.Log("DataSynchronization:::"+this.name);
		switch(this.name){
		
			case "sjs_PrintParam_Panel":
			
				GO[0].GetComponent<UILabel>().text = PublicMethods.Default_Basi_Dic["layer_height"].ToString();
				GO[1].GetComponent<UILabel>().text = PublicMethods.Default_Basi_Dic["fill_density"].ToString();
				
				GO[2].GetComponent<UILabel>().text = PublicMethods.Default_Basi_Dic["print_speed"].ToString();
				
				// Support and adhesion are stored as localization keys and shown translated. For
				// example, the stored "None" is passed to Localization.Get.
				GO[3].GetComponent<UILabel>().text = Localization.Get( PublicMethods.Default_Basi_Dic["support"].ToString());
				GO[4].GetComponent<UILabel>().text = Localization.Get( PublicMethods.Default_Basi_Dic["platform_adhesion"].ToString());

			break;
			
			case "sjs_AdvancedSettings_Panel":
			
				//切片初始化
				GO[0].GetComponent<UILabel>().text = PublicMethods.Default_Basi_Dic["solid_layer_count"].ToString();
				GO[1].GetComponent<UILabel>().text = PublicMethods.Default_Basi_Dic["wall_count"].ToString();
				string _retraction_enabl = PublicMethods.Default_Basi_Dic["retraction_enable"].ToString();
				// The stored "1"/"0" string is parsed into the scrollbar position. "1" gives 1
				// (fully on) and "0" gives 0, which Update then reads back to drive the retraction
				// buttons.
				GO[2].GetComponent<UIScrollBar>().value = UnityBuiltins.parseInt(_retraction_enabl);
				GO[3].GetComponent<UILabel>().text = PublicMethods.Default_Basi_Dic["retraction_speed"].ToString();
				GO[4].GetComponent<UILabel>().text = PublicMethods.Default_Basi_Dic["retraction_amount"].ToString();
				GO[5].GetComponent<UILabel>().text = PublicMethods.Default_Basi_Dic["support_angle"].ToString();
				GO[6].GetComponent<UILabel>().text = PublicMethods.Default_Basi_Dic["suppor_surface"].ToString();
				GO[7].GetComponent<UILabel>().text = PublicMethods.Default_Basi_Dic["support_fill_rate"].ToString();
				GO[8].GetComponent<UILabel>().text = PublicMethods.Default_Basi_Dic["support_xy_distance"].ToString();
				GO[9].GetComponent<UILabel>().text = PublicMethods.Default_Basi_Dic["support_z_distance"].ToString();
				GO[10].GetComponent<UILabel>().text = PublicMethods.Default_Basi_Dic["travel_speed"].ToString();
				GO[11].GetComponent<UILabel>().text = PublicMethods.Default_Basi_Dic["bottom_layer_speed"].ToString();
			
				break;
				
				case "cjh_PrintConfirm_Panel":
				// Both panels share one body. They differ only in whether GO[7] is a text label or
				// a scrollbar, checked by name below.
				case "zaldevel_Print_Param_Prefabs_Panel(Clone)":
					print(this.name);
					// The upload coroutine is only started here. The field filling below goes
					// ahead in the same frame without waiting for it.
					uploadModelData (); //上传模型
				
					GO[0].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["layer_height"].ToString();
					GO[1].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["fill_density"].ToString();
				
					GO[2].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["print_speed"].ToString();
				
				
					GO[3].GetComponent<UILabel>().text = Localization.Get( PublicMethods.WebPrintDataAndBasi["support"].ToString());
					GO[4].GetComponent<UILabel>().text = Localization.Get( PublicMethods.WebPrintDataAndBasi["platform_adhesion"].ToString());
				
					GO[5].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["solid_layer_count"].ToString();
					GO[6].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["wall_count"].ToString();
					
					string web_retraction_enable = PublicMethods.WebPrintDataAndBasi["retraction_enable"].ToString();
					// A value other than "1" or "0" leaves GO[7], GO[17] and GO[18] untouched,
					// keeping whatever state they last had.
					if(web_retraction_enable.Equals("1")){
							if(this.name.Equals("cjh_PrintConfirm_Panel")){
								GO[7].GetComponent<UILabel>().text = Localization.Get("To_enable");
							}else{
								GO[7].GetComponent<UIScrollBar>().value = 1;
							}
							GO[17].GetComponent<UIButton>().isEnabled = true;
							GO[18].GetComponent<UIButton>().isEnabled = true;
					}else if(web_retraction_enable.Equals("0")){
							if(this.name.Equals("cjh_PrintConfirm_Panel")){
								GO[7].GetComponent<UILabel>().text = Localization.Get("Is_not_enabled");
							}else{
								GO[7].GetComponent<UIScrollBar>().value = 0;
							}
							GO[17].GetComponent<UIButton>().isEnabled = false;
							GO[18].GetComponent<UIButton>().isEnabled = false;
					}
				
					//支撑toggle
					if(PublicMethods.WebPrintDataAndBasi["support"].Equals("Everywhere")){
						GO[19].GetComponent<UIToggle>().startsActive = true;
						GO[20].GetComponent<UIToggle>().startsActive = false;
						GO[21].GetComponent<UIToggle>().startsActive = false;
					} else if(PublicMethods.WebPrintDataAndBasi["support"].Equals("Touching Buildplate")){
						GO[20].GetComponent<UIToggle>().startsActive = true;
						GO[19].GetComponent<UIToggle>().startsActive = false;
						GO[21].GetComponent<UIToggle>().startsActive = false;
					}else if(PublicMethods.WebPrintDataAndBasi["support"].Equals("None")){
						GO[21].GetComponent<UIToggle>().startsActive = true;
						GO[19].GetComponent<UIToggle>().startsActive = false;
						GO[20].GetComponent<UIToggle>().startsActive = false;
					}
				
					GO[8].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["retraction_speed"].ToString();
					GO[9].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["retraction_amount"].ToString();
					GO[10].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["support_angle"].ToString();
					GO[11].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["suppor_surface"].ToString();
					GO[12].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["support_fill_rate"].ToString();
					GO[13].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["support_xy_distance"].ToString();
					GO[14].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["support_z_distance"].ToString();
					GO[15].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["travel_speed"].ToString();
					GO[16].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["bottom_layer_speed"].ToString();
			
			break;
				//切片
			case "sjs_Printing_Panel":
				
					// Slice_Dic uses camelCase keys ("layerHeight"), unlike the underscore keys of
					// the other two dictionaries. A new field needs the matching key style.
					GO[0].GetComponent<UILabel>().text = InitApp.Slice_Dic["layerHeight"].ToString();
					GO[1].GetComponent<UILabel>().text = InitApp.Slice_Dic["fillDensity"].ToString();
				
					GO[2].GetComponent<UILabel>().text = InitApp.Slice_Dic["printSpeed"].ToString();
				
					GO[3].GetComponent<UILabel>().text = Localization.Get( InitApp.Slice_Dic["support"].ToString());
					GO[4].GetComponent<UILabel>().text = Localization.Get( InitApp.Slice_Dic["platformAdhesion"].ToString());
				
					GO[5].GetComponent<UILabel>().text = InitApp.Slice_Dic["solidLayerCount"].ToString();
					GO[6].GetComponent<UILabel>().text = InitApp.Slice_Dic["wallCount"].ToString();
				
					string retraction_enable = InitApp.Slice_Dic["retractionEnable"].ToString();
					// This panel always shows retraction as a localized label, never as a
					// scrollbar.
					if( retraction_enable.Equals("1")){
							   GO[7].GetComponent<UILabel>().text = Localization.Get("To_enable");
							   GO[17].GetComponent<UIButton>().isEnabled = true;
							   GO[18].GetComponent<UIButton>().isEnabled = true;
					}else if( retraction_enable.Equals("0")){
							   GO[7].GetComponent<UILabel>().text = Localization.Get("Is_not_enabled");
							   GO[17].GetComponent<UIButton>().isEnabled = false;
							   GO[18].GetComponent<UIButton>().isEnabled = false;
					}
				
					GO[8].GetComponent<UILabel>().text = InitApp.Slice_Dic["retractionSpeed"].ToString();
					GO[9].GetComponent<UILabel>().text = InitApp.Slice_Dic["retractionAmount"].ToString();
					GO[10].GetComponent<UILabel>().text = InitApp.Slice_Dic["supportAngle"].ToString();
					GO[11].GetComponent<UILabel>().text = InitApp.Slice_Dic["supporSurface"].ToString();
					GO[12].GetComponent<UILabel>().text = InitApp.Slice_Dic["supportFillRate"].ToString();
					GO[13].GetComponent<UILabel>().text = InitApp.Slice_Dic["supportXyDistance"].ToString();
					GO[14].GetComponent<UILabel>().text = InitApp.Slice_Dic["supportZDistance"].ToString();
					GO[15].GetComponent<UILabel>().text = InitApp.Slice_Dic["travelSpeed"].ToString();
					GO[16].GetComponent<UILabel>().text = InitApp.Slice_Dic["bottomLayerSpeed"].ToString();
				
				break;
			}
	
	}



	
	/// <summary>
	/// Called every frame, so each branch here is polling. Any work in it repeats until a flag or
	/// widget state changes.
	/// </summary>
	public virtual void Update(){
		
		switch(this.name){
		 
		
		case "sjs_MacSet_Panel": //机器设置打印界面
	
				// The readout is built as current and target temperature. For example, Current_Tem
				// 200 and Target_Tem 210 give "200℃ / 210℃".
				GO[0].GetComponent<UILabel>().text = InitApp.Current_Tem + "℃ / "+InitApp.Target_Tem + "℃";
				GO[1].GetComponent<UILabel>().text = InitApp.Speed_pro;
				GO[2].GetComponent<UILabel>().text = InitApp.Supp_flow;
				GO[3].GetComponent<UILabel>().text = InitApp.Offset+"";
				GO[4].GetComponent<UILabel>().text = InitApp.Fan_floor_speed;
				GO[5].GetComponent<UILabel>().text = InitApp.Fan_print_speed;
				
				break;
		case "sjs_Extrusion_debug_Panel": //调平界面
				// Each label is only written while its object is active in the hierarchy, so
				// either label can be hidden without this code touching it.
				if(GO[0].activeInHierarchy)
				GO[0].GetComponent<UILabel>().text = InitApp.Current_Tem+"℃";
				
				if(GO[1].activeInHierarchy)
				GO[1].GetComponent<UILabel>().text = InitApp.Current_Tem+ "/"+InitApp.Target_Tem+"℃";

				break;
		case "sjs_AdvancedSettings_Panel": //切片高级页面

				// This path polls GO[2] each frame instead of subscribing, and drives
				// GO[12]/GO[13] rather than GO[17]/GO[18]. It still writes the same "1"/"0" key
				// that OnEnable parses back into the scrollbar.
				if( GO[2].GetComponent<UIScrollBar>().value ==1){
						GO[12].GetComponent<UIButton>().isEnabled = true;
						GO[13].GetComponent<UIButton>().isEnabled = true;     
						PublicMethods.Default_Basi_Dic["retraction_enable"] = "1";
				}else{
						GO[12].GetComponent<UIButton>().isEnabled = false;
						GO[13].GetComponent<UIButton>().isEnabled = false;
						PublicMethods.Default_Basi_Dic["retraction_enable"] = "0";
				}
	
				break;
				
		case "sjs_Printing_Panel": //正在切片页面
				// The flags are checked in priority order: stop, pause, resume, heating, then
				// wait. Only the first set one is handled in a frame. Each handled flag is
				// cleared, so its tip text and navigation happen once.
				if(InitApp.StopPrint){ 
						//取消打印
						InitApp.Printing = false; //设置为默认
						InitApp.LogReTipLabel = Localization.Get("Cancel_printing"); //屏幕提示
						InitApp.StopPrint = false;
						// Stopping resets Printing and raises cel_print. The return target depends
						// on DirectJoin, which is cleared only on the direct path.
						InitApp.cel_print = true;
						//返回
						if(InitApp.DirectJoin){
							AndroidBack.BackScene(); 
							InitApp.DirectJoin = false;
						}else{
							AndroidBack.BackSceneTo("cjh_PrintConfirm_Panel");
						}
						// Every handled branch ends with this same call on
						// InitApp.static_GameOb[1].
						AndroidBack.nextScene(InitApp.static_GameOb[1]);
				
				}else if(InitApp.PausePrint){
						
						InitApp.LogReTipLabel =  Localization.Get("Pause_printing");
						// PausePrintOrResumePrint is set true on pause and false on resume, so it
						// records which of the two last happened.
						InitApp.PausePrintOrResumePrint = true;
						InitApp.PausePrint = false;
						AndroidBack.nextScene(InitApp.static_GameOb[1]); //存储到最底层		
				
				}else if(InitApp.ResumePrint){
						InitApp.LogReTipLabel = Localization.Get("To_continue_printing");
						InitApp.ResumePrint = false;
						InitApp.PausePrintOrResumePrint = false;
						AndroidBack.nextScene(InitApp.static_GameOb[1]); //存储到最底层		
				
				}else if(InitApp.IsHeating){
					//加热中
					InitApp.LogReTipLabel = Localization.Get("Is_the_heating");
					InitApp.IsHeating = false;
					AndroidBack.nextScene(InitApp.static_GameOb[1]);
				}else if(InitApp.Wait){
					InitApp.LogReTipLabel = Localization.Get("please_Wait");
					InitApp.Wait = false;
					AndroidBack.nextScene(InitApp.static_GameOb[1]);
				}
				
				break;
		}
		
	}	


	//打印模型服务器备份
	public virtual void uploadModelData(){
		// printFlag values 1 to 5 each start one upload with a fixed number, display name, .png
		// and .stl file name. Any other value starts nothing.
		if(LanralorPublic.printFlag == 1){
				StartCoroutine(LanralorPublic.uploadModelData("2","淘淘乐","TaoTaoLe.png","TaoTaoLe.stl"));
		}else if(LanralorPublic.printFlag == 2){
			    StartCoroutine(LanralorPublic.uploadModelData("4","简单物体","Simple.png","Simple.stl"));
		}else if(LanralorPublic.printFlag == 3){
			    StartCoroutine(LanralorPublic.uploadModelData("5","立体文字","StereoText.png","StereoText.stl"));
		}else if(LanralorPublic.printFlag == 4){
			    StartCoroutine(LanralorPublic.uploadModelData("6","图章","huatu.png","Draw_stl.stl"));
		}else if(LanralorPublic.printFlag == 5){
			    StartCoroutine(LanralorPublic.uploadModelData("7","印章","Seal.png","Seal.stl"));
		}
	
	}
	
	/// <summary>
	/// Maps a support toggle's object name to the support string stored in WebPrintDataAndBasi. The
	/// same strings are compared in OnEnable and xinshou and used as localization keys. An unknown
	/// name leaves the stored value unchanged, which the second print shows.
	/// </summary>
	public virtual void SetZhiCheng( string name)
	{
		print("-------SetZhiCheng-----------===="+name);
		 switch(name){
	       case "G1_1_Toggle":
	       		PublicMethods.WebPrintDataAndBasi["support"] = "Everywhere";
	       		break;
	       case "G1_2_Toggle":
	       		PublicMethods.WebPrintDataAndBasi["support"] = "Touching Buildplate";
	       		break;
	       case "G1_3_Toggle":
	       		PublicMethods.WebPrintDataAndBasi["support"] = "None";
	       		break;
       	}
       	print("-------PublicMethods.WebPrintDataAndBasi[support]-----------===="+PublicMethods.WebPrintDataAndBasi["support"]);
	
	}
	

	/// <summary>
	/// Repeats the field filling of the shared confirm/prefab case in OnEnable, but without
	/// starting an upload or touching the support toggles. It needs the same GO layout as that
	/// case.
	/// </summary>
	public virtual void zhuanjia()
	{
		//切片
		GO[0].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["layer_height"].ToString();
		GO[1].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["fill_density"].ToString();
				
		GO[2].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["print_speed"].ToString();
				
				
		GO[3].GetComponent<UILabel>().text = Localization.Get( PublicMethods.WebPrintDataAndBasi["support"].ToString());
		GO[4].GetComponent<UILabel>().text = Localization.Get( PublicMethods.WebPrintDataAndBasi["platform_adhesion"].ToString());
				
		GO[5].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["solid_layer_count"].ToString();
		GO[6].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["wall_count"].ToString();
				
		string retraction_enable = PublicMethods.WebPrintDataAndBasi["retraction_enable"].ToString();
		if(retraction_enable.Equals("1")){
			
				// Both outcomes set GO[7] and the two retraction buttons. A value other than "1"
				// or "0" leaves them as they are.
				if(this.name.Equals("cjh_PrintConfirm_Panel")){ //确认打印界面和 参数设置界面 不一样
					GO[7].GetComponent<UILabel>().text = Localization.Get("To_enable");
				}else{
					GO[7].GetComponent<UIScrollBar>().value = 1;
				}
				
				GO[17].GetComponent<UIButton>().isEnabled = true;
				GO[18].GetComponent<UIButton>().isEnabled = true;
		}else if(retraction_enable.Equals("0")){
				
				if(this.name.Equals("cjh_PrintConfirm_Panel")){
					GO[7].GetComponent<UILabel>().text = Localization.Get("Is_not_enabled");
				}else{
					GO[7].GetComponent<UIScrollBar>().value = 0;
				}
				GO[17].GetComponent<UIButton>().isEnabled = false;
				GO[18].GetComponent<UIButton>().isEnabled = false;
		}
				
		GO[8].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["retraction_speed"].ToString();
		GO[9].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["retraction_amount"].ToString();
		GO[10].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["support_angle"].ToString();
		GO[11].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["suppor_surface"].ToString();
		GO[12].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["support_fill_rate"].ToString();
		GO[13].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["support_xy_distance"].ToString();
		GO[14].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["support_z_distance"].ToString();
		GO[15].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["travel_speed"].ToString();
		GO[16].GetComponent<UILabel>().text = PublicMethods.WebPrintDataAndBasi["bottom_layer_speed"].ToString();
		
	}
	
	public virtual void xinshou()
	{
		// Checks the toggle that matches the stored support string and unchecks the other two. It
		// colours the first UILabel under the chosen toggle white and the others black. Each
		// toggle needs at least one UILabel below it, or indexing [0] throws. A support value
		// outside the three strings changes nothing.
		if(PublicMethods.WebPrintDataAndBasi["support"].Equals("Everywhere")){
			
			GO[19].GetComponent<UIToggle>().isChecked = true;
			GO[20].GetComponent<UIToggle>().isChecked = false;
			GO[21].GetComponent<UIToggle>().isChecked = false;
			
			L19 = GO[19].GetComponentsInChildren<UILabel>();
			(L19[0] as UILabel).color = Color.white;
			
			L20 = GO[20].GetComponentsInChildren<UILabel>();
			(L20[0] as UILabel).color = Color.black;
			
			L21 = GO[21].GetComponentsInChildren<UILabel>();
			(L21[0] as UILabel).color = Color.black;

		} else if(PublicMethods.WebPrintDataAndBasi["support"].Equals("Touching Buildplate")){
			
			GO[20].GetComponent<UIToggle>().isChecked = true;
			GO[19].GetComponent<UIToggle>().isChecked = false;
			GO[21].GetComponent<UIToggle>().isChecked = false;
			
			
			L20 = GO[20].GetComponentsInChildren<UILabel>();
	        (L20[0] as UILabel).color = Color.white;
			
			L19 = GO[19].GetComponentsInChildren<UILabel>();
	        (L19[0] as UILabel).color = Color.black;
			
			L21 = GO[21].GetComponentsInChildren<UILabel>();
			(L21[0] as UILabel).color = Color.black;
	
		}else if(PublicMethods.WebPrintDataAndBasi["support"].Equals("None")){
			
			GO[21].GetComponent<UIToggle>().isChecked = true;
			GO[19].GetComponent<UIToggle>().isChecked = false;
			GO[20].GetComponent<UIToggle>().isChecked = false;
			
			L21 = GO[21].GetComponentsInChildren<UILabel>();
			(L21[0] as UILabel).color = Color.white;
			
			L19 = GO[19].GetComponentsInChildren<UILabel>();
			(L19[0] as UILabel).color = Color.black;
			
			L21 = GO[20].GetComponentsInChildren<UILabel>();
			(L21[0] as UILabel).color = Color.black;
			
		}
	}
	
	public virtual void Main(){

	}
	
}
