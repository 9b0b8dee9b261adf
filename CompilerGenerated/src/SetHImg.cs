using UnityEngine;
using System.Collections;

[System.Serializable]
public class SetHImg : MonoBehaviour {
	public GameObject[] GO;
	public virtual void Start () {
	
	}
	
	public virtual void Update () {
	
	}

	/// <summary>
	/// Only the personal information panel loads the placeholder photo, into GO[0].
	/// </summary>
	public virtual void OnEnable()
	{
		string name = this.name;
		switch (name) {
		case "sjs_Set_personal_information_Panel":
			string jpgp = Application.dataPath + "/nophoto.png";
			StartCoroutine(GetImage(jpgp,GO[0]));
			break;
		default:
			break;
		}
	}

	public virtual IEnumerator GetImage( string fileName , GameObject Getb )

	{
		WWW www = new WWW ("file://" + fileName);
		yield return www;
		((UITexture)Getb.GetComponent (typeof(UITexture))).mainTexture = www.texture;
	}
}
