/*
 * Moves the camera on an orbit around target with a two-finger pinch: spreading the fingers brings
 * it closer, and pinching moves it away. Touches count only while SimplePublic.rotateFlag is set,
 * the first touch is between 200 and 790 pixels from the bottom, and editToggleId is not 2. x and
 * y are reset to 180 and 0 on every enable and are not changed here, so only the distance varies.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour {
	public Transform target;
	public float distance = 160;		//两者相距的距离
	public double xSpeed = 125;			//X轴的旋转速度
	public double ySpeed = 60;			//Y轴的旋转速度
	public int yMinLimit = -20;			//X轴旋转的最小角度
	public int yMaxLimit = 80;			//X轴旋转的最大角度
	public double x = 0.0;				//角度
	public double y = 0.0;				//角度
	private Vector2 oldPosition1;		//放大缩小时第一个触碰点的坐标
	private Vector2 oldPosition2;		//放大缩小时第二个触碰点的坐标
	public GameObject modifyModel;		//修改的目标模型
	private GameObject[] moveModel;		//场景中存在的目标模型
	
	void OnEnable()
	{
		distance = 160;						//放大的级数
		Vector3 angles = transform.eulerAngles;
		print ("======angles=====" + angles);
		x = 180;
		y = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.touchCount > 0 && SimplePublic.rotateFlag)
		{
			if (Input.GetTouch (0).position.y > 200f)
			{
				if (Input.GetTouch (0).position.y < 790f && SimplePublic.editToggleId != 2)
				{
					if (Input.touchCount > 1)		//多点触碰，视角拉近拉远
					{
						if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (1).phase == TouchPhase.Moved)
						{
							Vector3 touch1Position = Input.GetTouch (0).position;
							Vector3 touch2Position = Input.GetTouch (1).position;
							// oldPosition1 and oldPosition2 start at zero and are updated only on
							// moving frames, so the first pinch compares against a zero spacing
							// and zooms in.
							if (isEnlarge (oldPosition1,oldPosition2,touch1Position,touch2Position))
							{
								// The bounds are checked before the 1.5 step, so starting from 160
								// the distance stops at 29.5 or 301.
								if (distance > 30)
								{
									distance -= 1.5f;
								}
							}
							else
							{
								if (distance < 300)
								{
									distance += 1.5f;
								}
							}
							oldPosition1 = touch1Position;
							oldPosition2 = touch2Position;
							
						}
						
						
						if (target) 
						{
							y = ClamAngle ((float)y, yMinLimit, yMaxLimit);
							
							Quaternion rotation = Quaternion.Euler ((float)y, (float)x, 360);
							Vector3 rSet = new Vector3 (0, 0, -distance);
							// The camera sits distance units behind target along the rotated
							// forward axis and keeps that rotation, so it faces the target; a z
							// angle of 360 is the same as no roll.
							Vector3 position = rotation * rSet + target.position;
							transform.rotation = rotation;
							transform.position = position;
						}
					}
				}
			}
		}
	}
	
	//判断视角是拉近还是拉远
	private bool isEnlarge (Vector2 oP1,Vector2 oP2,Vector2 nP1,Vector2 nP2)
	{
		float oldDistance = Mathf.Sqrt ((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
		float newDistance = Mathf.Sqrt ((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
		// Equal spacing returns false, so it counts as moving apart and zooms out.
		if (oldDistance < newDistance)
		{
			return true;
		}
		return false;
	}
	
	
	//限制摄像头的角度
	private static float ClamAngle (float angle,float min,float max)
	{
		//限制角度不要超过360°
		if (angle < -360) 
		{
			angle += 360;
		}
		if (angle > 360)
		{
			angle -= 360;
		}
		return Mathf.Clamp (angle,min,max);
	}
}
