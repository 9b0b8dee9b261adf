// Replacement for the NGUI plug-in's input controls (plain .NET, only the members the project calls):
// UIInput, UIToggle, UIProgressBar, UISlider, UIScrollBar, UIButton, UIPopupList.
// Values are held; their EventDelegate lists fire when a value changes (not while another
// control of the same kind is already notifying, as in NGUI), and "current" names the sender.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum InputType { Standard, AutoCorrect, Password }
	public static UIInput current, selection;
	public UILabel label;
	public InputType inputType = InputType.Standard;
	public string defaultText;
	public int characterLimit;
	public List<EventDelegate> onSubmit = new List<EventDelegate>(), onChange = new List<EventDelegate>();
	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? "";
			if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
			if (v == mValue) return;
			mValue = v;
			UpdateLabel();
			Notify(onChange);
		}
	}

	public bool isSelected
	{
		get { return selection == this; }
		set { if (value) selection = this; else if (selection == this) selection = null; UpdateLabel(); }
	}

	public void Start()
	{
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (defaultText == null && label != null) defaultText = label.text;
		UpdateLabel();
	}

	/// <summary>Shows the value on the label (stars for passwords), or the default text while empty.</summary>
	public void UpdateLabel()
	{
		if (label == null) return;
		if (mValue.Length == 0) label.text = isSelected ? "" : defaultText ?? "";
		else label.text = inputType == InputType.Password ? new string('*', mValue.Length) : mValue;
	}

	public void Submit() { Notify(onSubmit); }

	void Notify(List<EventDelegate> list)
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(list); } finally { current = null; }
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	static readonly List<UIToggle> active = new List<UIToggle>();
	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue, mStarted;

	/// <summary>Before Start the value is startsActive; turning one toggle of a group on turns the others off.</summary>
	public bool value
	{
		get { return mStarted ? mValue : startsActive; }
		set { if (!mStarted) startsActive = value; else Set(value); }
	}
	public bool isChecked { get { return value; } set { this.value = value; } }

	public void Awake() { mStarted = false; } // a clone starts afresh, as Unity does not copy this state
	public void OnEnable() { if (!active.Contains(this)) active.Add(this); }
	public void OnDisable() { active.Remove(this); }
	public void Start() { if (mStarted) return; mStarted = true; mValue = !startsActive; Set(startsActive); }
	public void OnClick() { if (enabled && (!value || group == 0)) value = !value; }

	void Set(bool state)
	{
		if (state == mValue) return;
		if (state && group != 0)
			foreach (UIToggle t in active.ToArray())
				if (t != this && t.group == group && t.value) t.value = false;
		mValue = state;
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); } finally { current = null; }
	}
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	/// <summary>0..1, snapped to numberOfSteps when there are more than one.</summary>
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
			if (v == mValue) return;
			mValue = v;
			if (enabled && gameObject.activeInHierarchy) Notify(); // as NGUITools.GetActive: not while hidden
		}
	}

	/// <summary>Listeners hear the starting value once.</summary>
	public void Start() { Notify(); }

	void Notify()
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); } finally { current = null; }
	}
}

public class UISlider : UIProgressBar
{
	public float sliderValue { get { return value; } set { this.value = value; } }
}

public class UIScrollBar : UISlider { }

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	bool mEnabled = true;
	public bool isEnabled { get { return mEnabled && enabled; } set { mEnabled = value; } }
	public void OnClick()
	{
		if (!isEnabled || current != null) return;
		current = this;
		try { EventDelegate.Execute(onClick); } finally { current = null; }
	}
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue;
	public string value
	{
		get { return mValue; }
		set
		{
			if (value == mValue) return;
			mValue = value;
			if (current != null) return;
			current = this;
			try { EventDelegate.Execute(onChange); } finally { current = null; }
		}
	}
	public void Start() { if (mValue == null && items.Count > 0) value = items[0]; }
}
