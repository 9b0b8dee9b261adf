/*
 * Turns the object away from its starting local rotation by the device's accelerometer x and y,
 * smoothed over time and scaled by degrees.
 */
using UnityEngine;

public class PanWithAcceleration : MonoBehaviour
{
	public Vector2 degrees = new Vector2(5f, 3f);

	Transform mTrans;
	Quaternion mStart;
	Vector2 mRot = Vector2.zero;

	void Start ()
	{
		mTrans = transform;
		mStart = mTrans.localRotation;
	}
	
	void Update ()
	{
		float delta = RealTime.deltaTime;
		float h = Input.acceleration.x;
		float v = Input.acceleration.y;
		
		mRot = Vector2.Lerp(mRot, new Vector2(h, v), delta * 5f);
		mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * degrees.y, mRot.x * degrees.x, 0f);
	}
}
