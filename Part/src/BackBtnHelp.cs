using UnityEngine;

/// <summary>
/// Holds two scene references, GO and Btn, with no behaviour of its own.
/// </summary>
public class BackBtnHelp : MonoBehaviour {

	public GameObject GO;
	public GameObject Btn;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
