using UnityEngine;
using LanralorChan;

public class ModelReduce_Delete : MonoBehaviour {

	public GameObject deleteImage;		//删除按钮图片 未选中有效
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get (deleteImage).onClick = delete;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	/// <summary>
	/// Only logs the tap. The model is left as it is.
	/// </summary>
	private void delete (GameObject button)
	{
		LanralorLog.Log ("=======删除图片=======");
		
	}
}
