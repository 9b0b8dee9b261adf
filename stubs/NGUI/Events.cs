// Replacement for the NGUI plug-in's event helpers (plain .NET, only the members the project calls):
// EventDelegate (callback lists) and UIEventListener. A click or press is simulated the NGUI way with
// go.SendMessage("OnClick") / SendMessage("OnPress", true), or by invoking the public delegate fields.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();
	readonly Callback mCallback;
	public EventDelegate(Callback call) { mCallback = call; }
	public void Execute() { if (mCallback != null) mCallback(); }

	/// <summary>Adds the callback once; a callback already in the list is returned instead.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list) if (d.mCallback == callback) return d;
		EventDelegate e = new EventDelegate(callback);
		list.Add(e);
		return e;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public VoidDelegate onClick;
	public BoolDelegate onPress;

	public void OnClick() { if (onClick != null) onClick(gameObject); }
	public void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		if (l == null) l = go.AddComponent<UIEventListener>();
		return l;
	}
}
