using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;

[Serializable]
public class testJS : MonoBehaviour
{
	public GameObject photo;

	public GameObject Get;

	private Texture2D te;

	private Texture2D Gette;

	private float _height;

	private float _width;

	private Array modG = new Array();

	private Array ModArr = new Array();

	private Array poinArr = new Array();

	private Array colorArr = new Array();

	private Array RxArr = new Array();

	private Array EndArr = new Array();

	private Array EndxlArr = new Array();

	private Array PadArr = new Array();

	private Array All_Arr = new Array();

	private Array Non_edge_Arr = new Array();

	private Array new_l = new Array();

	private Array Re_Arr = new Array();

	private Vector3 starPoint = new Vector3(-1000f, -1000f, -1000f);

	private Vector3 endPoint = new Vector3(-1000f, -1000f, -1000f);

	private Vector3 eePoint = new Vector3(-1000f, -1000f, -1000f);

	private Vector3[] builtinArray;

	private Vector3[] xlArray;

	private bool find;

	private Vector3 stapoin;

	private Vector3 scopoin;

	private Vector3 first_p;

	private Vector3 A_Vector;

	private Vector3 B_Vector;

	private Vector3 C_Vector;

	private int A_id;

	private int B_id;

	private int C_id;

	private int D_id;

	private Vector3 sta_P;

	private Array N_Arr = new Array();

	private Array Transit_Arr = new Array();

	private Array N_P = new Array();

	private Array id_Arr = new Array();

	private bool boofast = true;

	private int Di_id;

	private bool out_boo;

	private Array ModArr_a = new Array();

	public int pli;

	private int rt = -1;

	private int rz = -1;

	private int rd = -1;

	private int lt = -1;

	private int lz = -1;

	private int ld = -1;

	private int zt = -1;

	private int zd = -1;

	private int uum;

	private Array ids = new Array();

	private int cs = 1;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnEnable()
	{
		var fileName = RuntimeServices.op_Addition(Application.dataPath, "/3c.png");
		StartCoroutine_Auto(GetImage(fileName, photo, Get));
	}

	public virtual void OnClick()
	{
	}

	public virtual System.Collections.IEnumerator GetImage(string fileName, GameObject Gb, GameObject Getb)
	{
		var www = new WWW(RuntimeServices.op_Addition("file://", fileName));
		do
		{
			yield return null;
		} while (!www.isDone);
		// Yielding the WWW makes the coroutine wait until the file has finished loading before
		// texture is read.
		yield return www;
		te = www.texture;
		Gette = www.texture;
		((UIWidget)Getb.GetComponent(typeof(UITexture))).SetDimensions(te.width, te.height);
		_height = te.height;
		_width = te.width;
		((UITexture)Gb.GetComponent(typeof(UITexture))).mainTexture = te;
		GetGaryImage(yuan: Gette, Gbm: Getb);
	}

	public virtual void GetGaryImage(Texture2D yuan, GameObject Gbm)
	{
		var vector3 = Gbm.transform.localPosition;
		// _width and _height must already be set by GetImage before this runs.
		var vector = new Vector3(x: vector3.x - _width / 2, y: vector3.y - _height / 2, z: vector3.z);
		var vector2 = vector;
		for (var i = 0; i < yuan.height; i++)
			for (var j = 0; j < yuan.width; j++)
				if (!(yuan.GetPixel(j, i).grayscale <= 0.7f))
				{
					yuan.SetPixel(x: j, y: i, color: new Color(0f, 0f, 0f, 0f));
					colorArr.Add(0);
				}
				else
				{
					yuan.SetPixel(x: j, y: i, color: new Color(0f, 0.3f, 0f, 1f));
					// Points are in local UI units, offset so that pixel (0,0) sits at the
					// widget's bottom-left corner, assuming the widget is centred on its position.
					// For example, a 100×80 image at (0,0) maps pixel (0,0) to (-50,-40).
					All_Arr.Add(new Vector3(x: vector2.x + j, y: vector2.y + i, z: vector2.z));
					colorArr.Add(1);
				}

		print("//////////********************/////////////");
		print(RuntimeServices.op_Addition("All_Arr.length====", All_Arr.length));
		yuan.Apply();
		((UITexture)Gbm.GetComponent(typeof(UITexture))).mainTexture = yuan;
		((UITexture)Gbm.GetComponent(typeof(UITexture))).MakePixelPerfect();
		GetData(Texa: yuan, Gbma: Gbm, av: vector2);
	}

	public virtual void GetData(Texture2D Texa, GameObject Gbma, Vector3 av)
	{
		var color = new Color();
		var color2 = new Color();
		var color3 = new Color();
		var color4 = new Color();
		var color5 = new Color();
		var num = 0;
		var k = 0;
		int l;
		for (; k < Texa.height; k++)
		{
			l = 0;
			for (; l < Texa.width; l++)
				if (k != 0 && l != 0 && k != Texa.height && l != Texa.width)
				{
					color = Texa.GetPixel(l - 1, k);
					color2 = Texa.GetPixel(l + 1, k);
					color3 = Texa.GetPixel(l, k + 1);
					color4 = Texa.GetPixel(l, k - 1);
					color5 = Texa.GetPixel(l, k);
					if (color5.a != 0)
						if (color.a == 0 || color2.a == 0 || color3.a == 0 || color4.a == 0)
						{
							num++;
							PadArr.Add(new Vector3(x: av.x + l, y: av.y + k, z: av.z));
						}
						else
						{
							Texa.SetPixel(x: l, y: k, color: new Color(0f, 1f, 0f, 1f));
							Non_edge_Arr.Add(new Vector3(x: av.x + l, y: av.y + k, z: av.z));
						}
				}
		}

		var array = new Array();
		k = 0;
		for (; k < Texa.height; k++)
		{
			l = 0;
			for (; l < Texa.width; l++)
				if (k != 0 && l != 0 && k != Texa.height && l != Texa.width)
				{
					color = Texa.GetPixel(l - 1, k);
					color2 = Texa.GetPixel(l + 1, k);
					color3 = Texa.GetPixel(l, k + 1);
					color4 = Texa.GetPixel(l, k - 1);
					color5 = Texa.GetPixel(l, k);
					if (color5.a != 0)
						if (color.a == 0 || color2.a == 0 || color3.a == 0 || color4.a == 0)
							if (color.a == 0 && color2.a == 0 || color3.a == 0 && color4.a == 0)
								if (color.g != 1f && color2.g != 1f && color3.g != 1f && color4.g != 1f)
								{
									Texa.SetPixel(x: l, y: k, color: new Color(1f, 0f, 1f, 1f));
									array.Add(new Vector3(x: av.x + l, y: av.y + k, z: av.z));
								}
				}
		}

		print(RuntimeServices.op_Addition("cut_Eorr_P===", array));
		print(RuntimeServices.op_Addition("PadArr.length=11=", PadArr.length));
		for (var m = 0; m < array.length; m++)
		{
			// num starts as the number of outline pixels. This subtracts one for each
			// one-pixel-wide pixel found in the second pass, so num matches PadArr after those
			// pixels are removed.
			num--;
			for (var n = 0; n < PadArr.length; n++)
				if (RuntimeServices.EqualityOperator(array[m], PadArr[n]))
				{
					print(RuntimeServices.op_Addition("aaaa===", PadArr[n]));
					// RemoveAt inside the forward loop shifts the next element into index n, and
					// the loop then skips that element. A duplicate that sits directly after a
					// match therefore stays in PadArr.
					PadArr.RemoveAt(n);
				}
		}

		Texa.Apply();
		((UITexture)Gbma.GetComponent(typeof(UITexture))).mainTexture = Texa;
		((UITexture)Gbma.GetComponent(typeof(UITexture))).MakePixelPerfect();
		drawMesh(Tex: Texa, DraG: Gbma, zs: num);
	}

	public virtual void drawMesh(Texture2D Tex, GameObject DraG, int zs)
	{
		var meshFilter = (MeshFilter)DraG.GetComponent(typeof(MeshFilter));
		var mesh = meshFilter.mesh;
		// zs is the outline count from GetData. The vertex and triangle arrays are sized here
		// (zs-2 triangles, as for a fan) but are not filled.
		var vertices = new Vector3[zs];
		var num = zs - 2;
		var array = new int[num * 3];
		print(RuntimeServices.op_Addition("triangles===", num * 3));
		print(RuntimeServices.op_Addition("vertices===", vertices.Length));
		// Index 5 is read here, so PadArr must have at least six points, or the read fails.
		print(RuntimeServices.op_Addition("PadArr[0]==", PadArr[0]));
		print(RuntimeServices.op_Addition("PadArr[1]==", PadArr[1]));
		print(RuntimeServices.op_Addition("PadArr[3]==", PadArr[3]));
		print(RuntimeServices.op_Addition("PadArr[5]==", PadArr[5]));
		print(RuntimeServices.op_Addition("PadArr.length=2222==", PadArr.length));
		sta_P = (Vector3)PadArr[0];
		// Removing the seed point from PadArr before tracing stops Find_N from returning it as its
		// own neighbour.
		PadArr.RemoveAt(0);
		Re_Arr.Add(sta_P);
		boofast = true;
		print(RuntimeServices.op_Addition("PadArr===aa===", PadArr));
		new_Re();
		print(RuntimeServices.op_Addition("PadArr===bb===", PadArr));
		print(RuntimeServices.op_Addition("Re_Arr======", Re_Arr));
		print(RuntimeServices.op_Addition("ModArr_a.length===", ModArr_a.length));
	}

	public virtual void add(Vector3 fd, int id)
	{
		sta_P = fd;
		PadArr.RemoveAt(id);
		Re_Arr.Add(fd);
	}

	public virtual void Counter_jc(int Con_id, Array kc, Array _id)
	{
		var num = Con_id;
		var con_Id = Con_id;
		// Counter_jc scans the eight neighbour directions starting at Con_id and wrapping with num
		// % 8, so a start of 8 checks direction 0 first and 12 checks direction 4 first. The first
		// candidate found in that order is taken.
		for (; num < con_Id + 8; num++)
		{
			var num2 = num % 8;
			for (var i = 0; i < kc.length; i++)
			{
				var vector = (Vector3)kc[i];
				var num3 = RuntimeServices.UnboxInt32(_id[i]);
				var text = RuntimeServices.op_Addition(num2, string.Empty);
				if (text == "0")
				{
					if (!(sta_P.x <= vector.x) && sta_P.y == vector.y)
					{
						// Each direction stores Di_id as its own number plus 8 after wrapping
						// (0→12, 4→8), so the next scan starts from the side opposite the
						// direction just moved in.
						Di_id = 12;
						// num3 is the point's index in PadArr as recorded by Find_N. It is used
						// straight away by RemoveAt, before PadArr changes again.
						add(fd: vector, id: num3);
						return;
					}
				}
				else if (text == "1")
				{
					if (!(sta_P.x <= vector.x) && !(sta_P.y <= vector.y))
					{
						Di_id = 13;
						add(fd: vector, id: num3);
						return;
					}
				}
				else if (text == "2")
				{
					if (sta_P.x == vector.x && !(sta_P.y <= vector.y))
					{
						Di_id = 14;
						add(fd: vector, id: num3);
						return;
					}
				}
				else if (text == "3")
				{
					if (!(sta_P.x >= vector.x) && !(sta_P.y <= vector.y))
					{
						Di_id = 15;
						add(fd: vector, id: num3);
						return;
					}
				}
				else if (text == "4")
				{
					if (!(sta_P.x >= vector.x) && sta_P.y == vector.y)
					{
						Di_id = 8;
						add(fd: vector, id: num3);
						return;
					}
				}
				else if (text == "5")
				{
					if (!(sta_P.x >= vector.x) && !(sta_P.y >= vector.y))
					{
						Di_id = 9;
						add(fd: vector, id: num3);
						return;
					}
				}
				else if (text == "6")
				{
					if (sta_P.x == vector.x && !(sta_P.y >= vector.y))
					{
						Di_id = 10;
						add(fd: vector, id: num3);
						return;
					}
				}
				else if (text == "7" && !(sta_P.x <= vector.x) && !(sta_P.y >= vector.y))
				{
					Di_id = 11;
					add(fd: vector, id: num3);
					return;
				}
			}
		}
	}

	public virtual Array Find_N(Vector3 Sta_p)
	{
		Transit_Arr.Clear();
		id_Arr.Clear();
		for (var i = 0; i < PadArr.length; i++)
		{
			var vector = (Vector3)PadArr[i];
			// This is the squared distance, so a value of 2 or less matches the 8 neighbours: 1
			// for a straight step and 2 for a diagonal step. A point at (2,0) gives 4 and is
			// excluded.
			var num = (Sta_p.x - vector.x) * (Sta_p.x - vector.x) + (Sta_p.y - vector.y) *
				(Sta_p.y - vector.y);
			if (!(num > 2))
			{
				Transit_Arr.Add(vector);
				id_Arr.Add(i);
			}
		}

		if (Transit_Arr.length == 0)
		{
			print("--------jinru------ssss-------");
			// When no neighbour is left, the next chain starts over from direction 0
			// (Counter_jc(8)) rather than from the last Di_id.
			boofast = true;
		}

		return Transit_Arr;
	}

	/// <summary>
	/// new_Re recurses once for every remaining outline point, so the recursion depth grows with
	/// the length of the outline. It stops only when PadArr is empty.
	/// </summary>
	public virtual void new_Re()
	{
		if (PadArr.length <= 0)
			return;
		N_P = Find_N(Sta_p: sta_P);
		if (N_P.length != 0)
		{
			// The first step of every chain uses a fixed start direction, and every later step
			// continues from Di_id, which the previous step set.
			if (boofast)
			{
				boofast = false;
				Counter_jc(8, N_P, id_Arr);
			}
			else
			{
				Counter_jc(Di_id, N_P, id_Arr);
			}
		}
		else
		{
			print("--------jinru-------------");
			print(RuntimeServices.op_Addition("Re_Arr====ysq=====", Re_Arr));
			// The finished chain is kept in ModArr_a and the next one starts in a new Array.
			ModArr_a.Add(Re_Arr);
			for (var i = 0; i < ModArr_a.length; i++)
				print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(
					RuntimeServices.op_Addition("ModArr_a---", i), "---====="), ModArr_a[i]));
			Re_Arr = new Array();
			// A dead end closes the current chain. The next chain starts from whichever outline
			// point is now first in PadArr.
			sta_P = (Vector3)PadArr[0];
			PadArr.RemoveAt(0);
			Re_Arr.Add(sta_P);
		}

		new_Re();
	}

	public virtual void One_mesh()
	{
		var flag = true;
		// Range(int,int) excludes the upper bound, so the last point in PadArr is never picked.
		// PadArr needs at least four points for three distinct indices to exist.
		A_id = UnityEngine.Random.Range(0, PadArr.length - 1);
		while (true)
		{
			B_id = UnityEngine.Random.Range(0, PadArr.length - 1);
			C_id = UnityEngine.Random.Range(0, PadArr.length - 1);
			if (B_id != A_id && B_id != C_id && A_id != C_id)
			{
				var belongs = is_Belong(GetLine_Piont((Vector3)PadArr[A_id], (Vector3)PadArr[B_id]));
				if (belongs)
					belongs = is_Belong(GetLine_Piont((Vector3)PadArr[B_id], (Vector3)PadArr[C_id]));
				if (belongs)
					belongs = is_Belong(GetLine_Piont((Vector3)PadArr[A_id], (Vector3)PadArr[C_id]));
				// The triangle is accepted only when the pixels along all three edges are in
				// All_Arr, meaning every sampled edge point lies on the shape.
				flag = !belongs;
			}

			if (!flag)
				break;
		}

		A_Vector = (Vector3)PadArr[A_id];
		B_Vector = (Vector3)PadArr[B_id];
		C_Vector = (Vector3)PadArr[C_id];
		Cutout(A_Vector, B_Vector, C_Vector);
		new_l.Add(A_Vector);
		new_l.Add(B_Vector);
		new_l.Add(C_Vector);
		var array = new Array();
		array.Clear();
		array.Add(A_id);
		array.Add(B_id);
		array.Add(C_id);
		// The indices are removed from largest to smallest so that each RemoveAt does not shift
		// the indices still waiting to be removed.
		array.Sort();
		array.Reverse();
		for (var i = 0; i < array.length; i++)
			PadArr.RemoveAt(RuntimeServices.UnboxInt32(array[i]));
		while (true)
		{
			D_id = UnityEngine.Random.Range(0, PadArr.length - 1);
			if (!flag)
				break;
		}
	}

	public virtual void Cutout(Vector3 A, Vector3 B, Vector3 C)
	{
		float num;
		float num2;
		// These are the slope and intercept of line AB. If A.x equals B.x the slope is infinite or
		// NaN, and the comparisons below give no useful result.
		num = (A.y - B.y) / (A.x - B.x);
		num2 = A.y - num * A.x;
		float num3;
		float num4;
		num3 = (B.y - C.y) / (B.x - C.x);
		num4 = B.y - num3 * B.x;
		float num5;
		float num6;
		num5 = (A.y - C.y) / (A.x - C.x);
		num6 = C.y - num5 * C.x;
		var num7 = 0;
		var vector = default(Vector3);
		// Which side of AB the point C lies on decides which half-plane tests define the
		// triangle's inside.
		if (!(C.y <= num * C.x + num2))
		{
			num7 = 0;
			for (; num7 < All_Arr.length; num7++)
			{
				vector = (Vector3)All_Arr[num7];
				if (!(vector.y <= num * vector.x + num2) && !(vector.y >= num3 * vector.x + num4) &&
				    !(vector.y >= num5 * vector.x + num6))
					All_Arr.RemoveAt(num7--);
			}
		}
		else
		{
			num7 = 0;
			for (; num7 < All_Arr.length; num7++)
			{
				vector = (Vector3)All_Arr[num7];
				if (!(vector.y >= num * vector.x + num2) && !(vector.y <= num3 * vector.x + num4) &&
				    !(vector.y <= num5 * vector.x + num6))
					All_Arr.RemoveAt(num7--);
			}
		}
	}

	public virtual int Range_GetPiont(Array Ar)
	{
		var result = default(int);
		UnityEngine.Random.Range(0, Ar.length - 1);
		return result;
	}

	public virtual Array GetLine_Piont(Vector3 A, Vector3 B)
	{
		float num;
		float num2;
		var array = new Array();
		// This samples one point per integer x between A and B, with the upper end excluded, on
		// the line y = num*x + num2 truncated to an int. A vertical segment yields no points, so
		// is_Belong returns true for it.
		num = (A.y - B.y) / (A.x - B.x);
		num2 = A.y - num * A.x;
		if (!(A.x <= B.x))
			for (var i = (int)B.x; i < A.x; i++)
			{
				var num3 = (int)(num * i + num2);
				array.Add(new Vector3(x: i, y: num3, z: A.z));
			}
		else
			for (var i = (int)A.x; i < B.x; i++)
			{
				var num3 = (int)(num * i + num2);
				array.Add(new Vector3(x: i, y: num3, z: A.z));
			}

		return array;
	}

	public virtual bool is_Belong(Array is_arr)
	{
		var result = true;
		for (var i = 0; i < is_arr.length; i++)
		{
			var db = (Vector3)is_arr[i];
			if (!is_to(db))
			{
				result = false;
				break;
			}
		}

		return result;
	}

	public virtual bool is_to(Vector3 db)
	{
		var result = false;
		for (var i = 0; i < All_Arr.length; i++)
		{
			var vector = (Vector3)All_Arr[i];
			// The match is exact on all three coordinates, so points from GetLine_Piont match only
			// if their truncated y and their z equal stored values exactly.
			if (!(vector.x == db.x) || !(vector.y == db.y) || !(vector.z == db.z))
				continue;
			result = true;
			break;
		}

		return result;
	}

	public virtual void nearPointv()
	{
		RxArr.Add(poinArr[0]);
		stapoin = (Vector3)poinArr[0];
		poinArr.RemoveAt(0);
		builtinArray = (Vector3[])poinArr.ToBuiltin(typeof(Vector3));
		var flag = false;
		for (var i = 0; i < builtinArray.Length; i++)
		{
			var x = builtinArray[i].x;
			var y = builtinArray[i].y;
			// The horizontal pass links points that share a y value and differ by exactly 1 in x,
			// which builds horizontal runs of pixels.
			if (stapoin.y != y || Mathf.Abs(stapoin.x - x) != 1)
				continue;
			flag = true;
			scopoin = builtinArray[i];
			poinArr.RemoveAt(i);
			break;
		}

		if (flag)
		{
			if (poinArr.length > 0)
				ScoundT();
		}
		else if (poinArr.length > 1)
		{
			nearPointv();
		}
		else if (poinArr.length == 1)
		{
			RxArr.Add(poinArr[0]);
			poinArr.RemoveAt(0);
		}
	}

	public virtual void ScoundT()
	{
		builtinArray = (Vector3[])poinArr.ToBuiltin(typeof(Vector3));
		var flag = false;
		for (var i = 0; i < builtinArray.Length; i++)
		{
			var x = builtinArray[i].x;
			var y = builtinArray[i].y;
			if (scopoin.y != y || Mathf.Abs(scopoin.x - x) != 1)
				continue;
			flag = true;
			scopoin = builtinArray[i];
			poinArr.RemoveAt(i);
			break;
		}

		if (flag)
		{
			if (poinArr.length > 0)
				ScoundT();
		}
		else
		{
			// Only the start and end of a run go into RxArr. The end is added only when the run
			// spans more than one pixel from its start.
			if (!(Mathf.Abs(scopoin.x - stapoin.x) <= 1))
				RxArr.Add(scopoin);
			if (poinArr.length > 1)
				nearPointv();
			else if (poinArr.length == 1)
			{
				RxArr.Add(poinArr[0]);
				poinArr.RemoveAt(0);
			}
		}
	}

	public virtual void nearPointl()
	{
		EndArr.Add(RxArr[0]);
		stapoin = (Vector3)RxArr[0];
		RxArr.RemoveAt(0);
		builtinArray = (Vector3[])RxArr.ToBuiltin(typeof(Vector3));
		var flag = false;
		for (var i = 0; i < builtinArray.Length; i++)
		{
			var x = builtinArray[i].x;
			var y = builtinArray[i].y;
			// This is the vertical counterpart of nearPointv. It links points that share x and
			// differ by 1 in y, and it reads from RxArr.
			if (stapoin.x != x || Mathf.Abs(stapoin.y - y) != 1)
				continue;
			flag = true;
			scopoin = builtinArray[i];
			RxArr.RemoveAt(i);
			break;
		}

		if (flag)
		{
			if (RxArr.length > 0)
				ScoundTl();
		}
		else if (RxArr.length > 1)
		{
			nearPointl();
		}
		else if (RxArr.length == 1)
		{
			EndArr.Add(RxArr[0]);
			RxArr.RemoveAt(0);
		}
	}

	public virtual void ScoundTl()
	{
		builtinArray = (Vector3[])RxArr.ToBuiltin(typeof(Vector3));
		var flag = false;
		for (var i = 0; i < builtinArray.Length; i++)
		{
			var x = builtinArray[i].x;
			var y = builtinArray[i].y;
			if (scopoin.x != x || Mathf.Abs(scopoin.y - y) != 1)
				continue;
			flag = true;
			scopoin = builtinArray[i];
			RxArr.RemoveAt(i);
			break;
		}

		if (flag)
		{
			if (RxArr.length > 0)
				ScoundTl();
		}
		else
		{
			if (!(Mathf.Abs(scopoin.y - stapoin.y) <= 1))
				EndArr.Add(scopoin);
			if (RxArr.length > 1)
				nearPointl();
			else if (RxArr.length == 1)
			{
				EndArr.Add(RxArr[0]);
				RxArr.RemoveAt(0);
			}
		}
	}

	public virtual void Serialization()
	{
		float num = 0;
		int num2;
		num2 = default(int);
		xlArray = (Vector3[])EndArr.ToBuiltin(typeof(Vector3));
		var num3 = 0;
		for (; num3 < xlArray.Length; num3++)
		{
			var x = xlArray[num3].x;
			var y = xlArray[num3].y;
			// This finds the point nearest to stapoin. A distance of 0 is treated as "not set
			// yet", so a duplicate of stapoin resets the search from that point.
			var num4 = Mathf.Sqrt((stapoin.x - x) * (stapoin.x - x) + (stapoin.y - y) * (stapoin.y - y));
			if (num != 0)
			{
				if (!(num4 >= num))
				{
					num = num4;
					num2 = num3;
				}
			}
			else
			{
				num = num4;
				num2 = num3;
			}
		}

		// This orders EndArr by repeatedly moving to the nearest unvisited point. The recursion
		// depth equals the number of points.
		EndxlArr.Add(EndArr[num2]);
		stapoin = (Vector3)EndArr[num2];
		EndArr.RemoveAt(num2);
		if (EndArr.length > 0)
			Serialization();
	}

	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(10f, 10f, 100f, 40f), "随机数"))
			print(RuntimeServices.op_Addition("====", UnityEngine.Random.Range(0, 3)));
	}

	public virtual void Recursive()
	{
		if (poinArr.length > 0)
		{
			// starPoint equal to eePoint is the "no chain open" marker. In that case a new chain
			// is seeded from poinArr[0].
			if (starPoint != eePoint)
			{
				builtinArray = (Vector3[])poinArr.ToBuiltin(typeof(Vector3));
			}
			else
			{
				print(RuntimeServices.op_Addition("cs==", cs));
				cs++;
				starPoint = (Vector3)poinArr[0];
				poinArr.RemoveAt(0);
				builtinArray = (Vector3[])poinArr.ToBuiltin(typeof(Vector3));
				print(RuntimeServices.op_Addition("buil.length==", builtinArray.Length));
				ModArr.Add(starPoint);
			}

			find = false;
			for (var i = 0; i < builtinArray.Length; i++)
			{
				var num = builtinArray[i];
				// These are the 8 neighbours: l* is x-1, r* is x+1, z* is the same x, and t/z/d
				// are y+1, same y and y-1. Their indices refer to builtinArray, which matches
				// poinArr only until something is removed.
				var vector = new Vector3(x: starPoint.x - 1, y: starPoint.y + 1, z: starPoint.z);
				var vector2 = new Vector3(x: starPoint.x - 1, y: starPoint.y, z: starPoint.z);
				var vector3 = new Vector3(x: starPoint.x - 1, y: starPoint.y - 1, z: starPoint.z);
				var vector4 = new Vector3(x: starPoint.x + 1, y: starPoint.y + 1, z: starPoint.z);
				var vector5 = new Vector3(x: starPoint.x + 1, y: starPoint.y, z: starPoint.z);
				var vector6 = new Vector3(x: starPoint.x + 1, y: starPoint.y - 1, z: starPoint.z);
				var vector7 = new Vector3(x: starPoint.x, y: starPoint.y + 1, z: starPoint.z);
				var vector8 = new Vector3(x: starPoint.x, y: starPoint.y - 1, z: starPoint.z);
				if (num == vector)
				{
					lt = i;
					ids.Add(i);
				}
				else if (num == vector2)
				{
					lz = i;
					ids.Add(i);
				}
				else if (num == vector3)
				{
					ld = i;
					ids.Add(i);
				}
				else if (num == vector4)
				{
					rt = i;
					ids.Add(i);
				}
				else if (num == vector5)
				{
					rz = i;
					ids.Add(i);
				}
				else if (num == vector6)
				{
					rd = i;
					ids.Add(i);
				}
				else if (num == vector7)
				{
					zt = i;
					ids.Add(i);
				}
				else if (num == vector8)
				{
					zd = i;
					ids.Add(i);
				}
			}

			if (ids.length == 1)
			{
				ModArr.Add(builtinArray[RuntimeServices.UnboxInt32(ids[0])]);
				endPoint = starPoint;
				starPoint = builtinArray[RuntimeServices.UnboxInt32(ids[0])];
				poinArr.RemoveAt(RuntimeServices.UnboxInt32(ids[0]));
				find = true;
			}
			else if (ids.length > 1)
			{
				// When there are several neighbours, the order of preference depends on the
				// direction from endPoint (the previous point) to starPoint. This keeps the walk
				// turning consistently around the outline.
				if (endPoint == eePoint)
				{
					if (rz != -1)
					{
						print(RuntimeServices.op_Addition("rz=====", rz));
						setarr(rz);
					}
					else if (rt != -1)
					{
						setarr(rt);
					}
					else if (zt != -1)
					{
						setarr(zt);
					}
					else if (lt != -1)
					{
						setarr(lt);
					}
				}
				else if (!(endPoint.x >= starPoint.x))
				{
					if (!(endPoint.y >= starPoint.y))
					{
						if (ld != -1)
						{
							setarr(ld);
						}
						else if (zd != -1)
						{
							setarr(zd);
						}
						else if (rd != -1)
						{
							setarr(rd);
						}
						else if (rz != -1)
						{
							setarr(rz);
						}
						else if (rt != -1)
						{
							setarr(rt);
						}
						else if (zt != -1)
						{
							setarr(zt);
						}
						else if (lt != -1)
						{
							setarr(lt);
						}
						else if (lz != -1)
						{
							setarr(lz);
						}
					}
					else if (endPoint.y == starPoint.y)
					{
						if (lz != -1)
						{
							setarr(lz);
						}
						else if (ld != -1)
						{
							setarr(ld);
						}
						else if (zd != -1)
						{
							setarr(zd);
						}
						else if (rd != -1)
						{
							setarr(rd);
						}
						else if (rz != -1)
						{
							setarr(rz);
						}
						else if (rt != -1)
						{
							setarr(rt);
						}
						else if (zt != -1)
						{
							setarr(zt);
						}
						else if (lt != -1)
						{
							setarr(lt);
						}
					}
					else if (lt != -1)
					{
						setarr(lt);
					}
					else if (zd != -1)
					{
						setarr(zd);
					}
					else if (rd != -1)
					{
						setarr(rd);
					}
					else if (rz != -1)
					{
						setarr(rz);
					}
					else if (rt != -1)
					{
						setarr(rt);
					}
					else if (zt != -1)
					{
						setarr(zt);
					}
					else if (lt != -1)
					{
						setarr(lt);
					}
					else if (lz != -1)
					{
						setarr(lz);
					}
				}
				else if (!(endPoint.x <= starPoint.x))
				{
					if (!(endPoint.y >= starPoint.y))
					{
						if (ld != -1)
						{
							setarr(ld);
						}
						else if (zd != -1)
						{
							setarr(zd);
						}
						else if (rd != -1)
						{
							setarr(rd);
						}
						else if (rz != -1)
						{
							setarr(rz);
						}
						else if (rt != -1)
						{
							setarr(rt);
						}
						else if (zt != -1)
						{
							setarr(zt);
						}
						else if (lt != -1)
						{
							setarr(lt);
						}
						else if (lz != -1)
						{
							setarr(lz);
						}
					}
					else if (endPoint.y == starPoint.y)
					{
						if (rz != -1)
						{
							setarr(rz);
						}
						else if (rt != -1)
						{
							setarr(rt);
						}
						else if (zt != -1)
						{
							setarr(zt);
						}
						else if (lt != -1)
						{
							setarr(lt);
						}
						else if (lz != -1)
						{
							setarr(lz);
						}
						else if (ld != -1)
						{
							setarr(ld);
						}
						else if (zd != -1)
						{
							setarr(zd);
						}
						else if (rd != -1)
						{
							setarr(rd);
						}
					}
					else if (rt != -1)
					{
						setarr(rt);
					}
					else if (zt != -1)
					{
						setarr(zt);
					}
					else if (lt != -1)
					{
						setarr(lt);
					}
					else if (lz != -1)
					{
						setarr(lz);
					}
					else if (ld != -1)
					{
						setarr(ld);
					}
					else if (zd != -1)
					{
						setarr(zd);
					}
					else if (rd != -1)
					{
						setarr(rd);
					}
					else if (rz != -1)
					{
						setarr(rz);
					}
				}
				else if (!(endPoint.y <= starPoint.y))
				{
					if (zt != -1)
					{
						setarr(zt);
					}
					else if (lt != -1)
					{
						setarr(lt);
					}
					else if (lz != -1)
					{
						setarr(lz);
					}
					else if (ld != -1)
					{
						setarr(ld);
					}
					else if (zd != -1)
					{
						setarr(zd);
					}
					else if (rd != -1)
					{
						setarr(rd);
					}
					else if (rz != -1)
					{
						setarr(rz);
					}
					else if (rt != -1)
					{
						setarr(rt);
					}
				}
				else if (!(endPoint.y >= starPoint.y))
				{
					if (zd != -1)
					{
						setarr(zd);
					}
					else if (rd != -1)
					{
						setarr(rd);
					}
					else if (rz != -1)
					{
						setarr(rz);
					}
					else if (rt != -1)
					{
						setarr(rt);
					}
					else if (zt != -1)
					{
						setarr(zt);
					}
					else if (lt != -1)
					{
						setarr(lt);
					}
					else if (lz != -1)
					{
						setarr(lz);
					}
					else if (ld != -1)
					{
						setarr(ld);
					}
				}
			}

			// The direction indices must be reset to -1 before the next step, because the branches
			// above treat -1 as "no neighbour in that direction".
			re_zreo();
			if (find)
			{
				Recursive();
			}
			else
			{
				print(RuntimeServices.op_Addition("ModArr.length====", ModArr.length));
				print(RuntimeServices.op_Addition("ModArr.aa====", ModArr));
				// The finished chain is kept in modG and the next one starts in a new Array.
				modG.Add(ModArr);
				ModArr = new Array();
				starPoint = eePoint;
				endPoint = eePoint;
				Recursive();
			}
		}
		else if (ModArr.length > 0)
		{
			print(RuntimeServices.op_Addition("ModArr.length_mo====", ModArr.length));
			print(RuntimeServices.op_Addition("ModArr.aa_mo====", ModArr));
			modG.Add(ModArr);
			ModArr = new Array();
			starPoint = eePoint;
			endPoint = eePoint;
		}
	}

	public virtual void re_zreo()
	{
		ids.Clear();
		rt = -1;
		rz = -1;
		rd = -1;
		lt = -1;
		lz = -1;
		ld = -1;
		zt = -1;
		zd = -1;
	}

	/// <summary>
	/// p indexes builtinArray, which was copied from poinArr before any removal in this step. So
	/// RemoveAt(p) removes the same point from poinArr.
	/// </summary>
	public virtual void setarr(int p)
	{
		endPoint = starPoint;
		starPoint = builtinArray[p];
		ModArr.Add(starPoint);
		poinArr.RemoveAt(p);
		find = true;
	}

	public virtual void Main()
	{
	}
}
