/*
 * Holds an inspector reference, GO; its OnClick handler does nothing.
 */
using UnityEngine;

public class ToggleTo : MonoBehaviour {
    public GameObject GO;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
     
    }
}
