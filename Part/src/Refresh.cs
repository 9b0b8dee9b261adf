using UnityEngine;

/// <summary>
/// Exposes getCallback taking an int flag; it keeps no state.
/// </summary>
public class Refresh : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	public void getCallback(int flag){
		
	}
}
