/*
 * Drives the rotate panel. Each axis button turns the selected model by the current step in its
 * own local frame, then moves it along local z so its lowest vertex rests on the bed. The step
 * starts at 90 degrees on every enable and is changed in 5-degree steps by the arrow buttons.
 * OnEnable also saves the rotation and position that cancel restores. Both cancel and complete
 * close the panel through the clicked button's parent and have EditSimple reload.
 */
using UnityEngine;

/// <summary>
/// Rotates the selected model in rotatePar-degree steps around its local axes and re-seats it on
/// the bed after each step. Cancel restores the rotation and position captured on enable.
/// </summary>
public class ModelRotate : MonoBehaviour 
{

	public GameObject[] shaft;			//旋转轴
	public GameObject addArrow;			//增加角度按钮
	public GameObject label;			//角度值显示标签
	public GameObject reduceArrow;		//减少角度按钮 
	public GameObject cancelBtn;		//放弃旋转按钮
	public GameObject completeBtn;		//完成旋转按钮
	public GameObject bottomPanel;		//底部按钮面板
	private float rotatePar;			//旋转的角度
	private Quaternion oldRotatePar;	//旋转的原始角度
	private Vector3 oldPosition;		// the position captured on enable; each step re-seats the model
	public GameObject editPanel;		//模型编辑面板
	private float xRotate;				//存储X轴的旋转值
	private float yRotate;				//存储Y轴的旋转值
	private float zRotate;				//存储Z轴的旋转值

	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get (shaft [0]).onClick = XShaft;
		UIEventListener.Get (shaft [1]).onClick = YShaft;
		UIEventListener.Get (shaft [2]).onClick = ZShaft;
		UIEventListener.Get (addArrow).onClick = add;
		UIEventListener.Get (reduceArrow).onClick = reduce;
		UIEventListener.Get (cancelBtn).onClick = cancel;
		UIEventListener.Get (completeBtn).onClick = complete;
	}

	/// <summary>
	/// 初始化数据
	/// </summary>
	void OnEnable () 
	{
		rotatePar = 90;											//每次旋转90°
		label.GetComponent <UILabel>().text = rotatePar.ToString ()+"°";
		oldRotatePar = SimplePublic.selectModelSin.transform.localRotation;
		oldPosition = SimplePublic.selectModelSin.transform.localPosition;
		xRotate = oldRotatePar.x;
		yRotate = oldRotatePar.y;
		zRotate = oldRotatePar.z;
	}

	//旋转放弃按钮
	private void cancel (GameObject button)
	{
		SimplePublic.selectModelSin.transform.localRotation = oldRotatePar;
		SimplePublic.selectModelSin.transform.localPosition = oldPosition;
		NGUITools.SetActive (button.transform.parent.gameObject,false);
		NGUITools.SetActive (bottomPanel,true);
		editPanel.GetComponent <EditSimple>().initData();
	}

	//旋转完成按钮
	private void complete (GameObject button)
	{
		NGUITools.SetActive (button.transform.parent.gameObject,false);
		NGUITools.SetActive (bottomPanel,true);
		editPanel.GetComponent <EditSimple>().initData();
	}

	//X轴旋转
	private void XShaft (GameObject button)
	{
		// Transform.Rotate works in local space by default, so repeated X steps turn around the
		// model's current X axis, not the world's.
		SimplePublic.selectModelSin.transform.Rotate (rotatePar,0,0);
		xRotate += rotatePar;
		resetPosition (SimplePublic.selectModelSin);
	}

	//Y轴旋转
	private void YShaft (GameObject button)
	{
		SimplePublic.selectModelSin.transform.Rotate (0,rotatePar,0);
		yRotate += rotatePar;
		resetPosition (SimplePublic.selectModelSin);
	}

	//Z轴旋转
	private void ZShaft (GameObject button)
	{
		SimplePublic.selectModelSin.transform.Rotate (0,0,rotatePar);
		zRotate += rotatePar;
		resetPosition (SimplePublic.selectModelSin);
	}

	//增加角度
	private void add (GameObject button)
	{
		// The step only grows while it is below 90, so it tops out at 90: 85 becomes 90, and
		// further clicks do nothing. reduce has no such check and subtracts 5 on every click.
		if (rotatePar < 90)
		{
			rotatePar += 5;
			label.GetComponent <UILabel>().text = rotatePar.ToString ()+"°";
		}
	}

	//减少角度
	private void reduce (GameObject button)
	{
		rotatePar -= 5;
		label.GetComponent <UILabel>().text = rotatePar.ToString ()+"°";
	}

	//将model的定点坐标限制在底盘上
	private void resetPosition (GameObject model)
	{
		Vector3 small = new Vector3 (0,0,0);
		Vector3 max = new Vector3 (0,0,0);
		Mesh m = model.GetComponent <MeshFilter> ().mesh;
		Vector3[] Verticess = m.vertices;
		// Only rotation and scale go into the matrix, so vertices are measured relative to the
		// pivot; only the offset of the lowest point from the pivot is wanted here.
		Matrix4x4 localToWorld = Matrix4x4.TRS (new Vector3 (0, 0, 0),model.transform.rotation,model.transform.localScale);
		small = localToWorld.MultiplyPoint3x4 (Verticess [0]);
		max = small;
		for (int i = 1;i < Verticess.Length;i++)
		{
			Vector3 world = localToWorld.MultiplyPoint3x4 (Verticess [i]);
			small = Vector3.Min (small,world);
			max = Vector3.Max(world,max);
		}
		// Setting local z to -small.z lifts the pivot so the lowest vertex lands at z = 0: if the
		// lowest rotated vertex is at z = -12, the model's local z becomes 12. The x and y values
		// are kept.
		model.transform.localPosition = new Vector3 (model.transform.localPosition.x,model.transform.localPosition.y,-small.z);
	}
}
