/*
 * Moves the selected model along one axis at a time, either in 1-unit steps from the reduce and
 * add buttons or by dragging a slider that maps the machine's range onto 0..1. Only one axis
 * slider and one axis button are visible at once. The axis button cycles X to Y to Z and back, and
 * moveFlag records which axis the step buttons act on. initData must run before the panel is used,
 * since it loads the model's position into the sliders and resets to X. The complete button hides
 * this panel and has EditSimple reload its data.
 */
using UnityEngine;
using LanralorChan;

public class ModelMove : MonoBehaviour {

	public Vector3 oldModelPos;					//存放Model的原始位置
	public GameObject[] XYZButton;  //X轴 Y轴 Z轴按钮
	public GameObject BottomPanel;				//底部按钮面板
	public GameObject EditBottomPanel;			//底部大的按钮面板
	public GameObject reduceAccurateButton;		//减少精确移动按钮
	public GameObject addAccurateButton;		//增加精确移动按钮
	public GameObject accurateCompleteButton;  //精确移动按钮
	public GameObject[] Slider;					//精确移动滑动条 便于管理
	public int moveFlag;						//控制XYZ对应的精确移动 1:X轴  2:Y轴  3:Z轴
	public GameObject[] sliderValueLabel;		//用来显示滑动条滑动的值
	public GameObject editPanel;				//模型编辑面板

	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get (reduceAccurateButton).onClick = reduceAccurateBtn;
		UIEventListener.Get (addAccurateButton).onClick = addAccurateBtn;
		UIEventListener.Get (accurateCompleteButton).onClick = accurateCompleteBtn;
		UIEventListener.Get (XYZButton[0]).onClick = XBtn;
		UIEventListener.Get (XYZButton[1]).onClick = YBtn;
		UIEventListener.Get (XYZButton[2]).onClick = ZBtn;

		//精确移动控制Slider
		EventDelegate.Add(Slider[0].transform.GetComponent<UISlider>().onChange, XOnChange);
		EventDelegate.Add(Slider[1].transform.GetComponent<UISlider>().onChange, YOnChange);
		EventDelegate.Add(Slider[2].transform.GetComponent<UISlider>().onChange, ZOnChange);

	}

	/// <summary>
	/// 初始化数据
	/// </summary>
	public void initData () {
		oldModelPos = SimplePublic.selectModelSin.transform.localPosition;
		//获得X,Y,Z轴在当前位置的值
		Slider[0].GetComponent <UISlider> ().value = - oldModelPos.x / SimplePublic.machineX + 0.5f;
		Slider[1].GetComponent <UISlider> ().value = oldModelPos.y / SimplePublic.machineY + 0.5f;
		Slider[2].GetComponent <UISlider> ().value = oldModelPos.z / SimplePublic.machineZ;
		moveFlag = 1;
		// Shows only the X slider and X button, matching moveFlag = 1.
		for (int i = 0; i < 3; i++)
		{
			NGUITools.SetActive (Slider[i], i == 0);
			NGUITools.SetActive (XYZButton[i], i == 0);
		}
		NGUITools.SetActive (gameObject,true);
	}

	//精确移动XYZ
	private void XBtn (GameObject button)
	{
		// The X button advances to Y: the visible slider and button always move on together, in
		// the order X, Y, Z, X.
		moveFlag =2;
		NGUITools.SetActive (Slider[0],false);
		NGUITools.SetActive (Slider[1],true);
		NGUITools.SetActive (XYZButton[0],false);
		NGUITools.SetActive (XYZButton[1],true);
	}
	private void YBtn (GameObject button)
	{
		moveFlag =3;
		NGUITools.SetActive (Slider[1],false);
		NGUITools.SetActive (Slider[2],true);
		NGUITools.SetActive (XYZButton[1],false);
		NGUITools.SetActive (XYZButton[2],true);
	}
	private void ZBtn (GameObject button)
	{
		moveFlag =1;
		NGUITools.SetActive (Slider[2],false);
		NGUITools.SetActive (Slider[0],true);
		NGUITools.SetActive (XYZButton[2],false);
		NGUITools.SetActive (XYZButton[0],true);
	}
	
	//精确移动减少按钮的方法
	private void reduceAccurateBtn (GameObject button)
	{
		LanralorLog.Log ("========精确移动中减少的方法======" + SimplePublic.selectModelSin.transform.localPosition.x);
		Vector3 oldModel = SimplePublic.selectModelSin.transform.localPosition;
		if (moveFlag == 1)  //X轴减少
		{
			// Decreasing X adds 1 to local x because the X axis is mirrored; the slider is then
			// recomputed from the new position with the same formula initData uses.
			SimplePublic.selectModelSin.transform.localPosition = new Vector3 (oldModel.x + 1, oldModel.y, oldModel.z); 
			Slider[0].GetComponent <UISlider> ().value = -(SimplePublic.selectModelSin.transform.localPosition.x) / SimplePublic.machineX + 0.5f ;
					
		}
		else if (moveFlag == 2)  //Y轴减少
		{
			SimplePublic.selectModelSin.transform.localPosition = new Vector3 (oldModel.x, oldModel.y - 1, oldModel.z);
			Slider[1].GetComponent <UISlider> ().value = (SimplePublic.selectModelSin.transform.localPosition.y ) / SimplePublic.machineY + 0.5f ;
		}
		else if (moveFlag == 3)  //Z轴减少
		{
			// Z only goes down while the model is above 1, so a step never takes it below 0.
			// Otherwise the prompt key is set on LanralorPublic and Lanralor.static_GO[0] is
			// passed to AndroidBack.nextScene.
			if(SimplePublic.selectModelSin.transform.localPosition.z > 1)
			{
				SimplePublic.selectModelSin.transform.localPosition = new Vector3 (oldModel.x , oldModel.y , oldModel.z - 1);
				Slider[2].GetComponent <UISlider> ().value = (SimplePublic.selectModelSin.transform.localPosition.z )/ SimplePublic.machineZ;
			}
			else
			{
				LanralorPublic.prompt_flag = true;
				LanralorPublic.prompt_string = "ModelNotBelowFloor";
				AndroidBack.nextScene (Lanralor.static_GO[0]);
			}
		}
	}
	
	//精确移动增加按钮的方法
	private void addAccurateBtn (GameObject button)
	{
		LanralorLog.Log ("========精确移动中增加的方法======");
		Vector3 oldModel = SimplePublic.selectModelSin.transform.localPosition;
		if(moveFlag == 1)  //X轴增加
		{ 
			// Increasing X subtracts 1, the mirror of the reduce case; the Z branch here has no
			// floor check.
			SimplePublic.selectModelSin.transform.localPosition = new Vector3 (oldModel.x - 1, oldModel.y , oldModel.z);
			Slider[0].GetComponent <UISlider> ().value = -(SimplePublic.selectModelSin.transform.localPosition.x) / SimplePublic.machineX + 0.5f ;
		}
		else if (moveFlag == 2)  //Y轴增加
		{
			SimplePublic.selectModelSin.transform.localPosition = new Vector3 (oldModel.x, oldModel.y + 1, oldModel.z);
			Slider[1].GetComponent <UISlider> ().value = (SimplePublic.selectModelSin.transform.localPosition.y)/ SimplePublic.machineY + 0.5f ;
		}
		else if (moveFlag == 3)  //Z轴增加
		{
			SimplePublic.selectModelSin.transform.localPosition = new Vector3 (oldModel.x , oldModel.y, oldModel.z + 1);
			Slider[2].GetComponent <UISlider> ().value = (SimplePublic.selectModelSin.transform.localPosition.z )/ SimplePublic.machineZ;
		}
	}

	//精确移动完成按钮的方法
	private void accurateCompleteBtn (GameObject button)
	{
		// Hides this panel, shows the bottom buttons and lets EditSimple reload its data from the
		// moved model.
		NGUITools.SetActive (gameObject,false);
		NGUITools.SetActive (BottomPanel,true);
		editPanel.GetComponent<EditSimple>().initData();
	}

	//精确移动中滑动条的值改变方法
	private void XOnChange ()
	{
		// Inverse of the initData mapping: machineX = 100 and value 0.7 give changeValue 20,
		// written as x = -20. The label shows the floor of changeValue, so value 0.465 gives -3.5
		// and shows -4.
		float changeValue = SimplePublic.machineX * (Slider[0].GetComponent <UISlider> ().value - 0.5f);
		sliderValueLabel [0].GetComponent <UILabel> ().text = Mathf.FloorToInt(changeValue).ToString();
		SimplePublic.selectModelSin.transform.localPosition = new Vector3 (-changeValue , SimplePublic.selectModelSin.transform.localPosition.y, SimplePublic.selectModelSin.transform.localPosition.z);
	}
	private void YOnChange ()
	{
		float changeValue = SimplePublic.machineY * (Slider[1].GetComponent <UISlider> ().value - 0.5f);
		sliderValueLabel [1].GetComponent <UILabel> ().text = Mathf.FloorToInt(changeValue).ToString();
		SimplePublic.selectModelSin.transform.localPosition = new Vector3 (SimplePublic.selectModelSin.transform.localPosition.x, changeValue , SimplePublic.selectModelSin.transform.localPosition.z);
	}
	private void ZOnChange ()
	{
		// Z maps straight from 0 to machineZ, so value 0.25 with machineZ = 200 puts the model at
		// z = 50.
		float changeValue = SimplePublic.machineZ * (Slider[2].GetComponent <UISlider> ().value);
		sliderValueLabel [2].GetComponent <UILabel> ().text = Mathf.FloorToInt(changeValue).ToString();
		SimplePublic.selectModelSin.transform.localPosition = new Vector3 (SimplePublic.selectModelSin.transform.localPosition.x, SimplePublic.selectModelSin.transform.localPosition.y,changeValue);
	}
}
