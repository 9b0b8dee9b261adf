using UnityEngine;

public class Lanralor : MonoBehaviour {

	public GameObject[] GO;

	public static GameObject[] static_GO;

	public static string RunPlatform;

	private GameObject Init;        //初始化页面
	
	// Use this for initialization
	/// Awake is called when the script instance is being loaded.
	private void Awake () 
	{
		// Other scripts reach the inspector objects through static_GO, such as ModelMove with
		// index 0. GO needs at least three entries.
		static_GO = GO;
		Init = GO[2];
		Debug.Log("=======我就是测试下===");
		RunPlatform = "android";
		Debug.Log ("安卓设备");
	}

	/// Start is called on the frame when a script is enabled just before
	void Start()
	{
	}
}
