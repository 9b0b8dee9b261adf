using UnityEngine;

public class ZALDEVEL_Panel_Init : MonoBehaviour {
	public GameObject Panel,Pref;
	// Use this for initialization
	void Start () {
		// Instantiates Pref under Panel once at start; the component lookup on the next line keeps
		// no result.
		GameObject go = NGUITools.AddChild(Panel, Pref);
		go.transform.GetComponentsInChildren<ZALDEVEL_Panel_Init>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
