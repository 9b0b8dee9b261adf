/*
 * Controls a print settings panel built from NGUI toggles. Two mode toggles switch between two
 * panels, show and hide buttons open an extra section of the second panel, and two toggle groups
 * recolour their labels by checked state. Start wires every button to one click handler and runs
 * each refresh once so the UI matches the initial toggle states. _ButtonClick compares the clicked
 * object against the fields and lists to pick which refresh to run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZALDEVEL_Print_Param_Panel : MonoBehaviour {
	public GameObject Xinshou_Toggle,Zhuanjia_Toggle,Xinshou_Panel,Zhuanjia_Panel,Zhuanjia_More_Panel;
	public GameObject Zhuanjia_Show_More,Zhuanjia_Hide_More;
	public List<GameObject> Jingdu_Toggles; 
	public List<GameObject> Zhicheng_Toggles; 
	
	/// <summary>
	/// Builds the highlight colour from 0–255 channel values divided by 255; it marks the selected
	/// mode's label.
	/// </summary>
	Color _color1 = new Color(0xfe / 255.0f, 0x1e / 255.0f, 0x0d / 255.0f);
	
	// Use this for initialization
	void Start () {
		///加监听
		UIEventListener.Get(Zhuanjia_Show_More).onClick += _ButtonClick;
		UIEventListener.Get(Zhuanjia_Hide_More).onClick += _ButtonClick;
		UIEventListener.Get(Xinshou_Toggle).onClick += _ButtonClick;
		UIEventListener.Get(Zhuanjia_Toggle).onClick += _ButtonClick;
		foreach (var item in Jingdu_Toggles) {
			UIEventListener.Get(item).onClick += _ButtonClick;
		}
		foreach (var item in Zhicheng_Toggles) {
			UIEventListener.Get(item).onClick += _ButtonClick;
		}
		
		//初始化UI显示
		_toggleButton1();
		// Starts with the extra section collapsed.
		_toggleButton2(false);
		_toggleButton3();
		_toggleButton4();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void _ButtonClick(GameObject button){
		Debug.Log(button.name);
		// The first matching branch wins, so an object listed in both toggle lists only triggers
		// _toggleButton3.
		if(button == Zhuanjia_Show_More){
			_toggleButton2(true);
		}else if(button == Zhuanjia_Hide_More){
			_toggleButton2(false);
		}else if(button == Xinshou_Toggle || button == Zhuanjia_Toggle){
			_toggleButton1();
		}else if(Jingdu_Toggles.Contains(button)){
			_toggleButton3();
		}else if(Zhicheng_Toggles.Contains(button)){
			_toggleButton4();
		}
	}
	//打印参数选择处理
	void _toggleButton1(){
		// Only Xinshou_Toggle's state is read. When it is unchecked, the second panel and its
		// label highlight are shown whatever Zhuanjia_Toggle's state is.
		if (Xinshou_Toggle.GetComponent<UIToggle>().isChecked){
			NGUITools.SetActiveSelf(Xinshou_Panel, true);
			NGUITools.SetActiveSelf(Zhuanjia_Panel, false);
			Xinshou_Toggle.transform.GetComponentInChildren<UILabel>().color = _color1;
			Zhuanjia_Toggle.transform.GetComponentInChildren<UILabel>().color = Color.black;
		}else{
			NGUITools.SetActiveSelf(Xinshou_Panel, false);
			NGUITools.SetActiveSelf(Zhuanjia_Panel, true);
			Xinshou_Toggle.transform.GetComponentInChildren<UILabel>().color = Color.black;
			Zhuanjia_Toggle.transform.GetComponentInChildren<UILabel>().color = _color1;
		}
	}
	//打印参数展示更多处理
	void _toggleButton2(bool isShowMore){
		if(isShowMore){
			NGUITools.SetActiveSelf(Zhuanjia_More_Panel, true);
			NGUITools.SetActiveSelf(Zhuanjia_Show_More, false);
			// Scrolling is enabled only while the extra section is open. Both branches reset the
			// clip offset, any SpringPanel target and the local position to zero, so the panel
			// returns to its top.
			Zhuanjia_Panel.GetComponent<UIScrollView>().enabled = true;
			Zhuanjia_Panel.GetComponent<UIPanel>().clipOffset = Vector2.zero;
			if(Zhuanjia_Panel.GetComponent<SpringPanel>() != null){
				Zhuanjia_Panel.GetComponent<SpringPanel>().target = Vector3.zero;
			}
			Zhuanjia_Panel.transform.localPosition = Vector3.zero;
		}else{
			NGUITools.SetActiveSelf(Zhuanjia_More_Panel, false);
			NGUITools.SetActiveSelf(Zhuanjia_Show_More, true);
			Zhuanjia_Panel.GetComponent<UIScrollView>().enabled = false;
			Zhuanjia_Panel.GetComponent<UIPanel>().clipOffset = Vector2.zero;
			if(Zhuanjia_Panel.GetComponent<SpringPanel>() != null){
				Zhuanjia_Panel.GetComponent<SpringPanel>().target = Vector3.zero;
			}
			Zhuanjia_Panel.transform.localPosition = Vector3.zero;
		}
	}
	//打印精度处理
	void _toggleButton3(){
		foreach (var item in Jingdu_Toggles) {
			if(item.GetComponent<UIToggle>().isChecked){
				// Checked toggles get white labels and unchecked ones get black.
				item.transform.GetComponentInChildren<UILabel>().color = Color.white;
			}else{
				item.transform.GetComponentInChildren<UILabel>().color = Color.black;
			}
		}
	}
	//打印支撑处理
	void _toggleButton4(){
		foreach (var item in Zhicheng_Toggles) {
			if(item.GetComponent<UIToggle>().isChecked){
				item.transform.GetComponentInChildren<UILabel>().color = Color.white;
			}else{
				item.transform.GetComponentInChildren<UILabel>().color = Color.black;
			}
		}
	}
	
	void OnDisable(){
	}
}
