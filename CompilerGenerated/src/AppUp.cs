using UnityEngine;

public class AppUp : MonoBehaviour
{
	public GameObject[] GO;

	void Start ()
	{	
	}

	// Update is called once per frame
	void Update ()
	{
		// The flag is cleared before navigating so the jump to GO[0] happens once per lock.
		if (name == "cjh_Main_Panel" && InitApp.SerialNumberLock) {
			InitApp.SerialNumberLock = false;
			AndroidBack.nextScene (GO [0]);
		}
	}
}
