using UnityEngine;

public class notConnect : MonoBehaviour {

	// Use this for initialization
	
	void Start () {
	
	}
	public virtual void Btn_Link(){
		print("----------------连接-----------------");
		// A Mac_Quan of "0" opens one screen; any other value shows a prompt and changes screen
		// twice.
		if(InitApp.Mac_Quan.Equals("0")){
			AndroidBack.nextScene(InitApp.static_GameOb[19]);
		}
		else{

			InitApp.LogReTipLabel=Localization.Get("Please_link_the_printer");
			AndroidBack.nextScene(InitApp.static_GameOb[16]);
			AndroidBack.nextScene(InitApp.static_GameOb[1]);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
	
}
