// Replacement for the NGUI plug-in's widgets (plain .NET, only the members the project calls):
// UIWidget, UILabel, UISprite, UITexture, UIPanel, UIFont, UICamera, RealTime. Nothing is drawn;
// widgets hold their values and a label can size itself from its text.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 100;
	public void SetDimensions(int w, int h) { width = w; height = h; }
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
	public Overflow overflowMethod = Overflow.ShrinkContent;
	public int fontSize = 16, spacingY;
	string mText = "";
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; Resize(); }
	}

	// Plain text measure: CJK glyphs are fontSize wide, others half of it; lines are fontSize + spacingY high.
	void Resize()
	{
		if (overflowMethod != Overflow.ResizeFreely && overflowMethod != Overflow.ResizeHeight) return;
		bool free = overflowMethod == Overflow.ResizeFreely;
		int lines = 0, widest = 0;
		foreach (string line in mText.Split('\n'))
		{
			int w = 0;
			foreach (char ch in line) w += ch >= 0x2E80 ? fontSize : (fontSize + 1) / 2;
			widest = Mathf.Max(widest, w);
			lines += free || width <= 0 ? 1 : Mathf.Max(1, (w + width - 1) / width);
		}
		if (free) width = Mathf.Max(widest, 1);
		height = lines * (fontSize + spacingY);
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public override void MakePixelPerfect() { if (mainTexture != null) SetDimensions(mainTexture.width, mainTexture.height); }
}

public class UIPanel : MonoBehaviour
{
	/// <summary>Clip rectangle in the panel's space: x, y = centre, z, w = width, height.</summary>
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;
	public Vector4 clipRange { get { return baseClipRegion; } set { baseClipRegion = value; } }
	public Vector4 finalClipRegion { get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); } }
	public float height { get { return baseClipRegion.w > 0 ? baseClipRegion.w : Screen.height; } }
}

public class UIFont : MonoBehaviour
{
	public Font dynamicFont;
	/// <summary>Labels would rebuild their glyphs here; without a renderer there is nothing to rebuild.</summary>
	public void MarkAsChanged() { }
}

public class UICamera : MonoBehaviour
{
	static Camera mCurrent;
	/// <summary>The camera that handles UI events: the last UICamera enabled, else Camera.main.</summary>
	public static Camera currentCamera { get { return mCurrent != null ? mCurrent : Camera.main; } set { mCurrent = value; } }
	public void OnEnable() { Camera c = GetComponent<Camera>(); if (c != null) mCurrent = c; }
}

public static class RealTime
{
	public static float deltaTime { get { return Time.deltaTime; } }
}
