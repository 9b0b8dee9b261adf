// Replacement for the NGUI plug-in's tweens (plain .NET, only the members the project calls):
// UITweener, TweenPosition, TweenScale, TweenRotation. While enabled, a tween moves its factor
// over duration seconds of simulated time (Time.deltaTime), then stays at the end, disables
// itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float mFactor;
	int mDir = 1;

	public void Play(bool forward) { mDir = forward ? 1 : -1; enabled = true; }
	public void ResetToBeginning() { mFactor = mDir > 0 ? 0f : 1f; OnUpdate(mFactor); }

	public void Update()
	{
		mFactor = Mathf.Clamp01(mFactor + mDir * (duration > 0f ? Time.deltaTime / duration : 1f));
		OnUpdate(mFactor);
		if (mDir > 0 ? mFactor < 1f : mFactor > 0f) return;
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	protected abstract void OnUpdate(float factor);

	/// <summary>Gets or adds the tween on go and starts it forward from factor 0 (done at once for duration 0).</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDir = 1;
		comp.enabled = true;
		return comp;
	}

	protected void FinishIfInstant() { if (duration <= 0f) { mFactor = 1f; OnUpdate(1f); enabled = false; } }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition t = Begin<TweenPosition>(go, duration);
		t.from = go.transform.localPosition;
		t.to = pos;
		t.FinishIfInstant();
		return t;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale t = Begin<TweenScale>(go, duration);
		t.from = go.transform.localScale;
		t.to = scale;
		t.FinishIfInstant();
		return t;
	}
}

public class TweenRotation : UITweener
{
	/// <summary>Euler angles, interpolated component-wise.</summary>
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation t = Begin<TweenRotation>(go, duration);
		t.from = go.transform.localRotation.eulerAngles;
		t.to = rot.eulerAngles;
		t.FinishIfInstant();
		return t;
	}
}
