/*
 * Shows a photo panel and, on other panels, a camera control, with behaviour chosen by the
 * GameObject's name. On the photo panel, OnEnable starts a loop. GetImgUrl sends a request to
 * ServerConnection, waits 2 seconds and sets star. Update then reads the photo URL from
 * InitApp.ShowPhoto_Msg and starts RefreshImg, which downloads the image and calls GetImgUrl again
 * 3 seconds later. OnDisable clears star.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class CameraBtn : MonoBehaviour {

    public GameObject[] GO;
    /// <summary>
    /// Set by GetImgUrl and cleared by Update, so each request starts at most one download.
    /// </summary>
    bool star;
    Texture photo;

	// Use this for initialization
	public void  Start (){

	}
	
	// Update is called once per frame
	public void  Update (){
   	  switch(name){
   	     case "Tip_CameratImg_bg_Sprite":
				if(star)
				{
					star = false;
					// ShowPhoto_Msg must parse to a JSON object holding a "url" key, or the lookup
					// throws.
					Dictionary<string, object> dict = Json.Deserialize(InitApp.ShowPhoto_Msg) as Dictionary<string, object>;
					StartCoroutine(RefreshImg(dict["url"] as string));
				}
											
				  break;
   	     }
	}
	
	public void OnEnable()
	{
	      switch(name){
   	     case "Tip_CameratImg_bg_Sprite":
				// Grows GO[0] to unit scale over 0.5s. OnClick shrinks it again before leaving.
				TweenScale.Begin(GO[0],0.5f,new Vector3(1,1,1)); 
		    	GO[0].GetComponent<UITexture>().mainTexture = Resources.Load("loading") as Texture;
		    	StartCoroutine(GetImgUrl());
				  break;
   	     // The title and settings panels show GO[0] only when InitApp.Has_Camera is true.
   	     case "Top_title_Sprite":
				if(InitApp.Has_Camera)
				{				
					NGUITools.SetActiveSelf(GO[0], true);
				}else
				{
					NGUITools.SetActiveSelf(GO[0], false);
				}
				  break;		  
   	     case "sjs_MacSet_Panel":
				if(InitApp.Has_Camera)
				{				
					NGUITools.SetActiveSelf(GO[0], true);
				}else
				{
					NGUITools.SetActiveSelf(GO[0], false);
				}		
				break;
   	     }
   	         
	}
	
	
	public IEnumerator OnClick ()
	{
   	    switch(name){
   	     case "Camera_Button":
				AndroidBack.nextScene(GO[0]);	
				  break;
   	     case "Tip_CameratImg_bg_Sprite":
				// Waits for the 0.5s shrink to finish before going back a scene.
				TweenScale.Begin(GO[0],0.5f,new Vector3(0.0022f,0.0022f,0.0022f)); 
				yield return new WaitForSeconds(0.5f);	
				AndroidBack.BackScene();
				  break;
   	     case "Camera_Snapshot_Button":
				AndroidBack.nextScene(GO[0]);	
				   break;				   
   	     }    
   	    	     
	}
	
	public IEnumerator GetImgUrl()
	{
		ServerConnection.Send("APPTo3D:TakePhoto:");
		yield return new WaitForSeconds(2);
		star = true;
		print("aaaaaaaaaaaaa");
	}
	public IEnumerator RefreshImg(string url)
	{
	   WWW www = new WWW(url);
      yield return www;
      
      // A failed download leaves the current texture in place, and the loop still continues below.
      if(www.error != null)
      {
      }else{
        // Each download is a new texture: the one it replaces is released.
        Destroy(photo);
        photo = www.texture;
        GO[0].GetComponent<UITexture>().mainTexture = photo ;
      }
      
      www.Dispose();
      yield return new WaitForSeconds(3);
      StartCoroutine(GetImgUrl());
	}
	
	public void OnDisable()
	{
	      switch(name){
   	     case "Tip_CameratImg_bg_Sprite":
				// Stops a pending request from starting a download after the panel closes.
				star = false;
				  break;
   	     }
	}
}
