using UnityEngine;

/// <summary>
/// Static helpers over Unity touch input and physics raycasts.
/// </summary>
public class ToolMethod
{
	/// <summary>
	/// 判断是否只有一个触碰
	/// </summary>
	/// <returns><c>true</c>, if touch was singled, <c>false</c> otherwise.</returns>
	public static bool singleTouch ()
	{
		if(Input.touchCount == 1)
		{
			return true;
			
		}
		return false;
	}
	
	/// <summary>
	/// 判断只有一个触碰时是否移动
	/// </summary>
	/// <returns><c>true</c>, if single touch was moved, <c>false</c> otherwise.</returns>
	public static bool moveSingleTouch ()
	{
		// Call only when touchCount is at least 1, because GetTouch(0) throws otherwise.
		if(Input.GetTouch(0).phase ==TouchPhase.Moved)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 判断是否多点触碰
	/// </summary>
	/// <returns><c>true</c>, if point touch was multipointed, <c>false</c> otherwise.</returns>
	public static bool multipointTouch ()
	{
		if(Input.touchCount > 1)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Moves the multi touch.
	/// </summary>
	/// <returns><c>true</c>, if multi touch was moved, <c>false</c> otherwise.</returns>
	public static bool moveMultiTouch ()
	{
		// Needs at least two touches, because GetTouch(1) throws otherwise.
		if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (1).phase == TouchPhase.Moved)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Gets the collision object.
	/// </summary>
	/// <returns>The collision object.</returns>
	/// <param name="camera">Camera.</param>
	/// <param name="touchPos">Touch position.</param>
	public static GameObject getCollisionObc (Camera camera,Vector3 touchPos)
	{
		// Only objects with colliders are hit. Returns the first hit's GameObject, or null when
		// nothing is hit.
		Ray theRay = camera.ScreenPointToRay (touchPos);
		RaycastHit hit;
		if (Physics.Raycast (theRay, out hit))
		{
			return hit.collider.gameObject;
		}
		return null;
	}
	
	/// <summary>
	/// Gets the collision obc position.
	/// </summary>
	/// <returns>The collision obc position.</returns>
	/// <param name="camera">Camera.</param>
	/// <param name="touchPos">Touch position.</param>
	public static Vector3 getCollisionObcPos (Camera camera,Vector3 touchPos)
	{
		// Returns the zero vector when nothing is hit, so a miss looks the same as a hit at the
		// origin.
		Vector3 hitPoint = new Vector3 (0,0,0);
		Ray theRay = camera.ScreenPointToRay (touchPos);
		RaycastHit hit;
		if (Physics.Raycast (theRay, out hit))
		{
			hitPoint = hit.point;
		}
		return hitPoint;
	}
}
