/*
 * On enable, disables buttons by object name: GO[0..3] when InitApp.XYbtn_boo is false, GO[4..5]
 * when Zbtn_boo is false. Names other than Control_Panel always disable GO[4..5], and nothing here
 * re-enables them.
 */
using UnityEngine;

public class DisableButton : MonoBehaviour {
	public GameObject[] GO;
	
	void Start () { }
	void Update () { }
	
	void OnEnable () {
		switch(name){
			case "sjs_Mobile_debug_Panel" :
				if(!InitApp.XYbtn_boo){
					for(int i=0;i<4;i++){
						GO[i].GetComponent<UIButton>().isEnabled=false;
					}
				}
				if(!InitApp.Zbtn_boo){
					for(int i=4;i<6;i++){
						GO[i].GetComponent<UIButton>().isEnabled=false;
					}
				}
				break;
			case "Control_Panel" :
				break;
			default :
				for(int i=4;i<6;i++){
					GO[i].GetComponent<UIButton>().isEnabled=false;
				}
				break;
		}
	}
}
