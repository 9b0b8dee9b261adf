using UnityEngine;

public class retrunData : MonoBehaviour {
	public UILabel Country;
	public UILabel Code;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Refreshes both labels each time the panel is shown, so a newly chosen country appears.
	/// </summary>
	public virtual void  OnEnable (){
		Country.text=InitApp.Country;
		Code.text=InitApp.Code;
	}
}
