/*
 * Moves Obj by touch. A single finger that starts on a collider drags Obj across the plane, while
 * two fingers push Obj forward or back along its local z depending on whether they spread or
 * pinch. Touch values are also kept in fields and drawn as debug labels by OnGUI.
 */
using UnityEngine;

public class Tc : MonoBehaviour {
	private string ise,isB;
	private float x,y,Out_x,Out_y,Sta_x,Sta_y,Loc_P_x,Loc_P_y,zx,zy;
	private bool isE,ismove;
	private Vector3 World_P,World_P2,Self_P,Self_P2;

	public Camera ca;
	public GameObject Obj;
	private Vector2 OPos1, OPos2;
	private Texture2D te2D;
	void Start () {
	}
	void OnEnable() {
		te2D = T3D.GetTD();
	}
	void Update () {
		if (Input.touchCount == 1) {
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				
				
				Sta_x= Input.GetTouch(0).position.x;
				Sta_y=Input.GetTouch(0).position.y;
				
				
				
				x = Sta_x;y=Sta_y;
				Ray ray = ca.ScreenPointToRay(Input.GetTouch(0).position);
				// The raycast decides once per touch whether later movement drags Obj or only
				// records offsets.
				if (Physics.Raycast (ray)) {
					
					ise = "已触碰";
					isE=true;
				}else{
					
					ise="未触碰";
					isE=false;	
				}
				
				
			}
			
			
			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				ismove=true;
				
				if(isE)
				{
					x = Input.GetTouch(0).position.x;
					y = Input.GetTouch(0).position.y;
					// The touch is projected 5 units in front of the camera and converted into
					// this object's local space. Its y is negated before becoming Obj's local x
					// and y, and Obj's z is kept.
					World_P= ca.ScreenToWorldPoint(new Vector3(x, y, 5f));
					
					
					Self_P=transform.InverseTransformPoint(World_P); 
					
					Obj.transform.localPosition = new Vector3(Self_P.x, -Self_P.y, Obj.transform.localPosition.z);
					
					
				}
				else
				{
					Loc_P_x=Input.GetTouch(0).position.x-Sta_x;
					Loc_P_y=Input.GetTouch(0).position.y-Sta_y;//相对h点位移
					
					zx = Input.GetTouch(0).deltaPosition.x;
					zy = Input.GetTouch(0).deltaPosition.y;//单位时间位移
					
				}
				
				
				if (Input.GetTouch(0).phase == TouchPhase.Ended) {
					Out_x = Input.GetTouch(0).position.x;
					Out_y = Input.GetTouch(0).position.y;
					
				}
				
			}
		}else if(Input.touchCount > 1) {
			if (Input.GetTouch(0).phase == TouchPhase.Moved ||

			    Input.GetTouch(1).phase == TouchPhase.Moved) {
				
				Vector2 Npos1 = Input.GetTouch(0).position;
				Vector2 Npos2 = Input.GetTouch(1).position;
				Vector3 dizh = Obj.transform.localPosition;
				float z=dizh.z;
				// OPos1 and OPos2 hold the previous frame's finger positions and start at zero, so
				// the first two-finger move compares against a distance of 0 and counts as
				// spreading.
				if(isEnlarge(OPos1,OPos2,Npos1,Npos2))
				{
					isB="放大状态";
					Obj.transform.localPosition = new Vector3(dizh.x, dizh.y, z +0.04f);
				}else{
					isB="缩小状态";
					Obj.transform.localPosition = new Vector3(dizh.x, dizh.y, z - 0.04f);
				}
				
				OPos1 = Npos1;
				OPos2 = Npos2;
			}
		}
	}
	void LateUpdate () {
	}
	
	void OnGUI(){
		GUI.Label (new Rect (10, 10, 600, 40), ise);
		GUI.Label (new Rect (10, 60, 600, 40), "x:" + x + "\n" + "Y:" + y);
		GUI.Label (new Rect (10, 110, 600, 40), "Zx:" + zx + "\n" + "ZY:" + zy);
		GUI.Label (new Rect (10, 160, 600, 40), isB);
		GUI.Label (new Rect (10, 220, 600, 40), "Sta_x:" + Sta_x + "\n" + "Sta_y:" + Sta_y);
		GUI.Label (new Rect (10, 280, 600, 40), "Loc_P_x:" + Loc_P_x + "\n" + "Loc_P_y:" + Loc_P_y);
		GUI.Label (new Rect (10, 320, 600, 40), "W_p:"+World_P);
		GUI.Label (new Rect (10, 360, 600, 40), "dizh:"+Obj.transform.localPosition);
	}
	private bool isEnlarge(Vector2 OPos1, Vector2 OPos2, Vector2 Npos1, Vector2 Npos2) {
		// For example, fingers 100 pixels apart before and 120 now return true and add 0.04 to z.
		// An equal distance returns false and subtracts 0.04.
		float OLength = Mathf.Sqrt((OPos1.x - OPos2.x) * (OPos1.x - OPos2.x) + (OPos1.y - OPos2.y) * (OPos1.y - OPos2.y));
		float NLength = Mathf.Sqrt((Npos1.x - Npos2.x) * (Npos1.x - Npos2.x) + (Npos1.y - Npos2.y) * (Npos1.y - Npos2.y));
		if (OLength < NLength) {
			return true;
		}
		return false;
	}

	private void SPtoSelfP()
	{

	}
    void OnDisable()
    {
        te2D = null;
    }
}
