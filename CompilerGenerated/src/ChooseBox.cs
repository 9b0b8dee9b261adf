/*
 * Sets an overlay texture on box_Texture when clicked, picked by the Model field. Model 0 clears
 * the overlay and moves main_Texture to (0,160). Any other value loads a resource named from
 * Model. WaitLoad instead loads the overlay from a local file.
 */
using UnityEngine;
using System.Collections;

public class ChooseBox : MonoBehaviour {
	public int Model;
	public GameObject main_Texture;
	public GameObject box_Texture;
	private Texture2D mian_te,box_te;
	private int lay;
	private string filename;
    // Use this for initialization
    public void  Start (){
	
	}
	
	// Update is called once per frame
	public void  Update (){
	
	}
	
	public void OnClick ()
	{
	    print("Choose__AAAA==" + Model);
			if(Model == 0)
			{
				box_Texture.GetComponent<UITexture>().mainTexture = null;
				main_Texture.transform.localPosition = new Vector3(0,160,0);
			}else
			{
				mian_te = (Texture2D)main_Texture.GetComponent<UITexture>().mainTexture;
				box_te = (Texture2D)box_Texture.GetComponent<UITexture>().mainTexture;
				if(mian_te.height > mian_te.width)
					lay = 1;
				else
					lay = 0;
				lay = 0;
				if(lay == 0)
				{
					// For example, Model 3 loads the resource "3-2"; a missing resource leaves the
					// overlay null.
					filename= Model + "-2";
					box_Texture.GetComponent<UITexture>().mainTexture = Resources.Load(filename) as Texture2D;
				}
				else if(lay == 1)
				{
					filename= Model + "";
					box_Texture.GetComponent<UITexture>().mainTexture = Resources.Load(filename) as Texture2D;
					
				}
			}
	}
	
	//等待图片加载
   public IEnumerator WaitLoad(string fileName)
   {
   		WWW www = new WWW("file://" + fileName);      
   		while(!www.isDone)       
     	yield return www;      
     	
     	box_Texture.GetComponent<UITexture>().mainTexture = www.texture; 		
   }
}
