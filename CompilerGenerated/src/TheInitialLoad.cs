/*
 * Each time it is enabled, shows the user name saved in PlayerPrefs under "User_name" on GO[0]'s
 * label.
 */
using UnityEngine;

[System.Serializable]
public class TheInitialLoad : MonoBehaviour {
	public GameObject[] GO;
	public virtual void Start () {
	
	}
	
	public virtual void OnEnable ()
	{
		print ("ttttttttttt---"+PlayerPrefs.GetString("User_name"));
		((UILabel)GO[0].GetComponent(typeof(UILabel))).text = PlayerPrefs.GetString("User_name");
	}
	
	public virtual void Update () {
	
	}
}
