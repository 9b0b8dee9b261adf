using UnityEngine;

public class moveImg : MonoBehaviour
{
	public GameObject[] GO;
	// Use this for initialization
	void  Start (){
	}
	// Update is called once per frame
	void  Update (){
	}
	/// <summary>
	/// Logs the object's name and position when clicked.
	/// </summary>
	public virtual void  OnClick (){
		print("name="+name);
		print("AA="+transform.position);
	}
}
