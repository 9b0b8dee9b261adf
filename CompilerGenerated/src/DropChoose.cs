/*
 * When Drop_Print_Connection_Del_Sprite is enabled, it shows GO[1] and hides GO[0] if
 * InitApp.IsConnect is true, and does the reverse otherwise.
 */
using UnityEngine;

public class DropChoose : MonoBehaviour {
	public GameObject[] GO;

	void Start () {
		
	}
	
	void OnEnable () {
		switch(name){
			case "Drop_Print_Connection_Del_Sprite" :
				if(InitApp.IsConnect){
					NGUITools.SetActiveSelf(GO[0],false);
					NGUITools.SetActiveSelf(GO[1],true);
				}else{
					NGUITools.SetActiveSelf(GO[0],true);
					NGUITools.SetActiveSelf(GO[1],false);
				}
				break;
		}
		
	}
	
	void Update () {
		
	}
}
