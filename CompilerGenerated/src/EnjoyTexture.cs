/*
 * Composites two UITexture images pixel by pixel into a new 512×512 texture, shows it on GO[2] and
 * writes it as PNG to Screenshot.png in persistentDataPath, replacing any earlier file. AddBox
 * lays the box image over the main one; PulSide keeps the main image only where the box is drawn.
 */
using UnityEngine;

public class EnjoyTexture : MonoBehaviour {
	public GameObject[] GO;

	Texture2D Ate;
	Texture2D Bte;
	Texture2D Ote;

	void Start () { }
	void Update () { }

	void OnEnable () { }

	public Texture2D AddBox(GameObject MianTe, GameObject BoxTe) {
		Ate = (Texture2D)MianTe.GetComponent<UITexture>().mainTexture;
		Bte = (Texture2D)BoxTe.GetComponent<UITexture>().mainTexture;
		Ote = new Texture2D(512,512);
		
		// The loop runs over the main texture's size, so output pixels outside it keep their
		// initial content, and GetPixel needs both source textures readable. Example: a box pixel
		// (1,0,0,1) wins, while a (0,0,0,0) one shows the main pixel.
		for(int i = 0; i < Ate.height; i++){
			for(int j = 0; j < Ate.width; j++){
				if(Bte.GetPixel(j,i)!=new Color(0,0,0,0)){
					Ote.SetPixel(j,i,Bte.GetPixel(j,i));
				}else{
					Ote.SetPixel(j,i,Ate.GetPixel(j,i));
				}
			}
		}
		Ote.Apply();
		GO[2].GetComponent<UITexture>().mainTexture=Ote;
		GO[2].GetComponent<UITexture>().MakePixelPerfect();
		
		byte[] bytes = Ote.EncodeToPNG();
		
		string filePath = Application.persistentDataPath + "/Screenshot.png";
		System.IO.File.WriteAllBytes(filePath,bytes);
		Debug.Log(string.Format("截屏了一张照片: {0}", filePath));
		
		
		return Ote;
	}
	
	public Texture2D PulSide(GameObject MianTe, GameObject BoxTe) {
		Ate = (Texture2D)MianTe.GetComponent<UITexture>().mainTexture;
		Bte = (Texture2D)BoxTe.GetComponent<UITexture>().mainTexture;
		Ote = new Texture2D(512,512);
		
		for(int i = 0; i < Ate.height; i++){
			for(int j = 0; j < Ate.width; j++){
				if(Bte.GetPixel(j,i)!=new Color(0,0,0,0)){
					Ote.SetPixel(j,i,Ate.GetPixel(j,i));
				}else{
					Ote.SetPixel(j,i,Bte.GetPixel(j,i));
				}
			}
		}
		Ote.Apply();
		GO[2].GetComponent<UITexture>().mainTexture=Ote;
		GO[2].GetComponent<UITexture>().MakePixelPerfect();
		
		byte[] bytes = Ote.EncodeToPNG();
		
		string filePath = Application.persistentDataPath + "/Screenshot.png";
		System.IO.File.WriteAllBytes(filePath,bytes);
		Debug.Log(string.Format("截屏了一张照片: {0}", filePath));
		
		return Ote;
	}
}
