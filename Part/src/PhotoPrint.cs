/*
 * Lays out a photo for printing: LoadTexture shows the image at LanralorPublic.printImagePath, and
 * inputDataBack adds text decorations, each as an entry in AddGrid and a label on DecorationPanel.
 * An entry and its label are paired only by the part of their names after the fourth character, so
 * "Add1_Item0" and "Dec1_Item0" both give "_Item0", and addNum keeps that suffix distinct.
 * Clicking an entry toggles it in addItem, and SelectColor and delete act on the labels paired
 * with the selected entries. Printing waits for the frame to end, captures the photo's screen
 * rectangle, saves it as a PNG and passes the bytes on through LanralorPublic.imagePrintData.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;



/// <summary>
/// Photo print.
/// 2016/5/25
/// </summary>
public class PhotoPrint : MonoBehaviour {

	public GameObject AddDecoration;
	public GameObject[] BumpToggle;
	public GameObject DeleteSelect;
	public GameObject StartPrint;
	public GameObject ColorGrid;
	public GameObject AddGrid;
	public GameObject DecorationPanel;
	public GameObject SelectParPhoto;
	public GameObject[] DecItem;
	public GameObject[] AddItem;
	public GameObject ImageTexture;
	public GameObject AddTextPage;
	public GameObject addSpriteItem;


	private float ImageWidth;
	private float ImageHeight;
	private bool GoNextFlag = false;
	/// <summary>
	/// OnEnable puts an Add_Sprite button back only while this is true.
	/// </summary>
	public bool addSpriteFlag = false;
	/// <summary>
	/// Selected grid entries; SelectColor and delete change the labels paired with them.
	/// </summary>
	List<GameObject> addItem;
	public static byte[] imagePrintData;
	/// <summary>
	/// Suffix number for the next decoration's names; initData resets it.
	/// </summary>
	int addNum;

	// Use this for initialization
	void Awake () {
		UIEventListener.Get (BumpToggle [0]).onClick = AoJin;
		UIEventListener.Get (BumpToggle [1]).onClick = TuChu;
		UIEventListener.Get (DeleteSelect).onClick = delete;
		UIEventListener.Get (StartPrint).onClick = print;
		// Every swatch in ColorGrid and every entry already in AddGrid gets a click handler here;
		// entries created later are wired as they are made.
		for (int i = 0; i < ColorGrid.transform.childCount; i++) 
		{
			UIEventListener.Get (ColorGrid.transform.GetChild (i).gameObject).onClick = SelectColor;
		}
		for (int i = 0; i < AddGrid.transform.childCount; i++) 
		{
			UIEventListener.Get (AddGrid.transform.GetChild (i).gameObject).onClick = SelectDec;
		}

		addItem = new List<GameObject> ();
	}

	void OnEnable()
	{
		// GoNextFlag is set when the add button opens AddTextPage, and returning with it set keeps
		// the current decorations and brings the add button back, unless AddTextPage cleared
		// addSpriteFlag to send a text (inputDataBack adds a fresh one). Any other enable runs
		// initData, which clears them and reloads the photo.
		if (GoNextFlag)
		{
			GoNextFlag = false;
			if (addSpriteFlag)
			{
				GameObject  gb = NGUITools.AddChild (AddGrid, addSpriteItem);
				gb.name = "Add_Sprite";
				UIEventListener.Get (gb).onClick = SelectDec;
				AddGrid.GetComponent<UIGrid> ().repositionNow = true;

				addSpriteFlag = false;
			}
		} 
		else
		{
			initData ();
		}
	}

	public void initData()
	{
		addNum = 0;
		// Stops one short and keeps the last child, the Add_Sprite button, which inputDataBack and
		// OnEnable append at the end of the grid.
		for(int i=0; i<AddGrid.transform.childCount-1; i++)
		{
			Destroy (AddGrid.transform.GetChild (i).gameObject);
		}
		AddGrid.GetComponent<UIGrid> ().repositionNow = true;

		AddGrid.transform.parent.GetComponent<UIPanel>().clipOffset = new Vector2 (291, 0);
		AddGrid.transform.parent.localPosition = new Vector3 (-290, -240, 0);

		// Starts at 1 and keeps the panel's first child; the decoration labels are added after it.
		for(int i=1; i<DecorationPanel.transform.childCount; i++)
		{
			Destroy (DecorationPanel.transform.GetChild (i).gameObject);
		}
		addItem.Clear ();

		// The photo loads asynchronously, and until it finishes ImageWidth and ImageHeight keep
		// their previous values, 0 on the first run.
		StartCoroutine(LoadTexture (LanralorPublic.printImagePath, ImageTexture));
	}

	//凹进
	void AoJin(GameObject Btn)
	{
		// Writes 0 into LanralorPublic.imageInvert (TuChu writes 1); the pressed label turns white
		// and the other grey, so the two buttons act as a toggle pair.
		LanralorPublic.imageInvert = 0;
		Btn.GetComponentInChildren<UILabel>().color = new Color(1f, 1f, 1f);
		BumpToggle[1].GetComponentInChildren<UILabel>().color = new Color(0.467f, 0.47f, 0.47f);
	}
	//凸出
	void TuChu(GameObject Btn)
	{
		LanralorPublic.imageInvert = 1;
		Btn.GetComponentInChildren<UILabel>().color = new Color(1f, 1f, 1f);
		BumpToggle [0].GetComponentInChildren<UILabel> ().color = new Color (0.467f, 0.47f, 0.47f);
	}

	//delete select
	void delete(GameObject Btn)
	{
		// Unity's Destroy takes effect at the end of the frame, so the child count stays fixed
		// during these loops; addNum is not lowered, so later names stay distinct.
		foreach(GameObject ga in addItem)
		{
			for (int i = 0; i < DecorationPanel.transform.childCount; i++) 
			{
				if(DecorationPanel.transform.GetChild(i).name.Substring(4) == ga.name.Substring(4))
				{
					Destroy (DecorationPanel.transform.GetChild (i).gameObject);
					Destroy (ga);
				}
			}
		}
		addItem.Clear ();
		AddGrid.GetComponent<UIGrid> ().repositionNow = true;
	}

	//输入文字赋值添加
	/// <param name="text1">欢迎语 普通文字.</param>
	/// <param name="text2">数字相册.</param>
	public void inputDataBack(string text1, string text2, int flag)
	{
		GameObject gd = null;
		GameObject go = null;
		GameObject _sprite = null;

		// flag must be 1, 2 or 3, because the steps after the switch use gd, go and _sprite. Cases
		// 1 and 3 size the highlight's width from text1, and case 2 sizes its height from text2.
		switch (flag)
		{
		case 1:
			gd = NGUITools.AddChild (AddGrid, AddItem [0]);
			gd.name = "Add1_Item" + addNum;
			gd.GetComponentInChildren<UILabel> ().text = text1;

			go = NGUITools.AddChild (DecorationPanel, DecItem [0]);
			go.name = "Dec1_Item" + addNum;
			go.GetComponent<UILabel> ().text = text1;
			_sprite = go.transform.GetChild (0).gameObject;

			// The highlight is 25 units wide per character, capped at the image width: 8
			// characters give 200 unless the image is narrower.
			if(text1.Length * 25 < (int)ImageWidth)
			{
				_sprite.GetComponent<UISprite>().width = text1.Length * 25;
			}
			else
			{
				_sprite.GetComponent<UISprite>().width = (int)ImageWidth;
			}

			_sprite.GetComponent<UISprite> ().height = go.GetComponent<UILabel> ().height - 20;
			break;

		case 2:
			gd = NGUITools.AddChild (AddGrid, AddItem [1]);
			gd.name = "Add2_Item" + addNum;
			gd.GetComponentInChildren<UILabel> ().text = text2;

			go = NGUITools.AddChild (DecorationPanel, DecItem [1]);
			go.name = "Dec2_Item" + addNum;
			go.GetComponent<UILabel> ().text = text2;
			_sprite = go.transform.GetChild (0).gameObject;

			_sprite.GetComponent<UISprite> ().width = go.GetComponent<UILabel> ().width - 25;

			// Here the length sets the height instead: 10 characters give 250, capped at the image
			// height.
			if (text2.Length * 25 < (int)ImageHeight)
			{
				_sprite.GetComponent<UISprite>().height = text2.Length * 25;
			}
			else
			{
				_sprite.GetComponent<UISprite>().height = (int)ImageHeight;
			}
			break;

		case 3:
			gd = NGUITools.AddChild (AddGrid, AddItem [2]);
			gd.name = "Add3_Item" + addNum;
			gd.GetComponentInChildren<UILabel> ().text = text1;

			go = NGUITools.AddChild (DecorationPanel, DecItem [2]);
			go.name = "Dec3_Item" + addNum;
			go.GetComponent<UILabel> ().text = text1;
			_sprite = go.transform.GetChild (0).gameObject;

			if(text1.Length * 25 < (int)ImageWidth)
			{
				_sprite.GetComponent<UISprite>().width = text1.Length * 25;
			}
			else
			{
				_sprite.GetComponent<UISprite>().width = (int)ImageWidth;
			}

			_sprite.GetComponent<UISprite>().height = go.GetComponent<UILabel>().height + 24;
			break;
		}

		UIEventListener.Get (gd).onClick = SelectDec;
		go.transform.localPosition = new Vector3 (0, 200, 0);
		// The collider takes the highlight sprite's size.
		_sprite.GetComponent<BoxCollider> ().size = new Vector3 (_sprite.GetComponent<UISprite>().width, _sprite.GetComponent<UISprite>().height, 1);
		go.GetComponent<UILabel> ().width = (int)ImageWidth - 10;
		go.GetComponent<UILabel> ().height = (int)ImageHeight - 10;

		// A fresh Add_Sprite button goes after the new entry, so it stays last in the grid.
		GameObject gameo = NGUITools.AddChild (AddGrid, addSpriteItem);
		gameo.name = "Add_Sprite";
		UIEventListener.Get (gameo).onClick = SelectDec;
		addNum++;
		AddGrid.GetComponent<UIGrid> ().repositionNow = true;

		addSpriteFlag = true;
	}

	//start print
	void print(GameObject Btn)
	{
		// WaitForEndOfFrame in getImageData lets the frame finish rendering before the screen is
		// read.
		LanralorPublic.imagePrintSize = new Vector2 (ImageWidth, ImageHeight);
		StartCoroutine(getImageData (ImageWidth, ImageHeight));
	}

	//改变颜色
	void SelectColor(GameObject Btn)
	{
		//添加文字，改变颜色
		if(addItem.Count>0)
		{
			foreach(GameObject ga in addItem)
			{
				for (int i = 0; i < DecorationPanel.transform.childCount; i++) 
				{
					if(DecorationPanel.transform.GetChild(i).name.Substring(4) == ga.name.Substring(4))
					{
						DecorationPanel.transform.GetChild (i).GetComponent<UILabel> ().color = Btn.GetComponent<UISprite> ().color;
					}
				}
			}
		}
	}

	//enable edit add text/other template
	void SelectDec(GameObject Btn)
	{
		// Any entry except the add button toggles selection, showing or hiding child 0 of the
		// label and child 1 of the entry.
		if(Btn.name != "Add_Sprite")
		{
			GameObject ga = null;

			for (int i = 0; i < DecorationPanel.transform.childCount; i++) 
			{
				// If several labels match, the last one found is used.
				if(DecorationPanel.transform.GetChild(i).name.Substring(4) == Btn.name.Substring(4))
				{
					ga = DecorationPanel.transform.GetChild (i).gameObject;
				}
			}

			if (addItem.Contains (Btn)) 
			{
				NGUITools.SetActive (ga.transform.GetChild(0).gameObject, false);
				NGUITools.SetActive (Btn.transform.GetChild(1).gameObject, false);
				addItem.Remove (Btn);
			} 
			else 
			{
				NGUITools.SetActive (ga.transform.GetChild(0).gameObject, true);
				NGUITools.SetActive (Btn.transform.GetChild(1).gameObject, true);
				addItem.Add (Btn);
			}
		} 
		else
		{
			// The add button removes itself and opens AddTextPage; GoNextFlag makes the next
			// OnEnable keep the current decorations.
			GoNextFlag = true;
			addSpriteFlag = true;
			Destroy (Btn);
			AndroidBack.nextScene (AddTextPage);
		}
	}

	IEnumerator LoadTexture(string imagePath, GameObject txt)
	{
		WWW www = new WWW (imagePath);
		yield return www;

		UITexture ut = txt.GetComponent<UITexture> ();
		Texture2D image = www.texture;
		Debug.Log ("====="+"Screen" +"===="+Screen.width + "=="+Screen.height);
		Debug.Log (image.width + "====" + image.height);

		// Pixel size of the image; after MakePixelPerfect the widget has the same size, and
		// getImageData uses these values as the photo's size in UI units.
		ImageWidth = image.width;
		ImageHeight = image.height;

		ut.mainTexture = image;
		ut.MakePixelPerfect ();
		LanralorPublic.printImage = txt;
	}

	IEnumerator getImageData(float imageWidth, float imageHeight)
	{
		yield return new WaitForEndOfFrame ();
		Camera curcam = UICamera.currentCamera;
		Vector3 zz = ImageTexture.transform.localPosition;
		// Corners in the parent's local space, treating localPosition as the photo's centre, with
		// the 1 and 2 offsets as given.
		Vector3 zlt = new Vector3 (zz.x - imageWidth / 2 + 1, zz.y + imageHeight / 2, 0);
		Vector3 zrd = new Vector3 (zz.x + imageWidth / 2, zz.y - imageHeight / 2 + 2, 0);
		/**相对UI画板位置**/
		Vector3 Wzlt = ImageTexture.transform.parent.TransformPoint (zlt);
		Vector3 Wzrd = ImageTexture.transform.parent.TransformPoint (zrd);
		/**UI Rect的三D世界位置**/
		Vector3 Sbox_lt = curcam.WorldToScreenPoint (Wzlt);
		Vector3 Sbox_rd = curcam.WorldToScreenPoint (Wzrd);
		/**屏幕位置**/
		float Te_W = Sbox_rd.x - Sbox_lt.x;
		float Te_H = Sbox_lt.y - Sbox_rd.y;
		// Reduces to Sbox_rd.y, the bottom edge: corners (100, 700) and (500, 300) give the rect
		// (100, 300, 400, 400).
		float o = Screen.height - (Screen.height - Sbox_rd.y);

		Rect rect = new Rect (Sbox_lt.x, o, Te_W, Te_H);
		byte[] screenImage = LanralorPublic.ScreenImageFree (rect);
		// Written as screenImage.png in the persistent data folder, replacing any earlier file of
		// that name.
		File.WriteAllBytes (Application.persistentDataPath + "/screenImage.png", screenImage);
		LanralorPublic.imagePrintData = screenImage;
		AndroidBack.nextScene (SelectParPhoto);
	}
}
