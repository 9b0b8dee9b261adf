/*
 * Resizes a mesh model through three NGUI sliders: one scales all axes, one scales z alone and one
 * scales x and y together. Each slider value is the scaled extent along its driving axis divided
 * by containerSize. The three switch buttons cycle the panels from uniform to z to xy and back,
 * and sliderFlag records which panel is shown so that add and reduce nudge the visible slider.
 * judgeMax rereads the mesh bounds and current scale before each button action and finds the
 * longest axis. Each slider's change handler turns its value into a new localScale and then calls
 * LanralorPublic.resetPosition with originalPos.
 */
using UnityEngine;



/// <summary>
/// Model adjust.
/// 2016/5/23
/// </summary>
public class ModelAdjust : MonoBehaviour {

	public GameObject XYZBtn;
	public GameObject ZBtn;
	public GameObject XYBtn;
	public GameObject XYZSlider;
	public GameObject ZSlider;
	public GameObject XYSlider;
	public GameObject XYZPanel;
	public GameObject ZPanel;
	public GameObject XYPanel;
	public GameObject reduceBtn;
	public GameObject addBtn;
	public GameObject model;
	private Vector3 modelSize;
	private Vector3 modelScale;
	/// <summary>
	/// 1, 2 or 3 for x, y or z as the longest scaled extent, set by judgeMax; XYZOnChange divides
	/// by that axis.
	/// </summary>
	private int maxScaleFlag;
	private int minScaleFlag;
	/// <summary>
	/// Baseline that slider offsets are added to; judgeMax resets it to the current scale on every
	/// button press, not just in Awake.
	/// </summary>
	private Vector3 originalScale;
	private Vector3 originalPos;
	/// <summary>
	/// 1 for the uniform panel, 2 for z and 3 for xy; it picks the slider that add and reduce move.
	/// </summary>
	private int sliderFlag;
	private Vector3 lastSlider;
	/// <summary>
	/// Each flag is set by the first change of its slider and is never cleared, so only that first
	/// change is a pure recording.
	/// </summary>
	private bool XYZFlag = false;
	private bool ZFlag = false;
	private bool XYFlag = false;
	/// <summary>
	/// Step per add or reduce press, in slider units; times containerSize it moves the driving
	/// extent by 0.3.
	/// </summary>
	private float changeValue = 0.0015f;
	/// <summary>
	/// A slider value of 1 means an extent of 200 units along the driving axis.
	/// </summary>
	private float containerSize = 200f;

	// Use this for initialization
	void Awake () {
		UIEventListener.Get (XYZBtn).onClick = XYZButton;
		UIEventListener.Get (ZBtn).onClick = ZButton;
		UIEventListener.Get (XYBtn).onClick = XYButton;

		EventDelegate.Add(XYZSlider.transform.GetComponent<UISlider>().onChange, XYZOnChange);
		EventDelegate.Add(ZSlider.transform.GetComponent<UISlider>().onChange, ZOnChange);
		EventDelegate.Add(XYSlider.transform.GetComponent<UISlider>().onChange, XYOnChange);
		UIEventListener.Get (reduceBtn).onClick = reduce;
		UIEventListener.Get (addBtn).onClick = add;

		this.originalScale = model.transform.localScale;
		// Read once here, then passed to resetPosition after every resize.
		this.originalPos = LanralorPublic.originalPos;
	}
	
	void Start () {
		
	}

	void OnEnable()
	{
		sliderFlag = 1;
		judgeMax ();
		this.modelSize = model.GetComponent<MeshFilter> ().mesh.bounds.size;
		this.modelScale = model.transform.localScale;
		// Largest of the three scaled extents over 200: bounds (100, 50, 40) at scale 1 give
		// max(0.5, 0.25, 0.2) = 0.5.
		float maxValue = Mathf.Max (this.modelSize.x * this.modelScale.x / containerSize, this.modelSize.y * this.modelScale.y / containerSize);
		maxValue = Mathf.Max (maxValue, this.modelSize.z * this.modelScale.z / containerSize);
		XYZSlider.GetComponent<UISlider>().value = maxValue;
		LanralorPublic.originalSlider.x = maxValue;

		NGUITools.SetActive (XYPanel, false);
		NGUITools.SetActive (ZPanel, false);
		NGUITools.SetActive (XYZPanel, true);
	}
		
	//滚动条减款按钮
	void reduce(GameObject Btn)
	{
		// judgeMax runs first so originalScale is the model's present scale; the new slider value
		// then reaches the model through that slider's change handler.
		judgeMax ();
		if(sliderFlag == 1)
		{
			lastSlider.x = XYZSlider.GetComponent<UISlider> ().value;
			XYZSlider.GetComponent<UISlider> ().value = lastSlider.x - changeValue;
		}
		else if(sliderFlag == 2)
		{
			lastSlider.y = ZSlider.GetComponent<UISlider> ().value;
			ZSlider.GetComponent<UISlider> ().value = lastSlider.y - changeValue;
		}
		else if(sliderFlag == 3)
		{
			lastSlider.z = XYSlider.GetComponent<UISlider> ().value;
			XYSlider.GetComponent<UISlider> ().value = lastSlider.z - changeValue;
		}
	}

	void add(GameObject Btn)
	{
		judgeMax ();
		if(sliderFlag == 1)
		{
			lastSlider.x = XYZSlider.GetComponent<UISlider> ().value;
			XYZSlider.GetComponent<UISlider> ().value = lastSlider.x + changeValue;
		}
		else if(sliderFlag == 2)
		{
			lastSlider.y = ZSlider.GetComponent<UISlider> ().value;
			ZSlider.GetComponent<UISlider> ().value = lastSlider.y + changeValue;
		}
		else if(sliderFlag == 3)
		{
			lastSlider.z = XYSlider.GetComponent<UISlider> ().value;
			XYSlider.GetComponent<UISlider> ().value = lastSlider.z + changeValue;
		}
	}

	//切换按钮
	void XYZButton(GameObject Btn)
	{
		sliderFlag = 2;
		judgeMax ();
		// The z extent over 200, the same quantity ZOnChange maps back to a z scale.
		ZSlider.GetComponent<UISlider> ().value = this.modelSize.z * this.modelScale.z / containerSize;
		NGUITools.SetActive (XYZPanel, false);
		NGUITools.SetActive (ZPanel, true);
	}

	void ZButton(GameObject Btn)
	{
		sliderFlag = 3;
		judgeMax ();
		// The xy slider starts at the larger of the x and y extents and ignores z.
		float maxValue = Mathf.Max (this.modelSize.x * this.modelScale.x / containerSize, this.modelSize.y * this.modelScale.y / containerSize);
		XYSlider.GetComponent<UISlider> ().value = maxValue;
		NGUITools.SetActive (ZPanel, false);
		NGUITools.SetActive (XYPanel, true);
	}

	void XYButton(GameObject Btn)
	{
		sliderFlag = 1;
		judgeMax ();
		float maxValue = Mathf.Max (this.modelSize.x * this.modelScale.x / containerSize, this.modelSize.y * this.modelScale.y / containerSize);
		maxValue = Mathf.Max (maxValue, this.modelSize.z * this.modelScale.z / containerSize);
		XYZSlider.GetComponent<UISlider> ().value = maxValue;
		NGUITools.SetActive (XYPanel, false);
		NGUITools.SetActive (XYZPanel, true);
	}

	//滑动值更新模型大小
	void XYZOnChange()
	{
		if (!XYZFlag) 
		{
			XYZFlag = true;
			LanralorPublic.originalSlider.x = XYZSlider.GetComponent<UISlider> ().value;
		} 
		else 
		{
			// Divides by the axis judgeMax found longest, so that axis's scale becomes
			// value*200/size. For bounds (100, 50, 50), scale (1, 1, 1) and value 0.6, this gives
			// 0.6*200/100 = 1.2, an offset of 0.2 and a scale of (1.2, 1.2, 1.2). The offset is
			// added rather than multiplied, so unequal scales keep their differences, not their
			// ratios.
			if(maxScaleFlag == 1)
			{
				float sliderValue = XYZSlider.GetComponent<UISlider> ().value * containerSize / this.modelSize.x - this.originalScale.x;
				this.model.transform.localScale 
				= new Vector3 (this.originalScale.x + sliderValue, this.originalScale.y + sliderValue, this.originalScale.z + sliderValue);
			}
			else if(maxScaleFlag == 2)
			{
				float sliderValue = XYZSlider.GetComponent<UISlider> ().value * containerSize / this.modelSize.y - this.originalScale.y;
				this.model.transform.localScale 
				= new Vector3 (this.originalScale.x + sliderValue, this.originalScale.y + sliderValue, this.originalScale.z + sliderValue);
			}
			else if(maxScaleFlag == 3)
			{
				float sliderValue = XYZSlider.GetComponent<UISlider> ().value * containerSize / this.modelSize.z - this.originalScale.z;
				this.model.transform.localScale 
				= new Vector3 (this.originalScale.x + sliderValue, this.originalScale.y + sliderValue, this.originalScale.z + sliderValue);
			}
				
			LanralorPublic.resetPosition (this.model, this.originalPos);
		}
	}

	void ZOnChange()
	{
		if (!ZFlag) 
		{
			ZFlag = true;
			LanralorPublic.originalSlider.y = ZSlider.GetComponent<UISlider> ().value;
		} 
		else 
		{
			// Only z changes: bounds z of 40 and value 0.3 give a z scale of 0.3*200/40 = 1.5.
			float sliderValue = ZSlider.GetComponent<UISlider> ().value * containerSize / this.modelSize.z - this.originalScale.z;
			this.model.transform.localScale 
			= new Vector3 (this.originalScale.x, this.originalScale.y, this.originalScale.z + sliderValue);
			LanralorPublic.resetPosition (this.model, this.originalPos);
		}
	}

	void XYOnChange()
	{
		if (!XYFlag) 
		{
			XYFlag = true;
			LanralorPublic.originalSlider.z = XYSlider.GetComponent<UISlider> ().value;
		} 
		else 
		{
			// The larger of x and y drives the slider, as ZButton set it, even when z is the largest
			// extent; a tie goes to y, as in judgeMax.
			if(modelSize.x * modelScale.x / containerSize > modelSize.y * modelScale.y / containerSize)
			{
				float sliderValue = XYSlider.GetComponent<UISlider> ().value * containerSize / this.modelSize.x - this.originalScale.x;
				this.model.transform.localScale 
				= new Vector3 (this.originalScale.x + sliderValue, this.originalScale.y + sliderValue, this.originalScale.z);
			}
			else
			{
				float sliderValue = XYSlider.GetComponent<UISlider> ().value * containerSize / this.modelSize.y - this.originalScale.y;
				this.model.transform.localScale 
				= new Vector3 (this.originalScale.x + sliderValue, this.originalScale.y + sliderValue, this.originalScale.z);
			}
			LanralorPublic.resetPosition (this.model, this.originalPos);
		}
	}

	//判断模型最大边
	void judgeMax()
	{
		// Rereads bounds and scale, and moves the baseline to the current scale.
		this.modelSize = model.GetComponent<MeshFilter> ().mesh.bounds.size;
		this.modelScale = model.transform.localScale;
		this.originalScale = model.transform.localScale;

		// The strict > settles ties: x equal to y falls to the y-versus-z test, and y equal to z
		// gives 3, so bounds (100, 100, 50) at scale 1 give 2.
		if (modelSize.x * modelScale.x / containerSize > modelSize.y * modelScale.y / containerSize) 
		{
			if (modelSize.x * modelScale.x / containerSize > modelSize.z * modelScale.z / containerSize)
			{
				this.maxScaleFlag = 1;	
			} 
			else 
			{
				this.maxScaleFlag = 3;
			}
		} 
		else if (modelSize.y * modelScale.y / containerSize > modelSize.z * modelScale.z / containerSize)
		{
			this.maxScaleFlag = 2;
		} 
		else 
		{
			this.maxScaleFlag = 3;
		}
	}
}
