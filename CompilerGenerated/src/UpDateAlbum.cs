/*
 * On enable, an object named cjh_UpdateAlbum_Panel shows InitApp.AlbumInfoName in the UILabel on
 * GO[0].
 */
using UnityEngine;

[System.Serializable]
public class UpDateAlbum : MonoBehaviour {

public GameObject[] GO;
	public UpDateAlbum(){}
	public virtual void OnEnable()
	{
		var name=this.name;
		if(name=="cjh_UpdateAlbum_Panel")
		(GO[0].GetComponent(typeof(UILabel)) as UILabel).text=InitApp.AlbumInfoName;
	}
 
	public virtual void Main(){}
}
