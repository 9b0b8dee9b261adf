/*
 * Loads a photo into an NGUI texture, turns it grayscale, and sizes it to fit within 512 pixels on
 * its longer side; it can also invert the photo's colours. Each instance acts by its GameObject
 * name. On "PrintPhoto_Texture", OnEnable starts LoadTexture with GO[0] as the cut texture and
 * GO[1] as the clipping panel. The button instances invert GO[0]'s texture or go back a scene.
 * Results are passed on through static fields such as LanralorPublic.imagePrintSize and
 * InitApp.cut_w/cut_h.
 */
using UnityEngine;
using System.Collections;
using MiniJSON;
using System.Collections.Generic;

[System.Serializable]
public class UpLoadPhoto : MonoBehaviour {

	public GameObject[] GO;
	public bool invertFlag = false;
	
	
	public void OnEnable () {
        switch (name) {

        case "PrintPhoto_Texture":
            // Loads when a path is set or when isImageFlag is raised; with the flag raised,
            // LoadTexture ignores the path argument.
            if (!InitApp.printPicPath.Equals(string.Empty) || InitApp.isImageFlag) StartCoroutine(LoadTexture(InitApp.printPicPath, GO[0], GO[1]));
            break;

        }
	}
	
	public void OnClick () {
        switch (name) {
        case "ReverseImage_Button":
            InvertImage();
            break;

        case "Upload_SelectPar_Sprite":
        case "UploadSelectPar_Cancel_Button":
            AndroidBack.BackScene();
            break;
        }
	}

    public IEnumerator LoadTexture(string imagePath, GameObject cut, GameObject pan)
    {
        string localPath = null;
        // The flag picks LanralorPublic.printImagePath as the URL and is cleared at once, so the
        // next load falls back to the local file path.
        if (InitApp.isImageFlag)
        {
            localPath = LanralorPublic.printImagePath;
            InitApp.isImageFlag = false;
        }
        else localPath = "file:///" + imagePath;
        WWW www = new WWW(localPath);
        do
            yield return null;
        while (!www.isDone);
        UITexture ut = (UITexture)GetComponent(typeof(UITexture));
        Texture2D image = www.texture;
        // Stores the full pixel size before any scaling; UploadSelectPar divides it by 5 for its
        // default print size.
        LanralorPublic.imagePrintSize = new Vector2(image.width,image.height);
        for (int y = 0; y < image.height; y++)
        {
            for (int x = 0; x < image.width; x++)
            {
                // Each pixel's RGB is replaced by its grayscale value; Apply below uploads the
                // edited pixels to the GPU.
                float Gray = image.GetPixel(x, y).grayscale;
                image.SetPixel(x, y, new Color(Gray, Gray, Gray));
            }
        }
        image.Apply();
        InitApp.cut_w = image.width;
        InitApp.cut_h = image.height;
        Vector4 clip;
        // A square image takes the else branch. For 1024x768, the longer side becomes 512 and the
        // other becomes 768*512/1024 = 384, with integer division truncating.
        if (image.width > image.height)
        {//width more than height
            if (image.width > 512)
            {//width more than 512
                UITexture image_ut_cut = (UITexture)cut.GetComponent(typeof(UITexture));
                ut.SetDimensions(512, image.height * 512 / image.width);
                image_ut_cut.SetDimensions(512, image.height * 512 / image.width);
                int cutWidth = 512;
                // clipRange is a Vector4 value, so it is copied, its z (clip width) or w (clip
                // height) set, and then written back.
                clip = pan.GetComponent<UIPanel>().clipRange;
                clip.z = cutWidth;
                pan.GetComponent<UIPanel>().clipRange = clip;
                int cutHegith = image.height * 512 / image.width;
                clip = pan.GetComponent<UIPanel>().clipRange;
                clip.w = cutHegith;
                pan.GetComponent<UIPanel>().clipRange = clip;
            }
            else
            {
                UITexture image_ut_cut = (UITexture)cut.GetComponent(typeof(UITexture));
                ut.SetDimensions(image.width, image.height);
                image_ut_cut.SetDimensions(image.width, image.height);
                int cutWidth = image.width;
                clip = pan.GetComponent<UIPanel>().clipRange;
                clip.z = cutWidth;
                pan.GetComponent<UIPanel>().clipRange = clip;
                int cutHegith = image.height;
                clip = pan.GetComponent<UIPanel>().clipRange;
                clip.w = cutHegith;
                pan.GetComponent<UIPanel>().clipRange = clip;
            }
            
        }
        else
        {
            // Height is the longer or equal side. For 600x900 the size becomes 512*600/900 = 341
            // (truncated) by 512.
            if (image.height > 512)
            {
                UITexture image_ut_cut = (UITexture)cut.GetComponent(typeof(UITexture));
                ut.SetDimensions(512 * image.width / image.height, 512);
                image_ut_cut.SetDimensions(512 * image.width / image.height, 512);
                int cutWidth = 512 * image.width / image.height;
                clip = pan.GetComponent<UIPanel>().clipRange;
                clip.z = cutWidth;
                pan.GetComponent<UIPanel>().clipRange = clip;
                int cutHegith = 512;
                clip = pan.GetComponent<UIPanel>().clipRange;
                clip.w = cutHegith;
                pan.GetComponent<UIPanel>().clipRange = clip;
            }
            else
            {
                UITexture image_ut_cut = (UITexture)cut.GetComponent(typeof(UITexture));
                ut.SetDimensions(image.width, image.height);
                image_ut_cut.SetDimensions(image.width, image.height);
                int cutWidth = image.width;
                clip = pan.GetComponent<UIPanel>().clipRange;
                clip.z = cutWidth;
                pan.GetComponent<UIPanel>().clipRange = clip;
                int cutHegith = image.height;
                clip = pan.GetComponent<UIPanel>().clipRange;
                clip.w = cutHegith;
                pan.GetComponent<UIPanel>().clipRange = clip;
            }
        }

        // The texture is assigned only after both widgets and the panel clip have been sized.
        ut.mainTexture = image;
    }
	
	/// <summary>
	/// Inverts the texture on GO[0] in place, so two calls restore the original; the upload's invert
	/// comes from PhotoPrint's raised / sunk toggles.
	/// </summary>
	public void InvertImage ()
	{
		UITexture ut_bg = (UITexture)GO[0].GetComponent(typeof(UITexture));
		Texture2D image = (Texture2D)((UITexture)GO[0].GetComponent(typeof(UITexture))).mainTexture;
		for (int y = 0; y < image.height; y++) {
			for (int x = 0; x < image.width; x++) {
				Color pixel = image.GetPixel(x, y);
				// Each channel becomes 1 minus itself, e.g. 0.2 becomes 0.8; the three-argument
				// Color sets alpha to 1.
				image.SetPixel (x, y, new Color (1 - pixel.r, 1 - pixel.g, 1 - pixel.b));
			}
		}
		image.Apply ();
		ut_bg.mainTexture = image;
		// Only images within 512x512 snap to pixel size, so larger ones keep the scaled size set
		// by LoadTexture.
		if (image.width <= 512 && image.height <= 512) ut_bg.MakePixelPerfect ();
	}
}
