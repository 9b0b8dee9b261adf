using UnityEngine;
using System.Collections;

/// <summary>
/// 文字打印：用选中的字体生成输入文字的立体模型，像 T3D 一样交给打印界面
/// </summary>
public class CreateText : MonoBehaviour {
	/// <summary>
	/// 文字模型 (MeshFilter)
	/// </summary>
	public GameObject Model;
	/// <summary>
	/// 默认字体, as SelectFont's: [0] id "30", [1] id "31"
	/// </summary>
	public Font[] Font;

	public void init(string text, string fontId, bool useChosenFont) {
		StartCoroutine(generate(text, fontId, useChosenFont));
	}

	IEnumerator generate(string text, string fontId, bool useChosenFont) {
		TTFTextOutline tex = null;
		if (fontId != "30" && fontId != "31") {
			// The downloaded font, loaded as SelectFont loads it. Unless it is known to be used (a Latin-only font
			// with Latin text) it is taken only when it has every character; else the default font is.
			WWW asset = new WWW("file:///" + Application.persistentDataPath + "/Font/" + fontId + ".assetbundle");
			yield return asset;
			AssetBundle bundle = asset.assetBundle;
			Font chosen = bundle != null ? bundle.mainAsset as Font : null;
			if (bundle != null) bundle.Unload(false);
			if (chosen != null) tex = TTFTextOutline.FromFont(chosen.fontData, text, 10, !useChosenFont);
		}
		if (tex == null) {
			int fontIndex = fontId == "31" || (fontId != "30" && LanralorPublic.languageFlag == "tw") ? 1 : 0;
			tex = TTFTextOutline.FromFont(Font[fontIndex].fontData, text, 10, false);
		}

		Mesh mesh = Model.GetComponent<MeshFilter>().mesh;
		Mesh front = new Mesh();
		Mesh back = new Mesh();
		TTFTextOutline[] allOutlines = Text3D.MakeSimpleOutlines(tex, 3);
		bool[] mask = allOutlines[0].SimplifyMask(0, 2);
		front = Text3D.P2TTriangulate2(allOutlines[0].ApplyMask(mask), front);
		Text3D.ReverseTriangles(front);
		back = Text3D.P2TTriangulate2(allOutlines[1].ApplyMask(mask), back);
		Text3D.ExtrudeOutlines(ref mesh, front, back, allOutlines, mask);
		Text3D.MergeSubmeshes(mesh);
		mesh.RecalculateBounds();
		LanralorPublic.stlData = LanralorPublic.createStlData(Model, "Text_stl", 3);

		// Closes the loading panel and this panel that SelectFont.print opened, then opens the print screen.
		if (AndroidBack.Stack.Count > 1 && AndroidBack.Stack[AndroidBack.Stack.Count - 1] == Lanralor.static_GO[1]) {
			AndroidBack.BackScene();
		} else {
			NGUITools.SetActiveSelf(Lanralor.static_GO[1], false);
		}
		NGUITools.SetActiveSelf(gameObject, false);
		LanralorPublic.printFlag = 3;
		AndroidBack.nextScene(InitApp.static_GameOb[9]);
	}
}
