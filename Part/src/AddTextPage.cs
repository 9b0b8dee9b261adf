using UnityEngine;

/// <summary>
/// 照片打印的添加文字界面：点第 n 个模板(1..3)后关闭界面，把输入的文字交回 PhotoPrint.inputDataBack
/// </summary>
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
		photoPrint.addSpriteFlag = false;
		AndroidBack.BackScene();
		photoPrint.inputDataBack(input[0].value, input[1].value, System.Array.IndexOf(template, Btn) + 1);
	}
}
