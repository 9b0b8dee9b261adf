/*
 * Turns debug-panel button presses into printer command strings sent through ServerConnection,
 * choosing the action by the GameObject's name. OnClick does single actions. OnPress, run as a
 * coroutine, repeats its action every 0.25 s while the Press field is true, so a later call with
 * false ends the earlier loop after its current wait.
 */
using UnityEngine;
using System.Collections;

public class DeBugBtn : MonoBehaviour {
	public GameObject[] GO;

	bool Press;
	string Target_Tem;

	void Start() { }
	void Update () { }

	public void OnClick(){
		switch(name){
			case "Floor_height_Re_Zero_Button" :
				// Two decimals in invariant culture, so 1.5 is sent as "1.50" with a dot on any
				// device locale.
				string Offset=InitApp.ls_Offset.ToString("f2", System.Globalization.CultureInfo.InvariantCulture);
				
				// M206 sets the Z home offset and M500 saves settings before G28 Z0 homes Z;
				// Offset_bool records that this was sent.
				ServerConnection.Send("APPTo3D:M206 Z" + Offset);
				ServerConnection.Send("APPTo3D:M500");
				ServerConnection.Send("APPTo3D:G28 Z0");
				
				ServerConnection.Send("APPTo3D:M254 T1");
				
				InitApp.Offset_bool = true;
				
				print ("Floor_height_Re_Zero_Button");
				break;
			case "Lower_Tem_Button" :
				// int.Parse throws unless Target_Tem is a whole number; "210" sends 209 here and
				// 211 on Warming_Button, while InitApp.Target_Tem itself is left unchanged.
				Target_Tem=(int.Parse(InitApp.Target_Tem)-1)+"";
				ServerConnection.Send("APPTo3D:M104 T0 S" + Target_Tem);
				break;
			case "Warming_Button" :
				Target_Tem=(int.Parse(InitApp.Target_Tem)+1)+"";
				ServerConnection.Send("APPTo3D:M104 T0 S" + Target_Tem);
				break;
		}
	}

	public IEnumerator OnPress(bool press) {
		Press = press;

		switch(name){
			case "Floor_height_Up_Button" :
				while (Press) {
					// The offset is rounded through a two-decimal string before each 0.1 step;
					// stepping stops only while the rounded value is exactly 20 (or -20 in the
					// down case).
					string Offset=InitApp.ls_Offset.ToString("f2");
					float FOffset=float.Parse(Offset);
					if(FOffset==20){
						InitApp.ls_Offset=FOffset;
					}else{
						InitApp.ls_Offset=FOffset+0.1f;
					}
					yield return new WaitForSeconds(0.25f);
				}
				break;
			case "Floor_height_Down_Button" :
				while (Press) {
					string Offset=InitApp.ls_Offset.ToString("f2");
					float FOffset=float.Parse(Offset);
					if(FOffset==-20){
						InitApp.ls_Offset=FOffset;
					}else{
						InitApp.ls_Offset=FOffset-0.1f;
					}
					yield return new WaitForSeconds(0.25f);
				}
				break;
			case "Y-_Button" :
				while (Press) {
					print ("Y-_Button");
					// G91 makes the G0 move relative, here Y by -3 at feed 750, and G90 restores
					// absolute mode for later commands; the other jog buttons follow the same
					// pattern with their own axis, step and feed.
					ServerConnection.Send("APPTo3D:G91");
					ServerConnection.Send("APPTo3D:G0 F750 X0 Y-3 Z0");
					ServerConnection.Send("APPTo3D:G90");
					yield return new WaitForSeconds(0.25f);
				}
				break;
			case "Y+_Button" :
				while (Press) {
					print ("Y+_Button");
					ServerConnection.Send("APPTo3D:G91");
					ServerConnection.Send("APPTo3D:G0 F750 X0 Y3 Z0");
					ServerConnection.Send("APPTo3D:G90");
					yield return new WaitForSeconds(0.25f);
				}
				break;
			case "X+_Button" :
				while (Press) {
					print ("X+_Button");
					ServerConnection.Send("APPTo3D:G91");
					ServerConnection.Send("APPTo3D:G0 F750 X3 Y0 Z0");
					ServerConnection.Send("APPTo3D:G90");
					yield return new WaitForSeconds(0.25f);
				}
				break;
			case "X-_Button" :
				while (Press) {
					print ("X-_Button");
					ServerConnection.Send("APPTo3D:G91");
					ServerConnection.Send("APPTo3D:G0 F750 X-3 Y0 Z0");
					ServerConnection.Send("APPTo3D:G90");
					yield return new WaitForSeconds(0.25f);
				}
				break;
			case "XY_Re_Zero_Button" :
				while (Press) {
					print ("XY_Re_Zero_Button");
					// Homing is re-sent every 0.25 s for as long as the button is held.
					ServerConnection.Send("APPTo3D:G28 X0 Y0");
					yield return new WaitForSeconds(0.25f);
				}
				break;
			case "Z-_Button" :
				while (Press) {
					print ("Z-_Button");
					ServerConnection.Send("APPTo3D:G91");
					ServerConnection.Send("APPTo3D:G0 F260 X0 Y0 Z-1");
					ServerConnection.Send("APPTo3D:G90");
					yield return new WaitForSeconds(0.25f);
				}
				break;
			case "Z+_Button" :
				while (Press) {
					print ("Z+_Button");
					ServerConnection.Send("APPTo3D:G91");
					ServerConnection.Send("APPTo3D:G0 F260 X0 Y0 Z1");
					ServerConnection.Send("APPTo3D:G90");
					yield return new WaitForSeconds(0.25f);
				}
				break;
			case "Z_Re_Zero_Button" :
				while (Press) {
					print ("Z_Re_Zero_Button");
					ServerConnection.Send("APPTo3D:G28 Z0");
					
					yield return new WaitForSeconds(0.25f);
				}
				break;
			case "Return_wire_Button" :
				while (Press) {
					print ("Return_wire_Button");
					// Zeroing the extruder position around the move makes each G1 E-1 a fixed
					// one-unit retraction whatever was extruded before; Ext_Button pushes E1 the
					// same way.
					ServerConnection.Send("APPTo3D:G92 E0");
					ServerConnection.Send("APPTo3D:G1 F250 E-1");
					ServerConnection.Send("APPTo3D:G92 E0");
					
					yield return new WaitForSeconds(0.25f);
				}
				break;
			case "Ext_Button" :
				while (Press) {
					print ("Ext_Button");
					ServerConnection.Send("APPTo3D:G92 E0");
					ServerConnection.Send("APPTo3D:G1 F250 E1");
					ServerConnection.Send("APPTo3D:G92 E0");
					
					yield return new WaitForSeconds(0.25f);
				}
				break;
		}
	}

	void OnInit() { print ("OnInit"); }
	void OnDragOver() { print ("OnDragOver"); }
	void OnDragOut() { print ("OnDragOut"); }
}
