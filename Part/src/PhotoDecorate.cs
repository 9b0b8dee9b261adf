/*
 * Attaches click handlers to the back sprite, the text and border options and the cancel button;
 * back and cancel both call AndroidBack.BackScene.
 */
using UnityEngine;


public class PhotoDecorate : MonoBehaviour {

	public GameObject BackSprite;
	public GameObject SelectPanel;
	public GameObject SelectText;
	public GameObject SelectBorder;
	public GameObject Cancel;

	// Use this for initialization
	void Awake () {
		UIEventListener.Get (BackSprite).onClick = back;
		UIEventListener.Get (SelectText).onClick = text;
		UIEventListener.Get (SelectBorder).onClick = border;
		UIEventListener.Get (Cancel).onClick = cancel;
	}

	void back(GameObject Btn)
	{
		AndroidBack.BackScene ();
	}

	void text(GameObject Btn)
	{
		
	}

	void border(GameObject Btn)
	{
		
	}

	void cancel(GameObject Btn)
	{
		AndroidBack.BackScene ();
	}
}
