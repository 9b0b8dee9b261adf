// Replacement for the NGUI plug-in's layout and scrolling (plain .NET, only the members the project
// calls): UIGrid, UIScrollView, UICenterOnChild, SpringPanel. A drag is simulated with
// UIScrollView.Press(true), Drag(delta), Press(false) and then frames.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f, cellHeight = 200f;
	public int maxPerLine;
	public bool sorted, hideInactive = true;
	/// <summary>Set to lay the children out on the next Update.</summary>
	public bool repositionNow;

	public void Start() { Reposition(); }
	public void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	/// <summary>Places the (active) children in cells: along x for Horizontal, down y for Vertical, wrapping after maxPerLine.</summary>
	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform c = transform.GetChild(i);
			if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
	public Vector3 target;
	public float strength = 10f;
	public OnFinished onFinished;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	/// <summary>Eases the local position toward target; the panel's clip offset moves the other way so the content stays put.</summary>
	public void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - System.MathF.Exp(-strength * Time.deltaTime));
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done) after = target;
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
		if (!done) return;
		enabled = false;
		if (onFinished != null) onFinished();
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical }
	public delegate void OnDragNotification();
	public Movement movement = Movement.Vertical;
	public OnDragNotification onDragStarted, onDragFinished, onStoppedMoving;
	/// <summary>The project's own switch: while false, a released drag is not pulled back within the content.</summary>
	public bool executeFlag = true;
	bool mPressed, mMoving;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public void Press(bool pressed)
	{
		if (!enabled) return;
		if (pressed)
		{
			mPressed = true;
			SpringPanel sp = GetComponent<SpringPanel>();
			if (sp != null) sp.enabled = false;
			if (onDragStarted != null) onDragStarted();
			return;
		}
		if (!mPressed) return;
		mPressed = false;
		mMoving = true;
		UICenterOnChild center = GetComponentInChildren<UICenterOnChild>();
		if (center != null && center.enabled) center.Recenter();
		else if (executeFlag) RestrictWithinBounds();
		if (onDragFinished != null) onDragFinished();
	}

	/// <summary>Moves the content by delta along the allowed axes (transform one way, clip offset the other).</summary>
	public void Drag(Vector2 delta)
	{
		if (!enabled || !mPressed) return;
		if (movement == Movement.Horizontal) delta.y = 0;
		if (movement == Movement.Vertical) delta.x = 0;
		MoveRelative(new Vector3(delta.x, delta.y, 0));
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset -= new Vector2(relative.x, relative.y);
	}

	/// <summary>Springs back so the widgets cover the clip region (a short list sits at its top-left).</summary>
	public bool RestrictWithinBounds()
	{
		UIPanel p = panel;
		if (p == null || p.baseClipRegion.z <= 0 || p.baseClipRegion.w <= 0) return false;
		Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * -float.MaxValue;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
			for (int i = 0; i < 4; i++)
			{
				Vector3 c = transform.InverseTransformPoint(w.transform.TransformPoint(
					new Vector3(i % 2 == 0 ? -w.width / 2f : w.width / 2f, i < 2 ? -w.height / 2f : w.height / 2f, 0)));
				min = Vector3.Min(min, c);
				max = Vector3.Max(max, c);
			}
		if (min.x > max.x) return false;
		Vector4 r = p.finalClipRegion;
		float dx = movement == Movement.Vertical ? 0 : Constrain(min.x, max.x, r.x - r.z / 2, r.x + r.z / 2, true);
		float dy = movement == Movement.Horizontal ? 0 : Constrain(min.y, max.y, r.y - r.w / 2, r.y + r.w / 2, false);
		if (dx * dx + dy * dy < 0.01f) return false;
		SpringPanel.Begin(gameObject, transform.localPosition + new Vector3(dx, dy, 0), 13f);
		return true;
	}

	static float Constrain(float cmin, float cmax, float rmin, float rmax, bool alignMin)
	{
		if (cmax - cmin <= rmax - rmin) return alignMin ? rmin - cmin : rmax - cmax;
		if (cmin > rmin) return rmin - cmin;
		if (cmax < rmax) return rmax - cmax;
		return 0;
	}

	/// <summary>onStoppedMoving fires once the released view is no longer springing.</summary>
	public void LateUpdate()
	{
		if (!mMoving || mPressed) return;
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null && sp.enabled) return;
		mMoving = false;
		if (onStoppedMoving != null) onStoppedMoving();
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	public GameObject centeredObject;
	/// <summary>The project's own field: child index of the centred object.</summary>
	public int Num;

	public void OnEnable() { Recenter(); }

	/// <summary>Springs the scroll view so the active child nearest the clip centre is centred.</summary>
	public void Recenter()
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		UIPanel p = sv != null ? sv.panel : null;
		if (p == null) return;
		Vector4 r = p.finalClipRegion;
		Vector3 centre = new Vector3(r.x, r.y, 0), best = Vector3.zero;
		float bestDist = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform c = transform.GetChild(i);
			if (!c.gameObject.activeInHierarchy) continue;
			Vector3 pos = p.transform.InverseTransformPoint(c.position);
			pos.z = 0;
			float d = (pos - centre).sqrMagnitude;
			if (d < bestDist) { bestDist = d; best = pos - centre; Num = i; centeredObject = c.gameObject; }
		}
		if (bestDist == float.MaxValue) return;
		if (sv.movement == UIScrollView.Movement.Horizontal) best.y = 0;
		if (sv.movement == UIScrollView.Movement.Vertical) best.x = 0;
		SpringPanel.Begin(p.gameObject, p.transform.localPosition - best, springStrength).onFinished = onFinished;
	}
}
