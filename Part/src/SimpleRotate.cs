/*
 * Orbits CameraTarget around target while a single finger drags and SimplePublic.rotateFlag is
 * set, keeping the camera's current distance within minDistance and maxDistance. Awake takes the
 * starting distance and rotation from the scene, and x and y then accumulate drag input.
 */
using UnityEngine;

public class SimpleRotate : MonoBehaviour 
{	
	public Transform CameraTarget;
	private Quaternion currentRotation;
	private Quaternion desiredRotation;
	private Quaternion CameraRotation;
	private float currentDistance;
	private float desiredDistance;
	private Vector3 CameraPosition;
	
	public float zoomDampening = 100;
	public Vector3 targetOffset;

	public Transform target;

	public float x;
	public float y;
	public int yMinLimit;
	public int yMaxLimit;
	public float minDistance = 60;
	public float maxDistance = 200;
	public float xSpeed = 20;
	public float ySpeed = 20;
	public float distance = 160;
	
	void Awake()
	{
		distance = Vector3.Distance (CameraTarget.position,target.position);
		currentDistance = distance;
		desiredDistance = distance;
		CameraPosition = CameraTarget.position;
		CameraRotation = CameraTarget.rotation;
		currentRotation = CameraTarget.rotation;
		desiredRotation = CameraTarget.rotation;
		// Vector3.Angle is unsigned, so x and y start between 0 and 180 whichever way the camera
		// is turned.
		x = Vector3.Angle (Vector3.right, CameraTarget.right);
		y = Vector3.Angle (Vector3.up, CameraTarget.up);
	}
	
	void OnDrag (Vector2 delta) 
	{
		if (Input.touchCount == 1 && SimplePublic.rotateFlag) 
		{
			x += delta.x * xSpeed * 0.02f;
			y -= delta.y * ySpeed * 0.02f;
			
			y = ClamAngle (y, yMinLimit, yMaxLimit);
			desiredRotation = Quaternion.Euler (y, x, 0);
			currentRotation = CameraTarget.rotation;
			
			// With zoomDampening at 100, t passes 1 at frame rates under 100, and Lerp clamps it,
			// so the rotation is applied in full in one call.
			CameraRotation = Quaternion.Lerp (currentRotation, desiredRotation, Time.deltaTime * zoomDampening);
			CameraTarget.rotation = CameraRotation;
			
			
			distance = Vector3.Distance (CameraTarget.position,target.position);
			currentDistance = distance;
			desiredDistance = distance;
			
			desiredDistance = Mathf.Clamp (desiredDistance, minDistance, maxDistance);
			currentDistance = Mathf.Lerp (currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
			
			// Places the camera currentDistance back from target along its forward axis, shifted
			// by targetOffset.
			CameraPosition = target.position - (CameraRotation * Vector3.forward * currentDistance + targetOffset);
			CameraTarget.position = CameraPosition;
		}
	}


	static float ClamAngle (float angle, float min, float max) 
	{
		if (angle < -360) 
		{
			angle += 360;
		}
		if (angle > 360) 
		{
			angle -= 360;
		}
		return Mathf.Clamp (angle, min, max);
	}
}
