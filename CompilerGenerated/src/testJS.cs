/*
 * Loads a PNG from the application's data folder, keeps its dark pixels and extracts their outline
 * as point lists. GetImage hands the loaded texture to GetGaryImage, which clears bright pixels
 * and records the rest in All_Arr. GetData then sorts the kept pixels into outline (PadArr) and
 * interior, drops one-pixel-thick parts and calls drawMesh, which walks PadArr into chains of
 * touching points through new_Re, Find_N and Counter_jc. Every step works on the component's
 * shared fields, so each one reads lists that the one before it filled. Recursive, the nearPoint
 * and ScoundT pairs, Serialization and One_mesh with Cutout walk poinArr, RxArr, EndArr, PadArr
 * and All_Arr in the same shared-state way.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;

[Serializable]
public class testJS : MonoBehaviour
{
	/// <summary>
	/// Shows the texture as loaded; GetImage puts it on this object's UITexture.
	/// </summary>
	public GameObject photo;

	/// <summary>
	/// Receives the processed texture. Its local position anchors all pixel coordinates, and
	/// drawMesh reads a MeshFilter from it.
	/// </summary>
	public GameObject Get;

	private Texture2D te;

	/// <summary>
	/// The texture that GetGaryImage and GetData repaint in place; GetImage reads it from the same
	/// WWW as te.
	/// </summary>
	private Texture2D Gette;

	/// <summary>
	/// Image size in pixels, used to place pixel (0,0) at the bottom-left corner of Get.
	/// </summary>
	private float _height;

	private float _width;

	/// <summary>
	/// Finished chains from Recursive, each an Array of points.
	/// </summary>
	private Array modG = new Array();

	private Array ModArr = new Array();

	/// <summary>
	/// Input points for Recursive and nearPointv; each point is removed once it is taken.
	/// </summary>
	private Array poinArr = new Array();

	/// <summary>
	/// One flag per pixel, row by row from row 0: 1 where the pixel was kept, 0 where it was
	/// cleared.
	/// </summary>
	private Array colorArr = new Array();

	/// <summary>
	/// Run endpoints left by the horizontal pass, which nearPointl then consumes.
	/// </summary>
	private Array RxArr = new Array();

	private Array EndArr = new Array();

	/// <summary>
	/// EndArr points in the order Serialization visits them.
	/// </summary>
	private Array EndxlArr = new Array();

	/// <summary>
	/// Outline pixel positions from GetData. new_Re removes each one as it joins a chain, and
	/// One_mesh picks triangle corners from it by index.
	/// </summary>
	private Array PadArr = new Array();

	/// <summary>
	/// Positions of all kept pixels; Cutout removes the ones a triangle covers, and is_to searches
	/// it.
	/// </summary>
	private Array All_Arr = new Array();

	private Array Non_edge_Arr = new Array();

	/// <summary>
	/// Triangle corners from One_mesh, three entries per triangle.
	/// </summary>
	private Array new_l = new Array();

	/// <summary>
	/// The chain new_Re is growing; its last entry is sta_P.
	/// </summary>
	private Array Re_Arr = new Array();

	/// <summary>
	/// Current end of Recursive's chain; equal to eePoint when no chain is in progress.
	/// </summary>
	private Vector3 starPoint = new Vector3(-1000f, -1000f, -1000f);

	/// <summary>
	/// Point visited just before starPoint; it equals eePoint on a chain's first step, which
	/// selects a separate neighbour order.
	/// </summary>
	private Vector3 endPoint = new Vector3(-1000f, -1000f, -1000f);

	/// <summary>
	/// Sentinel value that is never reassigned; comparisons against it mark the "no point yet"
	/// state.
	/// </summary>
	private Vector3 eePoint = new Vector3(-1000f, -1000f, -1000f);

	/// <summary>
	/// Snapshot of poinArr or RxArr. Its indices match the list because each snapshot is taken
	/// after any removal, and the list then changes only through RemoveAt at the found index.
	/// </summary>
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

	/// <summary>
	/// Point new_Re grows from; every direction test in Counter_jc is relative to it.
	/// </summary>
	private Vector3 sta_P;

	private Array N_Arr = new Array();

	/// <summary>
	/// Find_N returns this same object, so N_P refers to it until the next Find_N call clears it.
	/// </summary>
	private Array Transit_Arr = new Array();

	private Array N_P = new Array();

	/// <summary>
	/// Parallel to Transit_Arr: the PadArr index of each neighbour found.
	/// </summary>
	private Array id_Arr = new Array();

	/// <summary>
	/// True when the next step is a chain's first step; new_Re then starts Counter_jc at direction
	/// 0.
	/// </summary>
	private bool boofast = true;

	/// <summary>
	/// Starting direction for the next Counter_jc scan; once set it is always between 8 and 15.
	/// </summary>
	private int Di_id;

	private bool out_boo;

	/// <summary>
	/// Finished chains from new_Re, each an Array of points.
	/// </summary>
	private Array ModArr_a = new Array();

	public int pli;

	/// <summary>
	/// Index in builtinArray of the neighbour at (+1,+1) from starPoint, or -1 if there is none.
	/// rz, rd, lt, lz, ld, zt and zd hold the offsets (+1,0), (+1,-1), (-1,+1), (-1,0), (-1,-1),
	/// (0,+1) and (0,-1) in the same way.
	/// </summary>
	private int rt = -1;

	private int rz = -1;

	private int rd = -1;

	private int lt = -1;

	private int lz = -1;

	private int ld = -1;

	private int zt = -1;

	private int zd = -1;

	private int uum;

	/// <summary>
	/// Every neighbour index found in the current Recursive step; its count decides between
	/// following the only neighbour and using the ordered choice.
	/// </summary>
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
		// Loading runs as a coroutine, so frames keep running while WWW reads the file.
		StartCoroutine_Auto(GetImage(fileName, photo, Get));
	}

	public virtual void OnClick()
	{
	}

	public virtual System.Collections.IEnumerator GetImage(string fileName, GameObject Gb, GameObject Getb)
	{
		var www = new WWW(RuntimeServices.op_Addition("file://", fileName));
		// Polls once per frame until the read has finished.
		do
		{
			yield return null;
		} while (!www.isDone);
		yield return www;
		te = www.texture;
		Gette = www.texture;
		((UIWidget)Getb.GetComponent(typeof(UITexture))).SetDimensions(te.width, te.height);
		_height = te.height;
		_width = te.width;
		((UITexture)Gb.GetComponent(typeof(UITexture))).mainTexture = te;
		// From here the whole pipeline runs synchronously within this frame.
		GetGaryImage(Gette, Getb);
	}

	public virtual void GetGaryImage(Texture2D yuan, GameObject Gbm)
	{
		var position = Gbm.transform.localPosition;
		// Example: Get at local (100,50) with a 40×20 image gives corner (80,40), so pixel (j,i)
		// maps to (80+j, 40+i).
		var corner = new Vector3(position.x - _width / 2, position.y - _height / 2, position.z);
		// A pixel is cleared when its grayscale is above 0.7; a pixel at exactly 0.7 is kept.
		for (var i = 0; i < yuan.height; i++)
			for (var j = 0; j < yuan.width; j++)
				if (!(yuan.GetPixel(j, i).grayscale <= 0.7f))
				{
					yuan.SetPixel(j, i, new Color(0f, 0f, 0f, 0f));
					colorArr.Add(0);
				}
				else
				{
					// Kept pixels get g 0.3. GetData later repaints interior pixels with g 1, and
					// that difference is how it tells the two apart.
					yuan.SetPixel(j, i, new Color(0f, 0.3f, 0f, 1f));
					All_Arr.Add(new Vector3(corner.x + j, corner.y + i, corner.z));
					colorArr.Add(1);
				}

		print("//////////********************/////////////");
		print(RuntimeServices.op_Addition("All_Arr.length====", All_Arr.length));
		// Apply uploads the SetPixel changes; without it the UITexture would keep showing the old
		// pixels.
		yuan.Apply();
		((UITexture)Gbm.GetComponent(typeof(UITexture))).mainTexture = yuan;
		((UITexture)Gbm.GetComponent(typeof(UITexture))).MakePixelPerfect();
		GetData(yuan, Gbm, corner);
	}

	public virtual void GetData(Texture2D Texa, GameObject Gbma, Vector3 av)
	{
		var left = new Color();
		var right = new Color();
		var above = new Color();
		var below = new Color();
		var pixel = new Color();
		var edgeCount = 0;
		var k = 0;
		int l;
		// First pass. Only row 0 and column 0 are skipped, because k and l never reach height or
		// width inside these loops. On the last row and column the k+1 and l+1 reads fall past the
		// edge, where GetPixel follows the texture's wrap mode.
		for (; k < Texa.height; k++)
		{
			l = 0;
			for (; l < Texa.width; l++)
				if (k != 0 && l != 0 && k != Texa.height && l != Texa.width)
				{
					left = Texa.GetPixel(l - 1, k);
					right = Texa.GetPixel(l + 1, k);
					above = Texa.GetPixel(l, k + 1);
					below = Texa.GetPixel(l, k - 1);
					pixel = Texa.GetPixel(l, k);
					// A kept pixel is an outline pixel when at least one of its four side
					// neighbours is transparent.
					if (pixel.a != 0)
						if (left.a == 0 || right.a == 0 || above.a == 0 || below.a == 0)
						{
							edgeCount++;
							PadArr.Add(new Vector3(av.x + l, av.y + k, av.z));
						}
						else
						{
							// Alpha stays 1, so later alpha tests in this pass are unaffected,
							// while g 1 marks the pixel as interior for the second pass.
							Texa.SetPixel(l, k, new Color(0f, 1f, 0f, 1f));
							Non_edge_Arr.Add(new Vector3(av.x + l, av.y + k, av.z));
						}
				}
		}

		// Second pass: finds outline pixels that are only one pixel thick.
		var thinPixels = new Array();
		k = 0;
		for (; k < Texa.height; k++)
		{
			l = 0;
			for (; l < Texa.width; l++)
				if (k != 0 && l != 0 && k != Texa.height && l != Texa.width)
				{
					left = Texa.GetPixel(l - 1, k);
					right = Texa.GetPixel(l + 1, k);
					above = Texa.GetPixel(l, k + 1);
					below = Texa.GetPixel(l, k - 1);
					pixel = Texa.GetPixel(l, k);
					// Qualifies when both side neighbours or both vertical neighbours are
					// transparent and no side neighbour is interior (g 1). Example: a pixel in a
					// bare horizontal line has transparent pixels above and below, so it
					// qualifies.
					if (pixel.a != 0)
						if (left.a == 0 || right.a == 0 || above.a == 0 || below.a == 0)
							if (left.a == 0 && right.a == 0 || above.a == 0 && below.a == 0)
								if (left.g != 1f && right.g != 1f && above.g != 1f && below.g != 1f)
								{
									// Magenta has g 0, so these pixels never count as interior in
									// later checks.
									Texa.SetPixel(l, k, new Color(1f, 0f, 1f, 1f));
									thinPixels.Add(new Vector3(av.x + l, av.y + k, av.z));
								}
				}
		}

		print(RuntimeServices.op_Addition("cut_Eorr_P===", thinPixels));
		print(RuntimeServices.op_Addition("PadArr.length=11=", PadArr.length));
		for (var m = 0; m < thinPixels.length; m++)
		{
			// edgeCount starts as the number of outline pixels. This subtracts one for each
			// one-pixel-wide pixel found in the second pass, so edgeCount matches PadArr after those
			// pixels are removed.
			edgeCount--;
			// Removes every PadArr entry whose position equals the thin pixel.
			for (var n = 0; n < PadArr.length; n++)
				if (RuntimeServices.EqualityOperator(thinPixels[m], PadArr[n]))
				{
					print(RuntimeServices.op_Addition("aaaa===", PadArr[n]));
					PadArr.RemoveAt(n);
				}
		}

		Texa.Apply();
		((UITexture)Gbma.GetComponent(typeof(UITexture))).mainTexture = Texa;
		((UITexture)Gbma.GetComponent(typeof(UITexture))).MakePixelPerfect();
		drawMesh(Texa, Gbma, edgeCount);
	}

	public virtual void drawMesh(Texture2D Tex, GameObject DraG, int zs)
	{
		var meshFilter = (MeshFilter)DraG.GetComponent(typeof(MeshFilter));
		var mesh = meshFilter.mesh;
		// zs points give zs-2 triangles: 10 outline points give 8 triangles and 24 indices. A zs
		// below 2 makes the array length negative, which throws.
		var vertices = new Vector3[zs];
		var triangleCount = zs - 2;
		var triangles = new int[triangleCount * 3];
		print(RuntimeServices.op_Addition("triangles===", triangleCount * 3));
		print(RuntimeServices.op_Addition("vertices===", vertices.Length));
		// These reads index up to 5, so PadArr must hold at least six points here.
		print(RuntimeServices.op_Addition("PadArr[0]==", PadArr[0]));
		print(RuntimeServices.op_Addition("PadArr[1]==", PadArr[1]));
		print(RuntimeServices.op_Addition("PadArr[3]==", PadArr[3]));
		print(RuntimeServices.op_Addition("PadArr[5]==", PadArr[5]));
		print(RuntimeServices.op_Addition("PadArr.length=2222==", PadArr.length));
		// The first chain starts at the first remaining outline point. Removing that point keeps
		// Find_N from returning it as its own neighbour.
		sta_P = (Vector3)PadArr[0];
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
		// The index is used at once; Counter_jc returns straight after this call, so PadArr has
		// not changed since Find_N recorded the index.
		sta_P = fd;
		PadArr.RemoveAt(id);
		Re_Arr.Add(fd);
	}

	public virtual void Counter_jc(int Con_id, Array kc, Array _id)
	{
		var turn = Con_id;
		// Counter_jc scans the eight neighbour directions starting at Con_id and wrapping with turn
		// % 8, so a start of 8 checks direction 0 first and 12 checks direction 4 first. The first
		// candidate found in that order is taken.
		for (; turn < Con_id + 8; turn++)
		{
			// With y increasing upward, directions 0 to 7 are left, down-left, down, down-right,
			// right, up-right, up and up-left. Each is matched by comparing its digit as a string.
			var direction = turn % 8;
			for (var i = 0; i < kc.length; i++)
			{
				var vector = (Vector3)kc[i];
				var padIndex = RuntimeServices.UnboxInt32(_id[i]);
				var text = RuntimeServices.op_Addition(direction, string.Empty);
				if (text == "0")
				{
					if (!(sta_P.x <= vector.x) && sta_P.y == vector.y)
					{
						// Di_id is d+12 for d 0–3 and d+4 for d 4–7, so Di_id mod 8 points back
						// the way the step came. After a step left (0), the next scan starts at 4,
						// where the previous point was; that point is already out of PadArr, so
						// the scan continues through 5, 6, 7 and 0.
						Di_id = 12;
						// padIndex is the point's index in PadArr as recorded by Find_N. It is used
						// straight away by RemoveAt, before PadArr changes again.
						add(vector, padIndex);
						return;
					}
				}
				else if (text == "1")
				{
					if (!(sta_P.x <= vector.x) && !(sta_P.y <= vector.y))
					{
						Di_id = 13;
						add(vector, padIndex);
						return;
					}
				}
				else if (text == "2")
				{
					if (sta_P.x == vector.x && !(sta_P.y <= vector.y))
					{
						Di_id = 14;
						add(vector, padIndex);
						return;
					}
				}
				else if (text == "3")
				{
					if (!(sta_P.x >= vector.x) && !(sta_P.y <= vector.y))
					{
						Di_id = 15;
						add(vector, padIndex);
						return;
					}
				}
				else if (text == "4")
				{
					if (!(sta_P.x >= vector.x) && sta_P.y == vector.y)
					{
						Di_id = 8;
						add(vector, padIndex);
						return;
					}
				}
				else if (text == "5")
				{
					if (!(sta_P.x >= vector.x) && !(sta_P.y >= vector.y))
					{
						Di_id = 9;
						add(vector, padIndex);
						return;
					}
				}
				else if (text == "6")
				{
					if (sta_P.x == vector.x && !(sta_P.y >= vector.y))
					{
						Di_id = 10;
						add(vector, padIndex);
						return;
					}
				}
				else if (text == "7" && !(sta_P.x <= vector.x) && !(sta_P.y >= vector.y))
				{
					Di_id = 11;
					add(vector, padIndex);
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
			// A squared distance of 2 or less accepts exactly the eight touching pixels: (1,1)
			// gives 2, while (2,0) gives 4 and is rejected.
			var distanceSq = (Sta_p.x - vector.x) * (Sta_p.x - vector.x) + (Sta_p.y - vector.y) *
				(Sta_p.y - vector.y);
			if (!(distanceSq > 2))
			{
				Transit_Arr.Add(vector);
				id_Arr.Add(i);
			}
		}

		if (Transit_Arr.length == 0)
		{
			print("--------jinru------ssss-------");
			// Makes the next chain start its scan at direction 0.
			boofast = true;
		}

		return Transit_Arr;
	}

	public virtual void new_Re()
	{
		// When PadArr runs out, the chain still in Re_Arr is not added to ModArr_a.
		if (PadArr.length <= 0)
			return;
		N_P = Find_N(sta_P);
		if (N_P.length != 0)
		{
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
			// The next chain starts from the first outline point not yet used.
			sta_P = (Vector3)PadArr[0];
			PadArr.RemoveAt(0);
			Re_Arr.Add(sta_P);
		}

		// Recurses once per point moved or chain started, so stack depth grows with the number of
		// outline points.
		new_Re();
	}

	public virtual void One_mesh()
	{
		var retry = true;
		// The integer Random.Range excludes its upper bound, so indices run from 0 to length-2.
		// The last point is never picked, and three distinct indices need at least four points.
		A_id = UnityEngine.Random.Range(0, PadArr.length - 1);
		while (true)
		{
			B_id = UnityEngine.Random.Range(0, PadArr.length - 1);
			C_id = UnityEngine.Random.Range(0, PadArr.length - 1);
			// When indices collide, retry keeps its earlier value. It starts true, so the loop
			// continues until one triple is accepted.
			if (B_id != A_id && B_id != C_id && A_id != C_id)
			{
				// A side is accepted only if every point sampled along it is a kept pixel in
				// All_Arr.
				var belongs = is_Belong(GetLine_Piont((Vector3)PadArr[A_id], (Vector3)PadArr[B_id]));
				if (belongs)
					belongs = is_Belong(GetLine_Piont((Vector3)PadArr[B_id], (Vector3)PadArr[C_id]));
				if (belongs)
					belongs = is_Belong(GetLine_Piont((Vector3)PadArr[A_id], (Vector3)PadArr[C_id]));
				retry = !belongs;
			}

			if (!retry)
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
		// Removing the highest index first keeps the two lower indices valid.
		array.Sort();
		array.Reverse();
		for (var i = 0; i < array.length; i++)
			PadArr.RemoveAt(RuntimeServices.UnboxInt32(array[i]));
		// retry is false here, so this loop runs once.
		while (true)
		{
			D_id = UnityEngine.Random.Range(0, PadArr.length - 1);
			if (!retry)
				break;
		}
	}

	public virtual void Cutout(Vector3 A, Vector3 B, Vector3 C)
	{
		// Example: A(0,0), B(4,0), C(2,2) gives AB y=0, BC y=-x+4 and AC y=x. C lies above AB, so
		// (2,1) is removed (1>0, 1<2, 1<2), while (1,0) on AB stays.
		float abSlope = (A.y - B.y) / (A.x - B.x);
		float abIntercept = A.y - abSlope * A.x;
		float bcSlope = (B.y - C.y) / (B.x - C.x);
		float bcIntercept = B.y - bcSlope * B.x;
		float acSlope = (A.y - C.y) / (A.x - C.x);
		float acIntercept = C.y - acSlope * C.x;
		var i = 0;
		var point = default(Vector3);
		if (!(C.y <= abSlope * C.x + abIntercept))
		{
			i = 0;
			for (; i < All_Arr.length; i++)
			{
				point = (Vector3)All_Arr[i];
				if (!(point.y <= abSlope * point.x + abIntercept) && !(point.y >= bcSlope * point.x + bcIntercept) &&
				    !(point.y >= acSlope * point.x + acIntercept))
					All_Arr.RemoveAt(i--);
			}
		}
		else
		{
			i = 0;
			for (; i < All_Arr.length; i++)
			{
				point = (Vector3)All_Arr[i];
				if (!(point.y >= abSlope * point.x + abIntercept) && !(point.y <= bcSlope * point.x + bcIntercept) &&
				    !(point.y <= acSlope * point.x + acIntercept))
					All_Arr.RemoveAt(i--);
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
		var points = new Array();
		// This samples one point per integer x between A and B, with the upper end excluded, on
		// the line y = slope*x + intercept truncated to an int. A vertical segment yields no points, so
		// is_Belong returns true for it.
		float slope = (A.y - B.y) / (A.x - B.x);
		float intercept = A.y - slope * A.x;
		// Example: A(0,0) and B(3,3) give slope 1 and intercept 0, yielding (0,0), (1,1) and
		// (2,2).
		if (!(A.x <= B.x))
			for (var i = (int)B.x; i < A.x; i++)
			{
				var y = (int)(slope * i + intercept);
				points.Add(new Vector3(i, y, A.z));
			}
		else
			for (var i = (int)A.x; i < B.x; i++)
			{
				var y = (int)(slope * i + intercept);
				points.Add(new Vector3(i, y, A.z));
			}

		return points;
	}

	public virtual bool is_Belong(Array is_arr)
	{
		// An empty array gives true.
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
			// A match needs all three components exactly equal; the search is linear in All_Arr.
			if (!(vector.x == db.x) || !(vector.y == db.y) || !(vector.z == db.z))
				continue;
			result = true;
			break;
		}

		return result;
	}

	public virtual void nearPointv()
	{
		// Example: poinArr (0,0), (1,0), (2,0), (5,0), (6,0) puts (0,0) and (2,0) in RxArr for the
		// first run and drops (1,0).
		RxArr.Add(poinArr[0]);
		stapoin = (Vector3)poinArr[0];
		poinArr.RemoveAt(0);
		builtinArray = (Vector3[])poinArr.ToBuiltin(typeof(Vector3));
		var flag = false;
		for (var i = 0; i < builtinArray.Length; i++)
		{
			var x = builtinArray[i].x;
			var y = builtinArray[i].y;
			// A horizontal neighbour has the same y and an x that differs by exactly 1.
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
			// A single leftover point goes straight to RxArr.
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
			// The far end is added only when the run spans more than one step, so a two-point run
			// leaves just its start.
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

	/// <summary>
	/// Same walk as nearPointv, but over RxArr into EndArr, with vertical neighbours: same x, y
	/// differing by 1.
	/// </summary>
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
			// As in ScoundT, a run that spans only one step keeps only its start.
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
		float nearestDistance = 0;
		var nearestIndex = 0;
		// Greedy walk: picks the EndArr point nearest stapoin, moves it to EndxlArr, and repeats
		// from that point.
		xlArray = (Vector3[])EndArr.ToBuiltin(typeof(Vector3));
		var i = 0;
		for (; i < xlArray.Length; i++)
		{
			var x = xlArray[i].x;
			var y = xlArray[i].y;
			var distance = Mathf.Sqrt((stapoin.x - x) * (stapoin.x - x) + (stapoin.y - y) * (stapoin.y - y));
			// A nearestDistance of 0 means "none yet", so a point at distance 0 is replaced by the
			// next point scanned.
			if (nearestDistance != 0)
			{
				if (!(distance >= nearestDistance))
				{
					nearestDistance = distance;
					nearestIndex = i;
				}
			}
			else
			{
				nearestDistance = distance;
				nearestIndex = i;
			}
		}

		EndxlArr.Add(EndArr[nearestIndex]);
		stapoin = (Vector3)EndArr[nearestIndex];
		EndArr.RemoveAt(nearestIndex);
		if (EndArr.length > 0)
			Serialization();
	}

	public virtual void OnGUI()
	{
		// The integer Random.Range excludes 3, so the button prints 0, 1 or 2.
		if (GUI.Button(new Rect(10f, 10f, 100f, 40f), "随机数"))
			print(RuntimeServices.op_Addition("====", UnityEngine.Random.Range(0, 3)));
	}

	public virtual void Recursive()
	{
		if (poinArr.length > 0)
		{
			// If a chain is in progress, only a fresh snapshot is needed; otherwise a new chain
			// starts from poinArr[0].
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
			// Records the index of every point touching starPoint, including diagonals.
			for (var i = 0; i < builtinArray.Length; i++)
			{
				var point = builtinArray[i];
				var ltPoint = new Vector3(starPoint.x - 1, starPoint.y + 1, starPoint.z);
				var lzPoint = new Vector3(starPoint.x - 1, starPoint.y, starPoint.z);
				var ldPoint = new Vector3(starPoint.x - 1, starPoint.y - 1, starPoint.z);
				var rtPoint = new Vector3(starPoint.x + 1, starPoint.y + 1, starPoint.z);
				var rzPoint = new Vector3(starPoint.x + 1, starPoint.y, starPoint.z);
				var rdPoint = new Vector3(starPoint.x + 1, starPoint.y - 1, starPoint.z);
				var ztPoint = new Vector3(starPoint.x, starPoint.y + 1, starPoint.z);
				var zdPoint = new Vector3(starPoint.x, starPoint.y - 1, starPoint.z);
				if (point == ltPoint)
				{
					lt = i;
					ids.Add(i);
				}
				else if (point == lzPoint)
				{
					lz = i;
					ids.Add(i);
				}
				else if (point == ldPoint)
				{
					ld = i;
					ids.Add(i);
				}
				else if (point == rtPoint)
				{
					rt = i;
					ids.Add(i);
				}
				else if (point == rzPoint)
				{
					rz = i;
					ids.Add(i);
				}
				else if (point == rdPoint)
				{
					rd = i;
					ids.Add(i);
				}
				else if (point == ztPoint)
				{
					zt = i;
					ids.Add(i);
				}
				else if (point == zdPoint)
				{
					zd = i;
					ids.Add(i);
				}
			}

			// With one neighbour the chain follows it; with several, the order tried depends on
			// the step from endPoint to starPoint.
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
				// On a chain's first step only rz, rt, zt and lt are tried. If the neighbours
				// found are only at the other four offsets, none is taken and the chain ends.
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

			// The offset indices must be cleared before the next step, or setarr could act on
			// stale indices.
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
		// -1 means no neighbour at that offset.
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

	public virtual void setarr(int p)
	{
		// The old starPoint becomes endPoint and sets the direction for the next step. Index p is
		// valid for both builtinArray and poinArr because the snapshot was taken after this step's
		// removals.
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
