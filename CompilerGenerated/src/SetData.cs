/*
 * Fills NGUI list and detail entries from server data and routes taps on them to other screens.
 * Each set method stores identifiers in the public fields and writes text into UILabel children at
 * fixed child indexes, then hands the image URL and a UITexture to AsyncImageDownload.Instance.
 * OnClick later reads those stored fields, chooses what to do by the GameObject's name, writes
 * shared static state on InitApp and LanralorPublic, and moves to another screen through
 * AndroidBack. A set method must therefore run before the entry can be clicked, and the prefab's
 * child order must match the indexes each method uses.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One component serves many prefab layouts; each set method assumes its own child order, so
/// calling one on the wrong prefab reads the wrong children or throws when an index is out of
/// range.
/// </summary>
public class SetData : MonoBehaviour {
	/// <summary>
	/// Main identifier of the entry; most set methods overwrite it, and OnClick copies it into
	/// InitApp or LanralorPublic for the next screen.
	/// </summary>
	public string ItemId = "";
	/// <summary>
	/// Written only by setTypeData from its int id.
	/// </summary>
	int ItemNum;
	public string ItemName = "";
	/// <summary>
	/// modelStl, Stl_Id, Stl_Image and Stl_Name are stored by the model-style set methods and are
	/// only kept on the component here, not read by OnClick.
	/// </summary>
	public string modelStl="";
	public string User_UID = "";
	public string Model_UserID = "";
	public string Stl_Id = "";
	public string Stl_Image = "";
	public string Stl_Name = "";
	public string jump_Url = "";
	/// <summary>
	/// True only when setIPrintList gets an upload_type of exactly "1".
	/// </summary>
	public bool isImageFlag;
	public string imagePrintPath = "";
	/// <summary>
	/// Holds the raw is_for_app string from the setTest methods; it is not parsed.
	/// </summary>
	public string modelTestFlag = "";
	/// <summary>
	/// Written by setAdData and saved under the PlayerPrefs key "Title" when an ad entry is
	/// clicked.
	/// </summary>
	private string Title_N = "";
	/// <summary>
	/// setModelComponent replaces this reference with the caller's dictionary rather than copying
	/// its entries.
	/// </summary>
	public Dictionary<string,object>_WebD = new Dictionary<string,object>();
	/// <summary>
	/// Layout: child 0 image, child 1 name, child 2 print count; a null name throws because Length
	/// is read first.
	/// </summary>
	public virtual void SetModelListDataOne(string id,string imageUrl,string name,string printCount){
		ItemId = id;
		// Names longer than five characters are cut to five plus "...", so "abcdefg" shows as
		// "abcde..." and "abcde" stays whole.
		if(name.Length>5)
			transform.GetChild(1).GetComponent<UILabel>().text = name.Substring(0,5)+"...";
		else
			transform.GetChild(1).GetComponent<UILabel>().text = name;
		transform.GetChild(2).GetComponent<UILabel>().text = printCount;
        // OnClick switches on this name, and it has no case for "modelItemOne", so a click on such
        // an entry only prints.
        gameObject.name = "modelItemOne";

        // The call returns before the picture arrives; the texture is filled in later by the
        // downloader.
        AsyncImageDownload.Instance.SetAsyncImage(imageUrl, transform.GetChild(0).gameObject.GetComponent<UITexture>());
    }
/// <summary>
/// Layout: image at child 0, name at 1, and like count, comment count and user name each in the
/// first grandchild of children 2, 3 and 4.
/// </summary>
public virtual	void  SetModelListDataTwo ( string id ,string imageUrl, string name, string like_count, string comment_count,string username ,string create_time)
	{
		ItemId = id;
		transform.GetChild(1).GetComponent<UILabel>().text = name;
		transform.GetChild(2).transform.GetChild(0).GetComponent<UILabel>().text = like_count;
		transform.GetChild(3).transform.GetChild(0).GetComponent<UILabel>().text = comment_count;
		// Names up to six characters stay whole, longer ones keep five plus "...", so a
		// seven-character name loses two characters and gains the ellipsis.
		transform.GetChild(4).transform.GetChild(0).GetComponent<UILabel>().text = username.Length<=6?username:username.Substring(0,5)+"...";
		transform.GetChild(5).GetComponent<UILabel>().text = create_time;
		// No OnClick case matches "modelItemTwo".
		this.gameObject.name = "modelItemTwo";
		AsyncImageDownload.Instance.SetAsyncImage(imageUrl, transform.GetChild(0).gameObject.GetComponent<UITexture>());
		
	}	



/// <summary>
/// Stores the model identifiers and the caller's dictionary, then shows the name under child 0 and
/// the print count under child 1.
/// </summary>
public virtual	void  setModelComponent ( string StlImage, string stl,string id, string modelName ,string imageUrl,string printCount,Dictionary<string,object>WebD_c)
{
	_WebD=WebD_c;
        Stl_Image = StlImage;
	Stl_Name = modelName;
	modelStl=stl;
	Stl_Id = id;
	transform.GetChild(0).GetComponentInChildren<UILabel>().text = modelName;
	transform.GetChild(1).GetComponentInChildren<UILabel>().text = printCount;
	// GetComponentInChildren checks child 0 itself before its descendants, and GetComponent then
	// returns a UITexture on that same GameObject.
	AsyncImageDownload.Instance.SetAsyncImage(imageUrl,transform.GetChild(0).GetComponentInChildren<UITexture>().gameObject.GetComponent<UITexture>());
	}	



/// <summary>
/// The user name label and the avatar texture are both searched for under child 0.
/// </summary>
public virtual	void  setComment ( string id, string username, string imageUrl , string content ,string create_time)
	{
		ItemId = id;
		transform.GetChild(0).GetComponentInChildren<UILabel>().text=username.Length<=6?username:username.Substring(0,5)+"...";
		transform.GetChild(1).GetComponentInChildren<UILabel>().text = content;
		transform.GetChild(2).GetComponentInChildren<UILabel>().text = create_time;
		AsyncImageDownload.Instance.SetAsyncImage(imageUrl,transform.GetChild(0).GetComponentInChildren<UITexture>().gameObject.GetComponent<UITexture>());
		
	}	




/// <summary>
/// Searches from this object down, so the first UILabel found gets the shortened name.
/// </summary>
public virtual	void  setPerLike (string id, string userName)
	{
		ItemId = id;
		transform.GetComponentInChildren<UILabel>().text=userName.Length<=6?userName:userName.Substring(0,5)+"...";

		
	}	



 

/// <summary>
/// ItemName is kept so that OnClick on a "MyCollect_Album_Button" can pass the album name; child 1
/// is left unchanged.
/// </summary>
public virtual	void  setAlbum(string id ,string albumName,string count)
	{
		ItemId = id;
		ItemName = albumName;
		transform.GetChild(0).GetComponent<UILabel>().text = albumName;
		transform.GetChild(2).GetComponent<UILabel>().text = count;
		
	}	




/// <summary>
/// modelId becomes ItemId and id becomes Stl_Id; the labels sit under child 1 at indexes 1, 3, 4, 6
/// and 8, and the date under child 2.
/// </summary>
public virtual	void  setAlbumOneItem (string modelId, string StlImage, string stl, string id, string imageUrl, string username, string modelName,string storage, string like_count, string comment_count, string model_size , string create_time)
{ 
Stl_Image = StlImage;
	Stl_Name = modelName;
	ItemId =modelId;
	modelStl=stl;
	Stl_Id = id;
	 transform.GetChild(0).GetComponentInChildren<UILabel>().text=username.Length<=6?username:username.Substring(0,5)+"...";
	transform.GetChild(1).transform.GetChild(3).GetComponentInChildren<UILabel>().text = like_count;
	transform.GetChild(1).transform.GetChild(4).GetComponentInChildren<UILabel>().text = comment_count;
	transform.GetChild(1).transform.GetChild(1).GetComponent<UILabel>().text = modelName;
	transform.GetChild(1).transform.GetChild(6).GetComponent<UILabel>().text = storage;
	transform.GetChild(1).transform.GetChild(8).GetComponent<UILabel>().text = model_size;
	transform.GetChild(2).transform.GetChild(1).GetComponent<UILabel>().text = 	create_time;
    AsyncImageDownload.Instance.SetAsyncImage(imageUrl,transform.GetChild(1).GetComponentInChildren<UITexture>().gameObject.GetComponent<UITexture>());
		}	




  

/// <summary>
/// Same layout as setAlbumOneItem, except that child 6 shows the model count and child 7 the date.
/// </summary>
public virtual		void  setAlbumTwoItem (string id, string imageUrl, string username, string modelName, int model_count, string like_count, string comment_count, string create_time)
	{

		ItemId = id;
		transform.GetChild(0).GetComponentInChildren<UILabel>().text=username.Length<=6?username:username.Substring(0,5)+"...";
		transform.GetChild(1).transform.GetChild(3).GetComponentInChildren<UILabel>().text = like_count;
		transform.GetChild(1).transform.GetChild(4).GetComponentInChildren<UILabel>().text = comment_count;
		transform.GetChild(1).transform.GetChild(1).GetComponent<UILabel>().text = modelName;
		// The int count is joined to the suffix "个", so 3 shows as "3个".
		transform.GetChild(1).transform.GetChild(6).GetComponent<UILabel>().text = model_count + "个";
		transform.GetChild(1).transform.GetChild(7).GetComponent<UILabel>().text = create_time;
        AsyncImageDownload.Instance.SetAsyncImage(imageUrl,transform.GetChild(1).GetComponentInChildren<UITexture>().gameObject.GetComponent<UITexture>());

    }	



/// <summary>
/// Only the name label at child 3 is written; the texture is the first one found from this object
/// downward.
/// </summary>
public virtual	void  setAlbumSeriesItem (string modelId, string StlImage, string stl, string stlId, string imageUrl, string name)
{
Stl_Image = StlImage;
Stl_Name = name; 
		ItemId = 	modelId;
		modelStl = stl;
		Stl_Id = stlId;
		
		transform.GetChild(3).GetComponent<UILabel>().text = name;

        AsyncImageDownload.Instance.SetAsyncImage(imageUrl,gameObject.GetComponentInChildren<UITexture>().gameObject.GetComponent<UITexture>());

    }	



/// <summary>
/// Album names longer than four characters are cut to four plus "...", so "abcde" shows as
/// "abcd...".
/// </summary>
public virtual	void  setAlbumList (string id ,string albumName)
		{
	ItemId = id;
	string albumName_Des="";
if(albumName.Length>4)
	albumName_Des=albumName.Substring(0,4)+"...";
else
	albumName_Des=albumName;
transform.GetComponentInChildren<UILabel>().text =albumName_Des;
	

}	



 

/// <summary>
/// Stores the print record's identifiers and flags, then fills the print settings under child 2 and
/// the print count under child 3.
/// </summary>
public virtual 	void setIPrintList(string StlId,string upload_type,string image,string StlImage, string uid, string user_id, string stl, string product_id, string userName, string imageUrl, string modelName, string like_count, string comment_count,string layer,string fill,string speed,string support,string substrate, string print_time,string print_count)
{
isImageFlag=upload_type.Equals("1")?true:false;
	imagePrintPath=image;
       Stl_Image = StlImage;
	Stl_Name = modelName;
	User_UID = uid;
	Model_UserID = user_id;
	modelStl = stl;
	ItemId = product_id;
	Stl_Id = StlId;
	// Unlike the user name rule, this keeps six characters before "...", so "abcdefgh" shows as
	// "abcdef...".
	transform.GetChild(2).transform.GetChild(2).GetComponent<UILabel>().text = modelName.Length<=6?modelName:modelName.Substring(0,6)+"...";
	transform.GetChild(2).transform.GetChild(3).GetComponentInChildren<UILabel>().text = like_count;
	transform.GetChild(2).transform.GetChild(4).GetComponentInChildren<UILabel>().text = comment_count;
	transform.GetChild(2).transform.GetChild(5).GetComponentInChildren<UILabel>().text = layer;
	transform.GetChild(2).transform.GetChild(6).GetComponentInChildren<UILabel>().text =fill;
	transform.GetChild(2).transform.GetChild(7).GetComponentInChildren<UILabel>().text = speed;
	// support and substrate are Localization keys, shown in the current language; a key with no
	// entry is shown as the key itself.
	transform.GetChild(2).transform.GetChild(8).GetComponentInChildren<UILabel>().text = Localization.Get(support);
	transform.GetChild(2).transform.GetChild(9).GetComponentInChildren<UILabel>().text =   Localization.Get(substrate);
	// print_time must be a whole number string; int.Parse throws on empty, null or non-numeric
	// input.
	int time = int.Parse(print_time);
	// time/3600 is integer division, so the fraction is dropped before rounding: 5400 gives 1 and
	// 7199 gives 1.
	transform.GetChild(2).transform.GetChild(10).GetComponentInChildren<UILabel>().text =  Mathf.RoundToInt(time/3600)+"";
	transform.GetChild(3).transform.GetChild(0).GetComponent<UILabel>().text = print_count;

AsyncImageDownload.Instance.SetAsyncImage(imageUrl,transform.GetChild(2).GetComponentInChildren<UITexture>().gameObject.GetComponent<UITexture>());
		
	}	



/// <summary>
/// Stores the link and title for the "ModelLibrary_adItem" click; the image goes on a UITexture on
/// this object itself.
/// </summary>
public virtual	void setAdData(string jumpUrl,string _Url,string Title_name)
	{
		jump_Url = jumpUrl;
		Title_N = Title_name;
        AsyncImageDownload.Instance.SetAsyncImage(_Url,gameObject.GetComponent<UITexture>());
    }



/// <summary>
/// ItemName keeps the full TypeName even when the label is shortened.
/// </summary>
public virtual	void setTypeData(int id,string TypeName, string name, string _Url)
	{
		ItemNum = id;
        AsyncImageDownload.Instance.SetAsyncImage(_Url,transform.GetChild(1).gameObject.GetComponent<UITexture>());

		// Type names longer than nine characters show nine plus "...".
		if(TypeName.Length>9)
			transform.GetChild(2).GetComponent<UILabel>().text = TypeName.Substring(0,9)+"...";
		else
			transform.GetChild(2).GetComponent<UILabel>().text = TypeName;
	ItemName = TypeName;
	}



/// <summary>
/// ItemId and ItemName feed the "ModelClassifySecondType" and "ModelLibrary_TypeSecItem" cases in
/// OnClick.
/// </summary>
public virtual	void setSecType(string id, string name,string _Url)
	{
		ItemId = id;
        
    AsyncImageDownload.Instance.SetAsyncImage(_Url,transform.GetChild(0).gameObject.GetComponent<UITexture>());
		transform.GetChild(1).GetComponent<UILabel>().text = name;
		ItemName = name;
	}



 
 

/// <summary>
/// Labels sit under child 0 at indexes 2, 4 and 6 and the date under child 1 at index 2; username
/// is accepted but not shown.
/// </summary>
public virtual	void  setMyModelList ( string StlImage, string stlId, string stl,string id, string username ,string create_time,string _Url, string name,string attachmentsize,string Modelsize)
{
	Stl_Image = StlImage;
	Stl_Name = name;
	modelStl=stl;
	ItemId = id;
	Stl_Id = stlId;
	transform.GetChild(0).transform.GetChild(2).GetComponent<UILabel>().text=name;
	transform.GetChild(0).transform.GetChild(4).GetComponent<UILabel>().text=attachmentsize;
	transform.GetChild(0).transform.GetChild(6).GetComponent<UILabel>().text=Modelsize;
	transform.GetChild(1).transform.GetChild(2).GetComponent<UILabel>().text=create_time;
	AsyncImageDownload.Instance.SetAsyncImage(_Url,transform.GetChild(0).GetComponentInChildren<UITexture>().gameObject.GetComponent<UITexture>());
	
}	




 

/// <summary>
/// Same data as setMyModelList but for a layout whose label indexes are one lower: 1, 3 and 5, and
/// the date at 1.
/// </summary>
public virtual 	void setIUploadList(string StlImage, string stlId, string stl, string id, string create_time, string _Url, string name, string attachmentsize, string Modelsize)
{
	Stl_Image = StlImage;
	Stl_Name = name;
	modelStl = stl;
	ItemId = id;
	Stl_Id = stlId;

    transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text= name;
	transform.GetChild(0).GetChild(3).GetComponent<UILabel>().text = attachmentsize;
	transform.GetChild(0).GetChild(5).GetComponent<UILabel>().text = Modelsize;
	transform.GetChild(1).GetChild(1).GetComponent<UILabel>().text = create_time;
		AsyncImageDownload.Instance.SetAsyncImage(_Url,transform.GetChild(0).GetComponentInChildren<UITexture>().gameObject.GetComponent<UITexture>());
    
}	




 

/// <summary>
/// Stores the owner ids User_UID and Model_UserID along with the model ids; storage is accepted but
/// not written to a label here.
/// </summary>
public virtual 	void setGoodRecomData(string StlImage, string stlId,  string uid, string user_id, string stl, string id, string imageUrl, string username, string modelName , string storage,string like_count, string comment_count,string model_size  , string create_time) {
 Stl_Image = StlImage;
	Stl_Name = modelName;
	User_UID = uid;
	Model_UserID = user_id;
	modelStl = stl;
	ItemId = id;
	Stl_Id = stlId;
	
	 transform.GetChild(0).GetComponentInChildren<UILabel>().text=username.Length<=6?username:username.Substring(0,5)+"...";
	transform.GetChild(1).transform.GetChild(2).GetComponentInChildren<UILabel>().text = like_count;
	transform.GetChild(1).transform.GetChild(3).GetComponentInChildren<UILabel>().text = comment_count;
	transform.GetChild(1).transform.GetChild(1).GetComponent<UILabel>().text = modelName;
	transform.GetChild(1).transform.GetChild(7).GetComponent<UILabel>().text = model_size;
	transform.GetChild(2).transform.GetChild(0).GetComponent<UILabel>().text = create_time;
        AsyncImageDownload.Instance.SetAsyncImage(imageUrl,transform.GetChild(1).GetComponentInChildren<UITexture>().gameObject.GetComponent<UITexture>());



	}



	



/// <summary>
/// Same as setGoodRecomData, with the storage label added at index 5 of child 1.
/// </summary>
public virtual 	void setSearchData(string StlImage, string stlId,  string uid, string user_id, string stl, string id, string imageUrl, string username, string modelName , string storage,string like_count, string comment_count,string model_size , string create_time)
{

 Stl_Image = StlImage;
	Stl_Name = modelName;
	User_UID = uid;
	Model_UserID = user_id;
	modelStl = stl;
	ItemId = id;
	Stl_Id = stlId;
	
	 transform.GetChild(0).GetComponentInChildren<UILabel>().text=username.Length<=6?username:username.Substring(0,5)+"...";
	transform.GetChild(1).transform.GetChild(2).GetComponentInChildren<UILabel>().text = like_count;
	transform.GetChild(1).transform.GetChild(3).GetComponentInChildren<UILabel>().text = comment_count;
	transform.GetChild(1).transform.GetChild(1).GetComponent<UILabel>().text = modelName;
	transform.GetChild(1).transform.GetChild(5).GetComponent<UILabel>().text = storage;
	transform.GetChild(1).transform.GetChild(7).GetComponent<UILabel>().text = model_size;
	transform.GetChild(2).transform.GetChild(0).GetComponent<UILabel>().text = create_time;
    AsyncImageDownload.Instance.SetAsyncImage(imageUrl,transform.GetChild(1).GetComponentInChildren<UITexture>().gameObject.GetComponent<UITexture>());

}





	//试玩厅接口
public virtual	void  setTestOneItem (string modelId, string StlImage, string stl,string id, string imageUrl, string username, string modelName,string storage, string like_count, string comment_count, string model_size , string create_time,string is_for_app)
{ 
	// Same fields and layout as setAlbumOneItem, plus the is_for_app flag.
	Stl_Image = StlImage;
	Stl_Name = modelName;
	ItemId =modelId;
	modelStl=stl;
	Stl_Id = id;
	modelTestFlag=is_for_app;
	 transform.GetChild(0).GetComponentInChildren<UILabel>().text=username.Length<=6?username:username.Substring(0,5)+"...";
	transform.GetChild(1).transform.GetChild(3).GetComponentInChildren<UILabel>().text = like_count;
	transform.GetChild(1).transform.GetChild(4).GetComponentInChildren<UILabel>().text = comment_count;
	transform.GetChild(1).transform.GetChild(1).GetComponent<UILabel>().text = modelName;
	transform.GetChild(1).transform.GetChild(6).GetComponent<UILabel>().text = storage;
	transform.GetChild(1).transform.GetChild(8).GetComponent<UILabel>().text = model_size;
	transform.GetChild(2).transform.GetChild(1).GetComponent<UILabel>().text = 	create_time;
        AsyncImageDownload.Instance.SetAsyncImage(imageUrl,transform.GetChild(1).GetComponentInChildren<UITexture>().gameObject.GetComponent<UITexture>());

}	
//试玩厅接口
public virtual	void  setTestTwoItem (string id, string imageUrl, string username, string modelName, int model_count, string like_count, string comment_count, string create_time)
{
	// Same layout and count suffix as setAlbumTwoItem.
	ItemId = id;
	 transform.GetChild(0).GetComponentInChildren<UILabel>().text=username.Length<=6?username:username.Substring(0,5)+"...";
	transform.GetChild(1).transform.GetChild(3).GetComponentInChildren<UILabel>().text = like_count;
	transform.GetChild(1).transform.GetChild(4).GetComponentInChildren<UILabel>().text = comment_count;
	transform.GetChild(1).transform.GetChild(1).GetComponent<UILabel>().text = modelName;
	transform.GetChild(1).transform.GetChild(6).GetComponent<UILabel>().text = model_count + "个";
	transform.GetChild(1).transform.GetChild(7).GetComponent<UILabel>().text = create_time;
        AsyncImageDownload.Instance.SetAsyncImage(imageUrl,transform.GetChild(1).GetComponentInChildren<UITexture>().gameObject.GetComponent<UITexture>());

    }	

//试玩厅接口
public virtual 	void setTestSeriesItem(string modelId, string StlImage, string stl, string stlId, string imageUrl, string name,string is_for_app)
 {
	// Same as setAlbumSeriesItem, plus the is_for_app flag.
	modelTestFlag=is_for_app;
Stl_Image = StlImage;
	Stl_Name = name; 
		ItemId =modelId;
		modelStl = stl;
		Stl_Id = stlId;
		
		transform.GetChild(3).GetComponent<UILabel>().text = name;
        AsyncImageDownload.Instance.SetAsyncImage(imageUrl,gameObject.GetComponentInChildren<UITexture>().gameObject.GetComponent<UITexture>());

    }	

//Language
public virtual 	void setLanguage(string langueName)
{
	// Only the label at child 2 changes; the language itself is switched in OnClick by reading
	// label text.
	transform.GetChild(2).GetComponent<UILabel>().text = langueName;
	}

/// <summary>
/// NGUI sends OnClick to the tapped object, and the action depends only on the GameObject name, so
/// renaming a prefab breaks its routing.
/// </summary>
public virtual	void  OnClick (){
		// Logs the name that the switch below is matched against.
		print("========="+this.name);
	// Names without a case, including the ones set by the list methods above, do nothing here.
	switch(this.name)
	{

	 
		// Album entries only end the switch; nothing is stored or opened.
		case "albumItem":
		break;

		
		
		// Passes the type name and clears the description flag before opening the screen held at
		// index 3 of InitApp.static_GameOb.
		case "ModelLibrary_TypeSecItem":
		InitApp.ModelTypeName = this.ItemName;
		InitApp.ModelLibraryDesFlag = false;
		AndroidBack.nextScene(InitApp.static_GameOb[3]);
		break;
		// The stored ItemId becomes the selected model id for the screen at index 5.
		case "ModelLibrary_RecommendModel":
		LanralorPublic.modelId = this.ItemId;
		InitApp.ModelLibraryDesFlag = false;
		AndroidBack.nextScene(InitApp.static_GameOb[5]);
		break;
		// Passes both the id and the second-level type name, which setSecType stored.
		case "ModelClassifySecondType":
		InitApp.ModelListId = this.ItemId;
		InitApp.ModelTypeDesFlag = false;
		InitApp.ModelSecTypeName=this.ItemName;
		AndroidBack.nextScene(InitApp.static_GameOb[4]);
		break;
		// Opens the same screen at index 5 as the recommended model case, with a different flag
		// cleared.
		case "ModelListItem":
		LanralorPublic.modelId = this.ItemId;
		InitApp.ModelListDesFlag = false;
		AndroidBack.nextScene(InitApp.static_GameOb[5]);
		break;
		// Passes the id and name stored by setAlbum.
		case "MyCollect_Album_Button":
		  //jump to album info
		InitApp.AlbumInfoId = this.ItemId;
		InitApp.AlbumInfoName = this.ItemName;
		AndroidBack.nextScene(InitApp.static_GameOb[7]);
		break;
		// Only records the selected album id; the screen does not change.
		case "AlbumInfo_SetlectAlbum_Toggle":
		InitApp.AlbumSelectId = this.ItemId;
		print("======="+this.ItemId);
		break;

		//广告点击

		case "ModelLibrary_adItem":
		// The link and title are handed over through PlayerPrefs rather than static fields, then
		// the screen at index 29 opens.
		PlayerPrefs.SetString("Jump_",jump_Url);
		PlayerPrefs.SetString("Title",Title_N);
		AndroidBack.nextScene(InitApp.static_GameOb[29]);
		break;
		
		// The language is picked by comparing the first label's text with three fixed names.
		case "SelectLanguage_Lan_Toggle":
		
		// Set before any match, so it is true even when the label text matches none of the names.
		InitApp.languageboo = true;
		// The English case leaves the shared font as it is; the two Chinese cases swap the dynamic
		// font of the UIFont at index 33.
		if(this.gameObject.GetComponentInChildren<UILabel>().text=="English")
			{
				print("======1====");
				Localization.language="English";
				LanralorPublic.languageFlag = "us";
				LanralorPublic.SysLanguage="English";
			}else if(this.gameObject.GetComponentInChildren<UILabel>().text=="简体中文")
			{
InitApp.static_GameOb[33].GetComponent<UIFont>().dynamicFont = InitApp.static_Font[0];
// MarkAsChanged makes labels using this font rebuild with the new dynamic font.
InitApp.static_GameOb[33].GetComponent<UIFont>().MarkAsChanged();  
				Localization.language="简体中文";
				LanralorPublic.languageFlag = "cn";
				LanralorPublic.SysLanguage="简体中文";
				print("======2====");
			}else if(this.gameObject.GetComponentInChildren<UILabel>().text=="繁體中文")
			{
				InitApp.static_GameOb[33].GetComponent<UIFont>().dynamicFont = InitApp.static_Font[1];
				InitApp.static_GameOb[33].GetComponent<UIFont>().MarkAsChanged();  
				Localization.language="繁體中文";
				LanralorPublic.languageFlag = "tw";
				LanralorPublic.SysLanguage="繁體中文";
				print("======3====");
			}
			
			
			// Saved even when no name matched, in which case the previous languageFlag is written
			// again.
			PlayerPrefs.SetString("languageFlag",LanralorPublic.languageFlag);
			InitApp.Laug_ReS = true;
			InitApp.Langu_Mode = true;
			// Leaves through BackScene after setting the reload flags, instead of opening a new
			// screen.
			AndroidBack.BackScene();
		break;
		
		
		
		}
	
}


}
