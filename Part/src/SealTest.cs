using UnityEngine;

/// <summary>
/// Has no behaviour; both callbacks are empty.
/// </summary>
public class SealTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
	}
}
