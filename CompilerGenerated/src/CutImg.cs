/*
 * Cutimg captures the screen area under a crop box GO of size InitApp.cut_w by cut_h. It scales
 * the capture so its longer side is at most 512 pixels, stores it as PNG bytes in
 * LanralorPublic.imagePrintData and opens scene Gt through AndroidBack.nextScene.
 */
using UnityEngine;
using System.Collections;

public class CutImg : MonoBehaviour {
	public GameObject[] GO;
   
    // Use this for initialization
    public void  Start (){
    
	}
	
	// Update is called once per frame
	public void  Update (){
	   
	}
	   
	public static IEnumerator  Cutimg (GameObject GO,GameObject Gt,GameObject BB){
		Camera curcam = UICamera.currentCamera;
		Vector3 zz = GO.transform.localPosition;
		// Corners are in the parent's local space. For a box at (0,0) with cut 200 by 100, they
		// are (-99,50) and (100,-48).
		Vector3 zlt  = new Vector3(zz.x-InitApp.cut_w/2f+1,zz.y+InitApp.cut_h/2f,0);
		Vector3 zrd  = new Vector3(zz.x+InitApp.cut_w/2f,zz.y-InitApp.cut_h/2f+2,0);
		Vector3 Wzlt  = GO.transform.parent.TransformPoint(zlt);
        Vector3 Wzrd  = GO.transform.parent.TransformPoint(zrd);
   		Vector3 Sbox_lt = curcam.WorldToScreenPoint(Wzlt);
        Vector3 Sbox_rd = curcam.WorldToScreenPoint(Wzrd);
        float Te_W = Sbox_rd.x - Sbox_lt.x;
        float Te_H = Sbox_lt.y - Sbox_rd.y;
        // This reduces to Sbox_rd.y, the bottom edge, because ReadPixels measures its rect from
        // the lower-left corner of the screen.
        float h = Screen.height - (Screen.height - Sbox_rd.y);
        Rect rect  = new Rect(Sbox_lt.x,h,Te_W,Te_H);
         print("===Te_W===="+Te_W+"===="+"Te_H==="+Te_H);
        Texture2D cutImage = new Texture2D((int)Te_W,(int)Te_H);
        // ReadPixels must wait until the frame has finished rendering to read its final pixels.
        yield return new WaitForEndOfFrame();
        cutImage.ReadPixels(rect,0,0);
        cutImage.Apply();
        print("cutImage_W=="+cutImage.width);
        print("cutImage_H=="+cutImage.height);
        float xs;
       // For example, a 1024 by 600 capture gives xs 0.5, which scales it to 512 by 300. Sides of
       // 512 or less keep xs at 1.
       if(Te_W > Te_H ){
       	 print("===============Te_W>Te_H");
         	if(Te_W > 512){
         		print("===============Te_W>512");
         	   	xs = 512f/Te_W;
         	}else{
         		print("===============Te_W<=512");
         		xs= 1;
         	}
       	}else{
       	   print("===============Te_W<=Te_H");
         	if(Te_H > 512){
         		print("===============Te_H>512");
         	   	xs = 512f/Te_H;
         	}else{
         		print("===============Te_H<=512");
         		xs= 1;
         	}
       	}
       	Texture2D newTex = Instantiate(cutImage) as Texture2D;
        TextureScale.Bilinear(newTex,(int)(cutImage.width*xs),(int)(cutImage.height*xs));
        print("dede___2=="+newTex.width);
        print("dede___2=="+newTex.height);
        byte[] byt = newTex.EncodeToPNG();
        LanralorPublic.imagePrintData = byt;
        AndroidBack.nextScene(Gt);
	}
}
