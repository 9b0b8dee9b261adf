// The project's own class (missing from the first commit, written from its caller PhotoPrint): the page that
// PhotoPrint's add button opens. Tapping template n (1..3) sends the typed texts back through inputDataBack.
using UnityEngine;

public class AddTextPage : MonoBehaviour {
	public PhotoPrint photoPrint;
	/// <summary>
	/// [0] 普通文字 text1, [1] 数字相册 text2
	/// </summary>
	public UIInput[] input;
	/// <summary>
	/// 模板按钮, flag 1..3
	/// </summary>
	public GameObject[] template;

	void Awake () {
		foreach (GameObject t in template) UIEventListener.Get(t).onClick = send;
	}

	void send(GameObject Btn){
		AndroidBack.BackScene();
		photoPrint.inputDataBack(input[0].value, input[1].value, System.Array.IndexOf(template, Btn) + 1);
	}
}
