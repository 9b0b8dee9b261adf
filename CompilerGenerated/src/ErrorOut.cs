/*
 * Clicking Hand_off_bg_Sprite opens static_GameOb[17] once when AutoErrorToLogin is set, clearing
 * the flag; otherwise it pops one scene.
 */
using UnityEngine;

public class ErrorOut : MonoBehaviour {
	
	void Start () { }
	void Update () { }

	void OnClick () {
		switch(name){
			case "Hand_off_bg_Sprite" :
				print("ErrorOut");
				if(InitApp.AutoErrorToLogin){
					InitApp.AutoErrorToLogin=false;
					
					AndroidBack.nextScene(InitApp.static_GameOb[17]);
				}else{
					AndroidBack.BackScene();
				}
				break;
		}
	}
}
