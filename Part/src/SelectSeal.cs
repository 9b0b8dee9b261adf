/*
 * Menu shown from the design screen's add button: both back controls pop the screen stack, and the
 * text button opens text entry with a 20-character limit. Each time the menu is enabled, its panel
 * slides up into place.
 */
using UnityEngine;

public class SelectSeal : MonoBehaviour {
	/// <summary>
	/// 返回
	/// </summary>
	public GameObject backSprite;
	public GameObject panel;
	/// <summary>
	/// 添加文字内容
	/// </summary>
	public GameObject TextButton;
	/// <summary>
	/// 取消
	/// </summary>
	public GameObject CancelButton;
	/// <summary>
	/// 选择文字的界面
	/// </summary>
	public GameObject SelectText;

	void Awake(){
		UIEventListener.Get (backSprite).onClick = cancel;

		UIEventListener.Get (TextButton).onClick = Text;
		UIEventListener.Get (CancelButton).onClick = cancel;
	}

	void Start(){

	}
	void cancel(GameObject Btn){
		//普通返回
		AndroidBack.BackScene ();
	}

	/// <summary>
	/// 输入文字
	/// </summary>
	/// <param name="Btn">Button.</param>
	void Text(GameObject Btn){
		LanralorPublic.rightLabelFlag = 1;
		SelectText.GetComponent<SelectFont> ().inputTextNum = 20;
		//跳转并且添加到栈中
		AndroidBack.nextScene (SelectText);
	}
	void OnEnable(){
		// Slides the panel from y = -280 to 0.
		ChangeTp (new Vector3 (0, -280, 0), new Vector3 (0, 0, 0), panel);
	}

	//修改位移
	private void ChangeTp(Vector3 TPFrom,Vector3 TPTo,GameObject GO) {
		GO.GetComponent<TweenPosition> ().from = TPFrom;
		GO.GetComponent<TweenPosition> ().to = TPTo;
		// Resetting first makes the tween restart from 'from' on every enable instead of
		// continuing from where it last ended.
		GO.GetComponent<TweenPosition> ().ResetToBeginning ();
		GO.GetComponent<TweenPosition> ().Play (true);
		GO.GetComponent<TweenPosition> ().enabled = true;
	}
}
