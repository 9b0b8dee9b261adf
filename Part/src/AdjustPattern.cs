/*
 * Builds a custom seal design: it shows the chosen seal shape and collects text items that come
 * back from the text screens. Each text item is a pair: a button in the bottom bar and a label on
 * the seal. On Next, it turns a screenshot of the design into a 3D mesh for printing. Seal.select
 * calls InitData, which clears both containers, sets the outline sprite and caches the seal's
 * asset bundle; TextAlignment calls fontDataBack once for each text added. A bar and its label are
 * linked only by a shared name suffix, and Delete and ItemSlect match on that. Next starts a chain
 * that runs screenImage, applySeal, createMesh and GenerateSeal in that order, ending on the print
 * screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
public class AdjustPattern : MonoBehaviour {
	/// <summary>
	/// 下一步按钮
	/// </summary>
	public GameObject NextBtn;
	/// <summary>
	/// 阳刻按钮
	/// </summary>
	public GameObject Intaglio_Toggle;
	/// <summary>
	/// 阴刻按钮
	/// </summary>
	public GameObject Carved_Toggle;
	/// <summary>
	/// 删除按钮
	/// </summary>
	public GameObject DeleteBtn;
	/// <summary>
	/// 编辑按钮
	/// </summary>
	public GameObject EditBtn;
	/// <summary>
	/// 下一个界面
	/// </summary>
	public GameObject selectSeal;
	/// <summary>
	/// 图案
	/// </summary>
	public GameObject Image;
	/// <summary>
	/// 底部条
	/// </summary>
	public GameObject[] bottomItem;
	/// <summary>
	/// 内容条状文
	/// </summary>
	public GameObject[] contentItem;
	/// <summary>
	/// 添加选项
	/// </summary>
	public GameObject addBtn;
	/// <summary>
	/// 底部条状的存放grid
	/// </summary>
	public GameObject BottomGrid;
	/// <summary>
	/// 内容条状的存放panel
	/// </summary>
	public GameObject contentPanel;
	/// <summary>
	/// 条状文字的list,方便以后的修改
	/// </summary>
	List<GameObject> BottomList;
	/// <summary>
	/// Content labels created by fontDataBack, added in the same order as BottomList; Delete and
	/// ItemSlect find items by name, not through these lists.
	/// </summary>
	List<GameObject> ContentList;
	/// <summary>
	/// The current '+' button in the bottom grid; it is destroyed and recreated for each added item
	/// so it stays the last cell.
	/// </summary>
	GameObject BottomAddBtn;
	/// <summary>
	/// Counter appended to item names; it only ever increases, so each bar/label pair gets its own
	/// suffix.
	/// </summary>
	int ItemId;
	/// <summary>
	/// 印章形状
	/// </summary>
	string SealId;
	/// <summary>
	/// 选择条目
	/// </summary>
	GameObject SelectItem;
	/// <summary>
	/// 印章基础
	/// </summary>
	public GameObject[] sealBase;

	/// <summary>
	/// 字体font
	/// </summary>
	Font loadFont;
	/// <summary>
	/// 印章
	/// </summary>
	public GameObject seal;
	/// <summary>
	/// Parent of the 3D seal pieces; GenerateSeal combines every MeshFilter under it.
	/// </summary>
	public GameObject sealPanel;
	/// <summary>
	/// Prefab instantiated to hold the combined mesh while it is exported.
	/// </summary>
	public GameObject sealPrint;
	/// <summary>
	/// Print screen opened once the seal mesh has been exported.
	/// </summary>
	public GameObject modelPrint;

	/// <summary>
	/// Wires the fixed buttons and creates the item lists; fontDataBack adds to these lists, so
	/// they must exist before any text is returned.
	/// </summary>
	private void Awake(){
		//下一步按钮	点击转向新界面
		UIEventListener.Get (NextBtn).onClick = Next;
		UIEventListener.Get (Intaglio_Toggle).onClick = Intaglio;
		UIEventListener.Get (Carved_Toggle).onClick = Carved;
		UIEventListener.Get (DeleteBtn).onClick = Delete;
		UIEventListener.Get(addBtn).onClick = Add;

		BottomList = new List<GameObject>();
		ContentList = new List<GameObject> ();
	}

	void Start(){

	}


	/// <summary>
	/// 初始化数据
	/// </summary>
	public void InitData(string imageFlag,string sealUrl,string id){
		SealId = id;
		NGUITools.SetActive (sealPanel, true);
		// Destroy is deferred to the end of the frame, so childCount does not drop during these
		// loops and every old child is removed.
		for(int i=0;i<contentPanel.transform.childCount;i++){
			GameObject.Destroy(contentPanel.transform.GetChild(i).gameObject);
		}
		for(int i=0;i<BottomGrid.transform.childCount;i++){
			GameObject.Destroy(BottomGrid.transform.GetChild(i).gameObject);
		}
		// Only "0" (round) and "1" (square) change the sprite; any other flag keeps the previous
		// one.
		if(imageFlag == "0"){
			Image.GetComponent<UISprite>().spriteName = "Seal_Round_1";
		}else if(imageFlag == "1"){
			Image.GetComponent<UISprite>().spriteName = "Seal_Square";
		}
		// The grid was just emptied, so a fresh '+' button becomes its only cell and is wired to
		// Add.
		BottomAddBtn = NGUITools.AddChild (BottomGrid,addBtn);
		BottomAddBtn.name = "Add";
		UIEventListener.Get (BottomAddBtn).onClick = Add;

		// Fetches the seal's asset bundle in the background; InitData returns before the download
		// ends.
		StartCoroutine (downLoadSource (id,sealUrl));
	}

	/// <summary>
	/// 进入下一步
	/// </summary>
	/// <param name="Btn">Button.</param>
	void Next(GameObject Btn){
		GameObject s = null;
		// Maps the seal id to a base prefab: "41" → sealBase[0], "39" → [1], "40" → [2], "38" →
		// [3].
		switch(SealId){
		case "41":
			s = (GameObject)GameObject.Instantiate(sealBase[0], sealBase[0].transform.localPosition, Quaternion.identity);
			break;
		case "39":
			s = (GameObject)GameObject.Instantiate(sealBase[1], sealBase[1].transform.localPosition, Quaternion.identity);
			break;
		case "40":
			s = (GameObject)GameObject.Instantiate(sealBase[2], sealBase[2].transform.localPosition, Quaternion.identity);
			break;
		case "38":
			s = (GameObject)GameObject.Instantiate(sealBase[3], sealBase[3].transform.localPosition, Quaternion.identity);
			break;
		default:
			break;
		}
		s.transform.parent = sealPanel.transform;
		// Places the base at a fixed local offset under sealPanel, where GenerateSeal later picks
		// it up as one of the meshes to combine.
		s.transform.localPosition = new Vector3(-1170,-1170, 55);

		//图片读取到本地
		StartCoroutine (screenImage ());
	}
	/// <summary>
	/// Completes only after loadLocalSeal has finished.
	/// </summary>
	IEnumerator setSealBase(string sealBaseUrl){
		yield return StartCoroutine (loadLocalSeal (sealBaseUrl));
	}
	/// <summary>
	/// Loads a bundle from url and parents its main asset under sealPanel; Unload(false) drops the
	/// bundle but keeps the loaded objects.
	/// </summary>
	IEnumerator loadLocalSeal(string url){
		WWW asset = new WWW (url);
		yield return asset;
		AssetBundle bundle = asset.assetBundle;
		GameObject sealBase = bundle.mainAsset as GameObject;
		sealBase.transform.parent = sealPanel.transform;
		bundle.Unload (false);
	}

	/// <summary>
	/// 模具选择的阳刻
	/// </summary>
	void Intaglio(GameObject Btn){
		// The pressed option gets a white label and the carved label goes back to red (230, 33,
		// 41); Carved does the mirror image. Only the label colours change.
		Btn.GetComponentInChildren<UILabel> ().color = new Color32 (255, 255, 255, 255);
		Carved_Toggle.GetComponentInChildren<UILabel> ().color = new Color32 (230, 33, 41, 255);
	}
	/// <summary>
	/// 模具选择的阴刻
	/// </summary>
	/// <param name="Btn">Button.</param>
	void Carved(GameObject Btn){
		Btn.GetComponentInChildren<UILabel> ().color = new Color32 (255, 255, 255, 255);
		Intaglio_Toggle.GetComponentInChildren<UILabel> ().color = new Color32 (230, 33, 41, 255);
	}
	/// <summary>
	/// 删除条目
	/// </summary>
	void Delete(GameObject Btn){
		// Nothing happens when no bar is selected.
		if (SelectItem != null) {
			// Destroy is deferred, so SelectItem.name can still be read in the loop below.
			Destroy (SelectItem);
			for(int i=0;i<contentPanel.transform.childCount;i++){
				// Content names are "Text_Item" (9 characters) plus a suffix and bar names are
				// "Text_Btn" (8 characters) plus the same suffix, so "Text_Item23" and
				// "Text_Btn23" both yield "23" and match.
				if (contentPanel.transform.GetChild(i).name.Substring(9) == SelectItem.name.Substring(8)) {
					Destroy (contentPanel.transform.GetChild(i).gameObject);
					SelectItem = null;
					// Repositions the grid so the remaining bars close the gap left by the deleted
					// one.
					BottomGrid.GetComponent<UIGrid> ().repositionNow = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// 选择条目
	/// </summary>
	void ItemSlect(GameObject Btn){
		// Three cases: clicking the selected bar deselects it, clicking another bar moves the
		// selection, and clicking with nothing selected selects that bar. A selected bar turns red
		// and shows child 0 of its content label; a deselected bar turns grey (0.467) and hides
		// it.
		if (SelectItem != null) {
			if (Btn.name == SelectItem.name) {
				Btn.GetComponent<UISprite> ().color = new Color (0.467f, 0.467f, 0.467f, 1);
				for (int i = 0; i < contentPanel.transform.childCount; i++) {
					if (contentPanel.transform.GetChild(i).name.Substring(9) == Btn.name.Substring(8)) {
						NGUITools.SetActive (contentPanel.transform.GetChild (i).GetChild (0).gameObject, false);
					}
				}
				SelectItem = null;
			} else {
				Btn.GetComponent<UISprite> ().color = new Color (0.913f, 0.129f, 0.16f, 1);
				for (int i = 0; i < contentPanel.transform.childCount; i++) {
					if (contentPanel.transform.GetChild(i).name.Substring(9) == Btn.name.Substring(8)) {
						NGUITools.SetActive (contentPanel.transform.GetChild (i).GetChild (0).gameObject, true);
					}
				}
				SelectItem.GetComponent<UISprite> ().color = new Color (0.467f, 0.467f, 0.467f, 1);
				for (int i = 0; i < contentPanel.transform.childCount; i++) {
					if (contentPanel.transform.GetChild(i).name.Substring(9) == SelectItem.name.Substring(8)) {
						NGUITools.SetActive (contentPanel.transform.GetChild (i).GetChild (0).gameObject, false);
					}
				}
				SelectItem = Btn;
			}
		} else {
			Btn.GetComponent<UISprite> ().color = new Color (0.913f, 0.129f, 0.16f, 1);
			for (int i = 0; i < contentPanel.transform.childCount; i++) {
				if (contentPanel.transform.GetChild(i).name.Substring(9) == Btn.name.Substring(8)) {
					NGUITools.SetActive (contentPanel.transform.GetChild (i).GetChild (0).gameObject, true);
				}
			}
			SelectItem = Btn;
		}
	}


	/// <summary>
	/// 添加选项
	/// </summary>
	void Add(GameObject Btn){
		// Opens the text-selection flow; its result comes back through fontDataBack.
		AndroidBack.nextScene(selectSeal);
	}
	/// <summary>
	/// 从选择文字界面得到数据添加条目
	/// </summary>
	/// <param name="flag">Flag.</param>
	public void fontDataBack(string str,int flag,int fontNumCn,int fontNumEn,int fontId,int fontSize){
		// Removes the '+' button here and re-adds it below so it stays after the new bar.
		Destroy (BottomAddBtn);
		GameObject barBtn = null;
		GameObject content = null;
		// Estimated text length in pixels: each Chinese character counts fontSize and each English
		// letter fontSize − 12. For example, 2 Chinese and 3 English characters at size 40 give 80
		// + 84 = 164. Characters counted as neither add nothing.
		int sizeLength = fontNumCn * fontSize + fontNumEn * (fontSize - 12);
		string n = "0";
		// flag selects the layout chosen in TextAlignment: 0 horizontal, 1 vertical, 2 the third
		// style; n records it in the item names.
		switch(flag){
		case 0:
			//底部文字
			barBtn = NGUITools.AddChild (BottomGrid, bottomItem [0]);
			//现实内容
			content = NGUITools.AddChild (contentPanel, contentItem [0]);
			n = "1";
			// Horizontal frame: the child 0 sprite and its collider are sizeLength + 10 wide and
			// one font size high, e.g. 174 × 40.
			content.transform.GetChild (0).GetComponent<UISprite>().width = sizeLength + 10;
			content.transform.GetChild (0).GetComponent<UISprite>().height = fontSize;
			content.transform.GetChild (0).GetComponent<BoxCollider> ().size = new Vector2(sizeLength + 10,fontSize);
			content.GetComponent<UILabel> ().height = fontSize;
			break;
		case 1:
			//底部文字
			barBtn = NGUITools.AddChild (BottomGrid, bottomItem [1]);
			//现实内容
			content = NGUITools.AddChild (contentPanel, contentItem [1]);
			n = "2";
			content.transform.GetChild (0).GetComponent<UISprite>().width = fontSize;
			// Vertical frame: one font size wide and sizeLength + 10 high, capped at 575.
			if (sizeLength + 10 > 575) {
				content.transform.GetChild (0).GetComponent<UISprite>().height = 575;
				content.transform.GetChild (0).GetComponent<BoxCollider> ().size = new Vector2(fontSize, 575);
			} else {
				content.transform.GetChild (0).GetComponent<UISprite>().height = sizeLength + 10;
				content.transform.GetChild (0).GetComponent<BoxCollider> ().size = new Vector2(fontSize,sizeLength + 10);
			}
			content.GetComponent<UILabel> ().width = fontSize;
			break;
		case 2:
			//底部文字
			barBtn = NGUITools.AddChild (BottomGrid, bottomItem [2]);
			//现实内容
			content = NGUITools.AddChild (contentPanel, contentItem [2]);
			n = "3";
			// Third style: the frame is sizeLength wide and 70 high, while the collider is 100
			// high.
			content.transform.GetChild (0).GetComponent<UISprite>().width = sizeLength;
			content.transform.GetChild (0).GetComponent<UISprite>().height = 70;
			content.transform.GetChild (0).GetComponent<BoxCollider> ().size = new Vector2(sizeLength,100);
			break;
		}
		// Both names end in n + ItemId, e.g. "Text_Item23" and "Text_Btn23" for flag 1 with ItemId
		// 3; Delete and ItemSlect pair items through this suffix.
		content.name = "Text_Item" + n + ItemId;
		barBtn.name = "Text_Btn" + n + ItemId;
		BottomAddBtn = NGUITools.AddChild (BottomGrid,addBtn);
		BottomAddBtn.name = "Add";
		UIEventListener.Get (BottomAddBtn).onClick = Add;
		barBtn.transform.GetChild (0).GetComponent<UILabel> ().text = str;
		BottomList.Add (barBtn);
		UIEventListener.Get (barBtn).onClick = ItemSlect;
		content.GetComponent<UILabel> ().text = str;
		content.GetComponent<UILabel> ().fontSize = fontSize;
		ContentList.Add (content);
		// Every new label starts at the same local position (0, 100, 0) in contentPanel.
		content.transform.localPosition = new Vector3 (0, 100, 0);

		BottomGrid.GetComponent<UIGrid> ().repositionNow = true;

		ItemId++;
	}

	IEnumerator screenImage(){

		// Waits until the frame has rendered so the capture shows the finished design.
		yield return new WaitForEndOfFrame ();
		// The capture region is given as screen fractions; on a 1080 × 1920 screen it starts at
		// about (42, 637) and measures 999 × 993 pixels.
		Rect rect = new Rect (0.039f * Screen.width, 0.332f * Screen.height, 0.925f * Screen.width, 0.517f * Screen.height);

		byte[] imageData = LanralorPublic.ScreenImageFree (rect);
		// LoadImage resizes the texture to the decoded image, so the zero size set here is
		// replaced.
		Texture2D tex2d = new Texture2D (0 * Screen.height, 0 * Screen.height); 
		tex2d.LoadImage (imageData);
		List<object> path = YZ.RePath(tex2d,0.85f,4,0.2f);
		applySeal(path,seal);
		Debug.Log ("=====path====="+path);
		// The raw capture is also saved, overwriting sealImage.png in persistentDataPath each
		// time.
		File.WriteAllBytes (Application.persistentDataPath + "/sealImage.png", imageData);
	}
	private void applySeal(List<object> PathData,GameObject seal){
		createMesh(PathData,seal);
	}

	/// <summary>
	/// Turns the traced path into a glyph outline, triangulates front and back caps, extrudes them
	/// into the seal object's own mesh and merges its submeshes, then hands off to GenerateSeal.
	/// </summary>
	private void createMesh(List<object> item,GameObject seal){
		//根据路径形成点集合
		TTFTextOutline glyphOutline = Outline.GetGlyphOutline (item, 5f, 4);
		Mesh mesh = seal.GetComponent<MeshFilter> ().mesh;
		Mesh front = new Mesh();
		Mesh back = new Mesh();
		TTFTextOutline[] outlines = new TTFTextOutline[0];
		//根据点集合划分点所在位置
		Text3D.P2TTriangulate2 (glyphOutline, front);
		Text3D.ReverseTriangles (front);
		//对作用区域赋值
		outlines = Text3D.MakeSimpleOutlines (glyphOutline, 3f);
		// A single keep mask from outlines[0] is applied to both outlines[0] and outlines[1], so
		// the front and back are simplified at the same points before extrusion.
		bool[] keep = outlines[0].SimplifyMask (0f, 2f);
		TTFTextOutline maskedOutline = outlines [0].ApplyMask (keep);
		front = Text3D.P2TTriangulate2 (maskedOutline, front);
		Text3D.ReverseTriangles (front);
		maskedOutline = outlines [1].ApplyMask (keep);
		back = Text3D.P2TTriangulate2 (maskedOutline, back);
		Text3D.ExtrudeOutlines (ref mesh, front, back, outlines,keep);
		Text3D.MergeSubmeshes (mesh);
		mesh.RecalculateBounds ();

		StartCoroutine (GenerateSeal ());
	}

	/// <summary>
	/// Combines every MeshFilter under sealPanel, each baked with its world transform, into one
	/// mesh on a temporary sealPrint instance. It exports that mesh as STL data into
	/// LanralorPublic.stlData, then switches to the print screen.
	/// </summary>
	IEnumerator GenerateSeal () {
		MeshRenderer[] meshRenderers = sealPanel.GetComponentsInChildren<MeshRenderer> ();
		Material[] mats = new Material[meshRenderers.Length];

		for(int i=0;i<meshRenderers.Length;i++){
			mats [i] = meshRenderers[i].sharedMaterial;
		}

		MeshFilter[] meshFilters = sealPanel.GetComponentsInChildren<MeshFilter>();

		CombineInstance[] combine = new CombineInstance[meshFilters.Length];
		for (int i = 0; i < meshFilters.Length; i++) {
			combine [i].mesh = meshFilters [i].sharedMesh;
			combine [i].transform = meshFilters [i].transform.localToWorldMatrix;
		}

		GameObject printObc = (GameObject)GameObject.Instantiate(sealPrint, new Vector3(0,0,0), Quaternion.identity);
		printObc.GetComponent<MeshFilter> ().mesh = new Mesh();  
		printObc.GetComponent<MeshFilter> ().mesh.CombineMeshes(combine);

		LanralorPublic.stlData = LanralorPublic.createStlData (printObc, "Seal", 0);

		// The temporary object survives until the end of the frame; after that it is removed,
		// along with sealPanel's second child, and the panel is hidden.
		yield return new WaitForEndOfFrame ();
		Destroy (printObc);
		Destroy (sealPanel.transform.GetChild (1).gameObject);
		NGUITools.SetActive (sealPanel, false);
		LanralorPublic.printFlag = 5;
		AndroidBack.nextScene (modelPrint);
		NGUITools.SetActiveSelf(this.gameObject, false);
	}
	/// <summary>
	/// 下载印章底图
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="url">URL.</param>
	IEnumerator downLoadSource(string id,string url){
		// Bundles are cached as Seal/<id>.assetbundle under persistentDataPath; if the file
		// already exists, the download is skipped.
		if (!File.Exists (Application.persistentDataPath + "/Seal/" + id + ".assetbundle")) {
			Debug.Log ("========下载印章数据======");
			WWW w = new WWW (url);
			yield return w;
			// On a download error the coroutine stops and writes nothing, so the next InitData
			// with this id tries again.
			if (w.error != null) yield break;
			byte[] bytes = w.bytes;
			int length = bytes.Length;
			FileTool file = new FileTool();
			file.CreateModelFile(Application.persistentDataPath + "/Seal/", id+".assetbundle", bytes, length);
		}
	}
}
