/*
 * Holds two inspector-set object references, GO and View; no behaviour.
 */
using UnityEngine;

public class EscUp : MonoBehaviour {
    public GameObject GO, View; 
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
