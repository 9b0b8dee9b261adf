/*
 * Sets InitApp.SetupMode to "Registration" whenever the object named sjs_Re_phone_one_Panel is
 * enabled; under any other name it does nothing.
 */
using UnityEngine;

[System.Serializable]
public class SetupMode : MonoBehaviour {
	public virtual void Start () {
	
	}
	
	public virtual void Update () {
	
	}

	public virtual void OnEnable()
	{
		string name = this.name;
		switch (name) {
		case "sjs_Re_phone_one_Panel":
			InitApp.SetupMode = "Registration";
			break;
		default:
			break;
		}
	}
}
