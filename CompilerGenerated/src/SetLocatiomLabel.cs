/*
 * Holds inspector references to GO and GOb and has no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class SetLocatiomLabel : MonoBehaviour {
	public GameObject GO;
	public GameObject[] GOb;
	public virtual void Start () {
	
	}
	
	public virtual void Update () {
	
	}
}
