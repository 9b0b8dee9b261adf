/*
 * Sends bind, disconnect and unbind requests for the printer in InitApp.Look_Serial_number and
 * handles the reply later. OnClick builds a request such as "APPConnect3D:<User_ID>|<serial>", and
 * Connect sends it and sets BtnDown. Update polls every frame. Once BtnDown is set and the
 * matching InitApp reply (Con_str, DisCon_str or Unbind_str) is non-empty, it updates the
 * connection state and the scene stack from the status code after the prefix, then clears the flag
 * and the reply.
 */
using UnityEngine;

public class DropOnClick : MonoBehaviour {
	public GameObject[] GO;
	
	bool BtnDown;
	/// <summary>
	/// The serial is captured at click time, so the reply is compared against the printer the
	/// request was sent for even if Look_Serial_number changes meanwhile.
	/// </summary>
	string Unbind_Print_Id;
	
	void Start () {
		
	}
	
	void Update () {
		switch(name){
			case "Print_Connection_Button" :
				if(BtnDown && !InitApp.Con_str.Equals(string.Empty)){
					// Every reply first pops one scene; success code 0 pops another, or with Set_C
					// jumps back to cjh_Main_Panel and opens GO[1] instead.
					AndroidBack.BackScene();
					
					if(InitApp.Con_str.Contains("APPConnect3D:0")){
						InitApp.LogReTipLabel=(Localization.Get("Printer_binding_success"));
						
						InitApp.Current_BindingPrinter_Id=InitApp.Look_Serial_number;
						
						InitApp.ListChange=true;
						InitApp.IsConnect=true;
						InitApp.IsConnected=true;
						
						InitApp.Has_Camera=GO[2].GetComponent<GetMacDetail>().has_Camera;
						InitApp.Goods_version=GO[2].GetComponent<GetMacDetail>().Goods_ver;
						
						if(InitApp.Set_C){
							InitApp.Set_C=false;
							AndroidBack.BackSceneTo("cjh_Main_Panel");
							AndroidBack.nextScene(GO[1]);
						}else{
							AndroidBack.BackScene();
						}
					}else if(InitApp.Con_str.Contains("APPConnect3D:1")){
						InitApp.LogReTipLabel=(Localization.Get("The_printer_has_binding"));
						
						
					}else if(InitApp.Con_str.Contains("APPConnect3D:2")){
						InitApp.LogReTipLabel=(Localization.Get("An_unknown_error"));
					}else if(InitApp.Con_str.Contains("APPConnect3D:3")){
						InitApp.LogReTipLabel=(Localization.Get("The_target_printer_is_not_online"));
					}
					
					// Clearing both the flag and the reply means each reply is handled once; any
					// code, including ones not matched above, still ends by opening
					// static_GameOb[1].
					BtnDown=false;
					InitApp.Con_str=string.Empty;
					
					AndroidBack.nextScene(InitApp.static_GameOb[1]);
				}
				break;
			case "Print_UnConnection_Button" :
				if(BtnDown && !InitApp.DisCon_str.Equals(string.Empty)){
					AndroidBack.BackScene();
					
					if(InitApp.DisCon_str.Contains("APPDisConnect3D:0")){
						InitApp.LogReTipLabel=(Localization.Get("The_printer_disconnected"));
						
						InitApp.Help_SN=string.Empty;
					
						InitApp.ListChange=true;
						InitApp.IsConnect=false;
						InitApp.IsConnected=false;
						
						InitApp.Current_BindingPrinter_Id=string.Empty;
					
						AndroidBack.BackScene();
					}
					
					BtnDown=false;
					InitApp.DisCon_str=string.Empty;
					
					AndroidBack.nextScene(InitApp.static_GameOb[1]);
				}
				break;
			case "Print_UnBind_Button" :
				if(BtnDown && !InitApp.Unbind_str.Equals(string.Empty)){
					AndroidBack.BackScene();
					
					if(InitApp.Unbind_str.Contains("APPUnbind3D:0")){
						InitApp.LogReTipLabel=(Localization.Get("The_printer_has_unbound"));
				
						
						InitApp.Help_SN=string.Empty;
						
						InitApp.ListChange=true;
						// The connection is dropped only when the unbound printer is the one
						// currently bound.
						if(Unbind_Print_Id.Equals(InitApp.Current_BindingPrinter_Id)){
							InitApp.IsConnect=false;
							InitApp.IsConnected=false;
							InitApp.Current_BindingPrinter_Id=string.Empty;
						}
						
						// When the last printer is unbound, two scenes are popped and
						// static_GameOb[19] is opened instead of a single pop.
						InitApp.Printer_Number--;
						if(InitApp.Printer_Number==0){
							AndroidBack.BackScene();
							AndroidBack.BackScene();
					
							AndroidBack.nextScene(InitApp.static_GameOb[19]);
						}else{
							AndroidBack.BackScene();
						}
					}
					
					BtnDown=false;
					InitApp.Unbind_str=string.Empty;
					
					AndroidBack.nextScene(InitApp.static_GameOb[1]);
				}
				break;
		}
	}
	
	void OnClick () {
		switch(name){
			case "Print_Connection_Button" :
				string Con_str="APPConnect3D:" + InitApp.User_ID + "|" + InitApp.Look_Serial_number;
				Connect(Con_str);
				break;
			case "Print_UnConnection_Button" :
				string DsCon_str="APPDisConnect3D:" + InitApp.User_ID + "|" + InitApp.Look_Serial_number;
				Connect(DsCon_str);
				break;
			case "Print_UnBind_Button" :
				string Unbind_str="APPUnbind3D:" + InitApp.User_ID + "|" + InitApp.Look_Serial_number;
				Unbind_Print_Id=InitApp.Look_Serial_number;
				Connect(Unbind_str);
				break;
		}
	}
	
	public void Connect(string str){
		ServerConnection.Send(str);
		BtnDown=true;
	}
}
