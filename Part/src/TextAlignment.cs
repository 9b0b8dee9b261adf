/*
 * Offers three layouts of the entered text and a font size, then passes the chosen layout back to
 * AdjustPattern.fontDataBack. InitData must run first so that inputText and the vertical copy
 * exist. A click counts the characters, reads the size, pops two screens and sends the text with
 * flag 0, 1 or 2 according to the button name.
 */
using UnityEngine;
using LitJson;
using System.Text.RegularExpressions;

public class TextAlignment : MonoBehaviour {
	public GameObject firstLabel;
	public GameObject secondLabel;
	public GameObject thirdLabel;
	public GameObject adjustPattern;
	public GameObject popList;

	string inputText;
	string secondStr;
	/// <summary>
	/// 中文个数
	/// </summary>
	int fontNumCn;
	/// <summary>
	/// 英文个数
	/// </summary>
	int fontNumEn;
	int fontId;
	void Awake(){
		UIEventListener.Get (firstLabel.transform.parent.gameObject).onClick = selectAlignment;
		UIEventListener.Get (secondLabel.transform.parent.gameObject).onClick = selectAlignment;
		UIEventListener.Get (thirdLabel.transform.parent.gameObject).onClick = selectAlignment;
		EventDelegate.Add (popList.GetComponent<UIPopupList> ().onChange, popSelect);
	}
	// Use this for initialization
	void Start () {
	
	}
	public void InitData(string text,int FontId){
		inputText = text;
		fontId = FontId;
		secondStr = string.Empty;
		firstLabel.GetComponent<UILabel> ().text = text;
		thirdLabel.GetComponent<UILabel> ().text = text;
		// Builds the vertical preview with one character per line, e.g. "ab" → "a\nb".
		for (int i = 0; i < text.Length; i++) {
			if (i != 0) {
				secondStr += "\n"+text.Substring (i, 1);
			} else {
				secondStr += text.Substring (i, 1);
			}
		}
		secondLabel.GetComponent<UILabel> ().text = secondStr;
	}
	/// <summary>
	/// 设置位置
	/// </summary>
	void selectAlignment(GameObject Btn){
		isEnglish (inputText);
		// Popup values must be integer strings, since int.Parse throws on anything else; popSelect
		// relies on the same rule.
		int fontSize = int.Parse (popList.GetComponent<UIPopupList> ().value);
		AndroidBack.BackScene ();
		AndroidBack.BackScene ();
		switch(Btn.name){
		case "First_Sprite":
			adjustPattern.GetComponent<AdjustPattern> ().fontDataBack (inputText, 0,fontNumCn,fontNumEn,fontId,fontSize);
			break;
		case "Second_Sprite":
			// The vertical layout sends the newline string, but the character counts come from
			// inputText, so the newlines do not affect the size.
			adjustPattern.GetComponent<AdjustPattern> ().fontDataBack (secondStr, 1,fontNumCn,fontNumEn,fontId,fontSize);
			break;
		case "Third_Sprite":
			adjustPattern.GetComponent<AdjustPattern> ().fontDataBack (inputText, 2,fontNumCn,fontNumEn,fontId,fontSize);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 字体的大小改变回调
	/// </summary>
	void popSelect(){
		firstLabel.GetComponent<UILabel>().fontSize = int.Parse (popList.GetComponent<UIPopupList> ().value);
		secondLabel.GetComponent<UILabel>().fontSize = int.Parse (popList.GetComponent<UIPopupList> ().value);
		thirdLabel.GetComponent<UILabel>().fontSize = int.Parse (popList.GetComponent<UIPopupList> ().value);
	}
	/// <summary>
	/// 判断中英文的数量
	/// </summary>
	/// <param name="text">Text.</param>
	void isEnglish(string text){
		fontNumCn = 0;
		fontNumEn = 0;
		// Characters outside 0x00–0xFF count as Chinese and ASCII letters as English; digits,
		// spaces and punctuation count as neither, so "印章AB1" gives 2 Chinese and 2 English.
		Regex rChinese = new Regex(@"^[^\x00-\xff]"); 
		Regex rEn = new Regex(@"^[a-zA-Z]");;
		for(int i=0;i<text.Length;i++){
			if (rEn.IsMatch (text.Substring (i, 1))) {
				fontNumEn++;
				continue;
			} else if(rChinese.IsMatch(text.Substring (i, 1))) {
				fontNumCn++;
				continue;
			} 
		}
	}

}
