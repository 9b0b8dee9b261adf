/*
 * Binds printer setting sliders to InitApp values. OnEnable loads each slider from its InitApp
 * string, Update rewrites the labels from the slider every frame, and OnDisable sends the final
 * value, so no command goes out while the slider moves. Progress-bar objects only get a percentage
 * label.
 */
using UnityEngine;

public class ExtTemUp : MonoBehaviour {
	public GameObject[] GO;

	void Start () { }

	void OnEnable () {
		switch(name){
			case "TemSlinder_Slider" :
				// Maps 180–260 ℃ onto 0–1, so a target of "220" gives (220-180)/80 = 0.5;
				// int.Parse throws on a non-integer string. Speed uses 20–200 %, flow 10–200 % and
				// the fans 0–100 %.
				GO[1].GetComponent<UISlider>().value=(int.Parse(InitApp.Target_Tem)-180)/80f;
				print("GO[1].GetComponent(UISlider).value ="+(int.Parse(InitApp.Target_Tem)-180)/80f);
				break;
			case "sjs_SpeedRatio_Panel" :
				GO[1].GetComponent<UISlider>().value=(int.Parse(InitApp.Speed_pro)-20)/180f;
				break;
			case "sjs_MaterialFlow_Panel" :
				GO[1].GetComponent<UISlider>().value=(int.Parse(InitApp.Supp_flow)-10)/190f;
				break;
			case "sjs_FanControls_Panel" :
				GO[1].GetComponent<UISlider>().value=int.Parse(InitApp.Fan_floor_speed)/100f;
				GO[3].GetComponent<UISlider>().value=int.Parse(InitApp.Fan_print_speed)/100f;
				break;
			
		}
	}
	
	void Update () {
		switch(name){
			case "TemSlinder_Slider" :
				GO[0].GetComponent<UILabel>().text=InitApp.Current_Tem+"℃ / "+(int)(GO[1].GetComponent<UISlider>().value*80+180)+"℃";
				break;
			case "sjs_SpeedRatio_Panel" :
				GO[0].GetComponent<UILabel>().text=(int)(GO[1].GetComponent<UISlider>().value*180+20)+"%";
				break;
			case "sjs_MaterialFlow_Panel" :
				GO[0].GetComponent<UILabel>().text=(int)(GO[1].GetComponent<UISlider>().value*190+10)+"%";
				break;
			case "qp_ProgressBar" :
				GO[0].GetComponent<UILabel>().text=(int)(GetComponent<UISlider>().value*100)+"%";
				break;
			case "Loading_ProgressBar" :
				GO[0].GetComponent<UILabel>().text=(int)(GetComponent<UISlider>().value*100)+"%";
				break;
			case "sjs_FanControls_Panel" :
				GO[0].GetComponent<UILabel>().text=(int)(GO[1].GetComponent<UISlider>().value*100)+"%";
				GO[2].GetComponent<UILabel>().text=(int)(GO[3].GetComponent<UISlider>().value*100)+"%";
				break;
		}
	}

	void OnDisable () {
		switch(name){
			case "TemSlinder_Slider" :
				// The cast truncates, so a value of 0.504 gives 0.504*80+180 = 220.32 → 220. M104
				// sets the nozzle target and M105 requests a temperature report.
				string T=(int)(GO[1].GetComponent<UISlider>().value*80+180)+string.Empty;
				ServerConnection.Send("APPTo3D:M104 T0 S" + T);
				ServerConnection.Send("APPTo3D:M105");
				break;
			case "sjs_SpeedRatio_Panel" :
				string P=(int)(GO[1].GetComponent<UISlider>().value*180+20)+string.Empty;
				ServerConnection.Send("APPTo3D:M220 S" + P);
				
				ServerConnection.Send("APPTo3D:M254 T2");
				break;
			case "sjs_MaterialFlow_Panel" :
				string F=(int)(GO[1].GetComponent<UISlider>().value*190+10)+string.Empty;
				ServerConnection.Send("APPTo3D:M221 S" + F);
				
				ServerConnection.Send("APPTo3D:M254 T3");
				break;
			case "sjs_FanControls_Panel" :
				string F1=(int)(GO[1].GetComponent<UISlider>().value*100)+string.Empty;
				string F2=(int)(GO[3].GetComponent<UISlider>().value*100)+string.Empty;
				
				// Both fan percentages go out in one command, with the floor fan first.
				ServerConnection.Send("APPTo3D:M106 " + F1 + " " + F2);
				
				print ("ffff==="+F1+"  "+F2);
				break;
		}
	}
}
