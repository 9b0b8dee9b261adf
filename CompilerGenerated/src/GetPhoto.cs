/*
 * Drives a photo-picking panel that slides up when enabled. Its buttons ask the current Android
 * activity's getImage for a camera or album image, then call AndroidBack.BackScene. Behaviour is
 * chosen by the GameObject's name, so one script serves several objects.
 */
using UnityEngine;
using System.IO;
[System.Serializable]
public class GetPhoto : MonoBehaviour {

	public GameObject[] GO;


	public void OnEnable () {
		switch (name) 
		{
			case "GetPhoto_Panel":
				// infoin is cleared after one use, so only that opening stops at 80; later
				// openings stop at 120.
				if(InitApp.infoin) 
				{
					InitApp.infoin = false;
					ChangeTP (new Vector3 (0, -280, 0), new Vector3 (0, 80, 0), gameObject);
					AndroidBack.Addthis(GO[0]);
				}
				else
				{
					ChangeTP (new Vector3 (0, -280, 0), new Vector3 (0, 120, 0), gameObject);
					AndroidBack.Addthis(GO[0]);
				}
				break;
		}
			
	}
	
	public void OnClick()
	{
		print ("========进入安卓打开相册的方法=======");
		AndroidJavaClass ajc=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ajo=ajc.GetStatic<AndroidJavaObject>("currentActivity");
		string dirName = Application.persistentDataPath + "/ImagePrint/";
		if(!Directory.Exists(dirName))
			Directory.CreateDirectory(Application.persistentDataPath + "/ImagePrint/");
		switch (name) 
		{
		case "GetPhoto_Camera_Button":
			ajo.Call ("getImage",new object[]{0});
			AndroidBack.BackScene();
			break;
		case "GetPhoto_Album_Button":
			ajo.Call ("getImage",new object[]{1});
			AndroidBack.BackScene();
			break;
		} 
		switch (name) 
		{
		case "GetPhoto_Sprite":
			AndroidBack.BackScene();
			break;
		case "GetPhoto_Cancel_Button":
			AndroidBack.BackScene();
			break;
		}
	}
	
        /// <summary>
        /// GO needs a TweenPosition component, and this parameter hides the GO field.
        /// ResetToBeginning before Play(true) restarts the slide from TPFrom each time.
        /// </summary>
        public void  ChangeTP(Vector3 TPFrom, Vector3 TPTo, GameObject GO)
	{
		GO.GetComponent<TweenPosition> ().from = TPFrom;
		GO.GetComponent<TweenPosition> ().to = TPTo;
		GO.GetComponent<TweenPosition> ().ResetToBeginning ();
		GO.GetComponent<TweenPosition> ().Play (true);
		GO.GetComponent<TweenPosition> ().enabled = true;
	}
}
