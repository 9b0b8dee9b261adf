/*
 * Scales the selected model through three sliders, one per axis, each holding a fraction of the
 * machine's size on that axis, and shows the model's size read from its renderer bounds. Two lock
 * toggles tie axes together, so a change on one slider is added to the linked sliders too. The
 * slider handlers work from deltas against lastSlider. changeModel is the one place that writes
 * the sliders, updates lastSlider and the labels, and sets localScale. The price label and delete
 * button stay hidden while the panel is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModelScale : MonoBehaviour
{
	public GameObject[] LockBtn;		//锁定缩放的按钮
	public UISlider[] Slider;			//缩放的滑动杆
	public GameObject[] SliderLabel;	//滑动条上的文本值
	public GameObject printLabel;		//打印时长时价格的显示
	public GameObject deleteBtn;		//左侧的删除按钮
	private float[] nowSlider;			//滑动杆的现在位置
	private float[] changeSlider;		//滑动杆的改变数值
	/// <summary>
	/// The three arrays are indexed 0 = X, 1 = Y, 2 = Z. lastSlider holds the values changeModel
	/// last applied and starts at zero, so the first change on a slider is measured from 0.
	/// </summary>
	private float[] lastSlider;			//滑动杆上次的位置
	public GameObject ModelScaleLabel;	//模型的大小显示
	public GameObject CancelBtn;		//放弃缩放
	public GameObject SureBtn;			//完成缩放
	private bool xyLockFlag;			//x，y轴没有锁
	private bool yzLockFlag;			//y,z没有锁
	private GameObject selectObj;		//当前选中的模型
	private Vector3 modelSize = new Vector3();	//存放模型的大小
	private string ModelX;				//缩放后的模型在X轴的大小
	private string ModelY;				//缩放后的模型在Y轴的大小
	private string ModelZ;				//缩放后的模型在Z轴的大小

	//回退的场景
	private static Dictionary<string, int> bk;

	private void Awake ()
	{
		//初始化数据
		nowSlider = new float[3];
		changeSlider = new float[3];
		lastSlider = new float[3];
		selectObj = SimplePublic.selectModelSin;
		// Renderer.bounds is a world-space box, so this size already includes the model's scale
		// and rotation.
		modelSize = selectObj.gameObject.renderer.bounds.size;
		//锁轴
		foreach (GameObject btn in LockBtn)
		{
			UIEventListener.Get (btn).onClick = Lock;
		}
		//根据缩放判断是哪个滑动条改变
		EventDelegate.Add(Slider[0].onChange, XOnChange);
		EventDelegate.Add(Slider[1].onChange, YOnChange);
		EventDelegate.Add(Slider[2].onChange, ZOnChange);
		UIEventListener.Get (CancelBtn).onClick = cancel;
		UIEventListener.Get (SureBtn).onClick = sure;
	}

	private void Start ()
	{
		//初始化模型的大小
		ModelX = modelSize.x.ToString ().Length > 4?modelSize.x.ToString ().Substring(0,4):modelSize.x.ToString ();
		ModelY = modelSize.y.ToString ().Length > 4?modelSize.y.ToString ().Substring(0,4):modelSize.y.ToString ();
		ModelZ = modelSize.z.ToString ().Length > 4?modelSize.z.ToString ().Substring(0,4):modelSize.z.ToString ();
		ModelScaleLabel.GetComponent <UILabel>().text = "L: " + ModelX + "       W: " + ModelY + "       H: " + ModelZ;
		//初始化数据
		Slider[0].GetComponent <UISlider> ().value = modelSize.x / SimplePublic.machineX;
		Slider[1].GetComponent <UISlider> ().value = modelSize.y / SimplePublic.machineY;
		Slider[2].GetComponent <UISlider> ().value = modelSize.z / SimplePublic.machineZ;
		SliderLabel[0].GetComponent <UILabel>().text = modelSize.x.ToString ();
		SliderLabel[1].GetComponent <UILabel>().text = modelSize.y.ToString ();
		SliderLabel[2].GetComponent <UILabel>().text = modelSize.z.ToString ();
	}

	private void OnEnable ()
	{
		//隐藏模型缩放时的价格以及删除按钮
		NGUITools.SetActive(deleteBtn,false);
		NGUITools.SetActive (printLabel,false);
	}

	// Update is called once per frame
	private void Update () 
	{
		//判断当前选中的模型是否发生变化
		selectObj = SimplePublic.selectModelSin;
		// Re-read every frame so the size label follows both scaling here and a change of the
		// selected model in SimplePublic.
		modelSize = selectObj.gameObject.renderer.bounds.size;
		ModelX = modelSize.x.ToString ().Length > 4?modelSize.x.ToString ().Substring(0,4):modelSize.x.ToString ();
		ModelY = modelSize.y.ToString ().Length > 4?modelSize.y.ToString ().Substring(0,4):modelSize.y.ToString ();
		ModelZ = modelSize.z.ToString ().Length > 4?modelSize.z.ToString ().Substring(0,4):modelSize.z.ToString ();
		ModelScaleLabel.GetComponent <UILabel>().text = "L: " + ModelX + "       W: " + ModelY + "       H: " + ModelZ;
	}

	//取消修改
	private void cancel (GameObject btn)
	{
		// Restores the position and scale SimplePublic holds for the model, then leaves through
		// AndroidBack. sure leaves without restoring, so the slider changes stand.
		SimplePublic.selectModelSin.transform.localPosition = SimplePublic.modelPositionOriginal;
		SimplePublic.selectModelSin.transform.localScale = SimplePublic.modelScaleOriginal;
		AndroidBack.BackScene ();
	}

	//保存修改
	private void sure (GameObject btn)
	{
		AndroidBack.BackScene ();

	}

	//锁轴
	private void Lock (GameObject btn)
	{
		// Chooses by the clicked object's name. Each toggle swaps which of its first two children
		// is visible, and any other name changes nothing.
		switch (btn.name)
		{
		case "LockXY_Button":
			if (!xyLockFlag)
			{
				NGUITools.SetActive (btn.transform.GetChild (0).gameObject,false);
				NGUITools.SetActive (btn.transform.GetChild (1).gameObject,true);
				xyLockFlag = true;
			}
			else
			{
				NGUITools.SetActive (btn.transform.GetChild (0).gameObject,true);
				NGUITools.SetActive (btn.transform.GetChild (1).gameObject,false);
				xyLockFlag = false;
			}
			break;
		case "LockYZ_Button":
			if (!yzLockFlag)
			{
				NGUITools.SetActive (btn.transform.GetChild (0).gameObject,false);
				NGUITools.SetActive (btn.transform.GetChild (1).gameObject,true);
				yzLockFlag = true;
			}
			else
			{
				NGUITools.SetActive (btn.transform.GetChild (0).gameObject,true);
				NGUITools.SetActive (btn.transform.GetChild (1).gameObject,false);
				yzLockFlag = false;
			}
			break;
		}
	}

	//X轴滑动条改变事件
	private void XOnChange ()
	{
		//判断滑动条是否被拖动
		nowSlider [0] = Slider [0].transform.GetComponent <UISlider> ().value;
		// The equality check drops notifications where the value has not moved since changeModel
		// last ran.
		changeSlider [0] = nowSlider [0] - lastSlider [0];
		if (lastSlider [0] != nowSlider[0])
		{
			changeModel (changeSlider [0],1,xyLockFlag,yzLockFlag);
		}
	}

	//Y轴滑动条改变事件
	private void YOnChange ()
	{
		nowSlider [1] = Slider [1].transform.GetComponent <UISlider> ().value;
		changeSlider [1] = nowSlider [1] - lastSlider [1];
		if (lastSlider [1] != nowSlider[1])
		{
			changeModel (changeSlider [1],2,xyLockFlag,yzLockFlag);
		}
	}

	//Z轴滑动条改变事件
	private void ZOnChange ()
	{
		nowSlider [2] = Slider [2].transform.GetComponent <UISlider> ().value;
		changeSlider [2] = nowSlider [2] - lastSlider [2];
		if (lastSlider [2] != nowSlider[2])
		{
			changeModel (changeSlider [2],3,xyLockFlag,yzLockFlag);
		}
	}

	//根据对应的锁轴的状态 改变Model的大小
	private void changeModel (float changeValue,int sliderId,bool lock1Flag,bool lock2Flag)
	{
		// Locks chain through Y. With only xy locked, an X change also moves Y, and Z follows only
		// when both locks are on. A Y change moves X and Z, each by its own lock, and a Z change
		// mirrors the X case. The same fraction is added to each linked slider, e.g. X going from
		// 0.4 to 0.5 with xy locked also takes Y from 0.3 to 0.4.
		if (sliderId == 1)
		{
			Slider [0].GetComponent <UISlider> ().value = lastSlider [0] + changeValue;
			if (lock1Flag)
			{
				Slider [1].GetComponent <UISlider> ().value = lastSlider [1] + changeValue;
				if (lock2Flag)
				{
					Slider [2].GetComponent <UISlider> ().value = lastSlider [2] + changeValue;
				}
			}
		}
		else if (sliderId == 2)
		{
			Slider [1].GetComponent <UISlider> ().value = lastSlider [1] + changeValue;
			if (lock1Flag)
			{
				Slider [0].GetComponent <UISlider> ().value = lastSlider [0] + changeValue;
			}
			if (lock2Flag)
			{
				Slider [2].GetComponent <UISlider> ().value = lastSlider [2] + changeValue;
			}

		}
		else if (sliderId == 3)
		{
			Slider [2].GetComponent <UISlider> ().value = lastSlider [2] + changeValue;
			if (lock2Flag)
			{
				Slider [1].GetComponent <UISlider> ().value = lastSlider [1] + changeValue;
				if (lock1Flag)
				{
					Slider [0].GetComponent <UISlider> ().value = lastSlider [0] + changeValue;
				}
			}
		}
		// lastSlider is refreshed from the sliders after every write, so the next delta is
		// measured from what was applied.
		lastSlider [0] = Slider [0].transform.GetComponent <UISlider> ().value;
		lastSlider [1] = Slider [1].transform.GetComponent <UISlider> ().value;
		lastSlider [2] = Slider [2].transform.GetComponent <UISlider> ().value;
		SliderLabel [0].GetComponent <UILabel> ().text = Mathf.FloorToInt (lastSlider [0] * SimplePublic.machineX).ToString();
		SliderLabel [1].GetComponent <UILabel> ().text = Mathf.FloorToInt (lastSlider [1] * SimplePublic.machineY).ToString();
		SliderLabel [2].GetComponent <UILabel> ().text = Mathf.FloorToInt (lastSlider [2] * SimplePublic.machineZ).ToString();
		// Scale is slider times machine size divided by 12: slider 0.5 on a 120-unit machine gives
		// a label of 60 and a localScale of 5 on that axis.
		float modelX = lastSlider [0] * SimplePublic.machineX / 12;
		float modelY = lastSlider [1] * SimplePublic.machineY / 12;
		float modelZ = lastSlider [2] * SimplePublic.machineZ / 12;
		selectObj.transform.localScale = new Vector3 (modelX,modelY,modelZ);
	}


	void OnDisable ()
	{
		// Brings back the price label and delete button that OnEnable hid.
		NGUITools.SetActive(printLabel,true);
		NGUITools.SetActive(deleteBtn,true);
	}



}
