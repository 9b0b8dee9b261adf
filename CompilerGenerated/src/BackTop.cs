using UnityEngine;

[System.Serializable]
public class BackTop : MonoBehaviour 
{
	/// <summary>
	/// Unity serializes this public array, so it is assigned in the Inspector.
	/// </summary>
	public GameObject[] GO;
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void Main () 
	{
	}
}
