/*
 * Handles every button click in the app's NGUI screens with one component, choosing the action by
 * the clicked GameObject's name and reading the per-button GO slots set up in the scene. Most
 * cases copy ids, URLs and names from a nearby SetData or ModelInfoSTL into the static InitApp and
 * LanralorPublic fields, then open another screen through AndroidBack.nextScene; the print screen
 * is static_GameOb[9] and model details is static_GameOb[5]. The album, like and collect actions
 * run as coroutines that post a WWWForm with the session cookie, parse the MiniJSON reply and show
 * its "msg" text in a popup label. Print actions first check that a machine size is stored and
 * otherwise call InitApp.NotMacGo. UpLoad turns the current pottery mesh into STL on a worker
 * thread and waits for it before opening the print screen.
 */
using System;

using UnityEngine;
using System.Collections; 
using System.Collections.Generic;
using System.Threading;




/// <summary>
/// One instance sits on each clickable object, and the same class covers dozens of buttons, so the
/// meaning of GO and of the private flags depends on which button this instance is attached to.
/// </summary>
[Serializable()]
public class ButtonOnclick : MonoBehaviour
{
	/// <summary>
	/// Scene-assigned targets whose meaning changes per button name; for example, GO[0] is a popup
	/// to open for the "More" sprites but the ModelInfoSTL holder for ModelInfoSTL_Print2_Button. A
	/// case that reads a slot the scene did not fill throws when clicked.
	/// </summary>
	public GameObject[] GO;
	private bool ModelLibrary_moreFlag;
	private bool potteryMoreFlag;
	private bool modelAdjustMoreFlag;
	/// <summary>
	/// Open state for the model-list "More" popup, kept per instance and starting false, so the
	/// first click opens it.
	/// </summary>
	private bool modelListMoreFlag;
	/// <summary>
	/// Open state for the album "More" popup, toggled the same way as modelListMoreFlag.
	/// </summary>
	private bool albumInfoMoreFlag;
	public int page_count;


/// <summary>
/// NGUI calls OnClick on the clicked object. The switch matches the GameObject's exact name, so
/// renaming an object in the scene silently changes or removes its behaviour, and names with no
/// case do nothing.
/// </summary>
public virtual void  OnClick (){
	
	// Logs the clicked object's name, which is the key that decides the branch below.
	print("========="+name);
	switch(name){
		case "ModelLibrary_More_Sprite":
			NGUITools.SetActiveSelf(GO[0],true);
			break;
		case "ModelLibrary_ModelType_Sprite":
			NGUITools.SetActiveSelf(GO[0],false);
			break;
		case "ModeList_SwitchStyle_Sprite":
			// Both branches switch the style and leave modeListLoadFlag false, whatever its
			// previous value was.
			if(InitApp.modeListLoadFlag){
				ModeList_SwitchStyle();
				InitApp.modeListLoadFlag = false;
			}else{
				ModeList_SwitchStyle();
				InitApp.modeListLoadFlag = false;
			}
			break;
		case "ModeList_Hot_Button":
			// The three sort buttons differ only in the order_type sent: 1, 2 or 3.
			StartCoroutine( ModelListType(1));
			break;
		case "ModeList_Good_Button":
			StartCoroutine( ModelListType(2));
			break;
		case "ModeList_New_Button":
			StartCoroutine( ModelListType(3));
			break;
			
		case "HandPainted_Button"://转到手绘
			// getImageFlag is set before the scene change so the next screen sees the value 2 when
			// it opens.
			InitApp.getImageFlag = 2;
			AndroidBack.nextScene(GO[0]);
			break;
			
		case "ModelInfoSTL_Like_Toggle":
			// The toggle is set back to the stored like state here, so its checkmark changes only
			// when likeModel gets errorCode 0 and flips the state itself.
			if(InitApp.modelInfoLike){
				(this.gameObject.GetComponent(typeof(UIToggle)) as UIToggle).value=true;
			}else{
				(this.gameObject.GetComponent(typeof(UIToggle)) as UIToggle).value=false;
			}
			StartCoroutine(likeModel());//赞模型
			break;
			
		// Both collect toggles, GO[0] and this one, are forced to the stored state. The request
		// itself is not sent here; it is sent when ModelInfo_Sure_Button runs modelInfoCollect
		// after panel GO[1] is shown.
		case "ModelInfoSTL_Collect_Toggle"://收藏模型
			if(InitApp.modelInfoCollect){
				(GO[0].GetComponent(typeof(UIToggle)) as UIToggle).value=true;
				(this.gameObject.GetComponent(typeof(UIToggle)) as UIToggle).value = true;
					
			}else{
				(GO[0].GetComponent(typeof(UIToggle)) as UIToggle).value=false;
				(this.gameObject.GetComponent(typeof(UIToggle)) as UIToggle).value = false;
			}
			
			NGUITools.SetActiveSelf(GO[1],true);
			break;
			
			
			case "ModelInfoSTL_Print1_Button":
				// An empty Machines_Actual_H is treated as "no machine set", which sends the user
				// to NotMacGo instead of printing. This same test guards every direct-print case
				// below.
				if(InitApp.Machines_Actual_H != string.Empty){
					InitApp.ModelInfoStlFlag = false;
					// The model id comes from the details screen's ModelInfoSTL, but the STL id,
					// web print data, name and URL come from the parent row's SetData.
					LanralorPublic.modelId = (InitApp.static_GameOb[5].GetComponent(typeof(ModelInfoSTL)) as ModelInfoSTL).modelId;
					LanralorPublic.stlId = (transform.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;
					// merge must run before GotoPrint so the print screen starts with the support
					// mode taken from this STL's web data.
					merge((transform.parent.GetComponent(typeof(SetData)) as SetData)._WebD);	
					InitApp.StlName = (transform.parent.GetComponent(typeof(SetData)) as SetData).Stl_Name;
					GotoPrint((transform.parent.GetComponent(typeof(SetData)) as SetData).modelStl);
					print("=======模型名称为：======="+(InitApp.StlName));
				}else{
					InitApp.NotMacGo();
				}
				break;
			// Same flow as Print1, but every value, including the URL, comes from the ModelInfoSTL
			// on GO[0] rather than from a row's SetData.
			case "ModelInfoSTL_Print2_Button":
				if(InitApp.Machines_Actual_H != string.Empty){
					InitApp.ModelInfoStlFlag = false;
				LanralorPublic.modelId = (GO[0].GetComponent(typeof(ModelInfoSTL)) as ModelInfoSTL).modelId;
				LanralorPublic.stlId = (GO[0].GetComponent(typeof(ModelInfoSTL)) as ModelInfoSTL).stlId;
				merge((GO[0].GetComponent(typeof(ModelInfoSTL)) as ModelInfoSTL)._WebD);	
				InitApp.StlName = (GO[0].GetComponent(typeof(ModelInfoSTL)) as ModelInfoSTL).Stl_Name;
				GotoPrint((GO[0].GetComponent(typeof(ModelInfoSTL)) as ModelInfoSTL).stlUrl);
				}else{
					InitApp.NotMacGo();
				}
				break;
			//添加专辑弹出框-点击确定按钮
			case "AddALbum_Add_Label":
				StartCoroutine(AddALbum());
				break;
			//泥塑-更多
			case "CreatePottery_More_Button":	//更多
				NGUITools.SetActiveSelf(GO[0],true);
				break;
			//泥塑-刷新
			case "CreatePottery_Reset_Button":
				potteryReset();
				break;
			//泥塑-装饰
			case "CreatePottery_Decoration_Button":
				NGUITools.SetActiveSelf(GO[0],true);
				break;
			//泥塑-装饰-取消
			case "CreatePottery_ToggleReset_Button"://类型取消
				NGUITools.SetActiveSelf(GO[0],false);
				break;
			//打印-更多
			case "Print_More_Button":
				modelAdjustMore();
				break;
			//模型列表-更多
			case "ModeList_More_Button":
				modelListMore();
				break;
			//专辑模型-选择专辑
			case "AlbumInfo_SelectAlbum_Button":	//更多-选择专辑
				AlbumInfo_SelectAlbum();
				break;
			//专辑模型-更多选择专辑-取消
			case "AlbumInfo_Cancel_Button":
				NGUITools.SetActiveSelf(GO[0],false);
				break;
			//专辑模型-更多选择专辑-确定
			case "AlbumInfo_Sure_Button":
				// AlbumInfoModelId was stored earlier by AlbumInfo_SelectAlbum when the album
				// picker was opened.
				StartCoroutine(AlbumInfoCollect(InitApp.AlbumInfoModelId));
				break;
			//专辑模型-更多
			case "AlbumInfo_More_Button":
				AlbumInfo_More();
				break;
			//专辑模型-更多-修改专辑
			case "AlbumInfo_UpdateAlbum_Button":
				NGUITools.SetActiveSelf(GO[0],true);
				break;
			//专辑模型-更多-删除专辑
			case "AlbumInfo_DeleteAlbum_Button":	
				StartCoroutine(DeleteAlbum());
				break;
			//专辑模型-更多-修改专辑-确定
			case "UpdateAlbum_Sure_Button":	
				// The new album name is read from the UIInput on GO[1] at click time and passed by
				// value to the coroutine.
				StartCoroutine(UpdateAlbum_Sure((GO[1].GetComponent(typeof(UIInput)) as UIInput).value));
				break;
			
			//点击模型信息的关闭按钮
			case "ModelInfo_Cancel_Button":
				NGUITools.SetActiveSelf(GO[0],false);
				break;
			//模型信息-选择专辑-点击确定按钮
			case "ModelInfo_Sure_Button":
				// Uses LanralorPublic.modelId as set when the details screen was opened or
				// printed.
				StartCoroutine(modelInfoCollect(LanralorPublic.modelId));
				break;
			//已打印-直接打印按钮
			case "IPrinted_Print_Button":	
				// IPrintedFlag is cleared on both branches, so leaving this screen for either the
				// print screen or NotMacGo clears it.
				if(InitApp.Machines_Actual_H != string.Empty){
					InitApp.IPrintedFlag = false;
				// The SetData sits two levels up (grandparent) for this row layout; the MyModel
				// case below reads it from the direct parent instead.
				LanralorPublic.modelId=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).ItemId;//模型的id
				LanralorPublic.stlId = (transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;//模型的stlid
				InitApp.modelStlUrl=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).modelStl;//模型的URL
				// printFlag 0 tells the print screen to download the STL from modelStlUrl.
				LanralorPublic.printFlag = 0;//模型库的模型：打印界面下载modelStlUrl
				InitApp.StlImageUrl=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Image;//模型图片URL
				InitApp.StlName=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Name;//模型名称
				InitApp.isImageFlag=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).isImageFlag;//是否是手绘打印
				// Hand-painted items carry a local image path and open static_GameOb[22]; all
				// other items open the normal print screen static_GameOb[9].
				if(InitApp.isImageFlag){
					LanralorPublic.printImagePath =(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).imagePrintPath ;//手绘打印的路径
					AndroidBack.nextScene(InitApp.static_GameOb[22]);
				}else{
					AndroidBack.nextScene(InitApp.static_GameOb[9]);//转到打印界面
				}
				}else{
					InitApp.IPrintedFlag = false;
					InitApp.NotMacGo();
				}
				break;
		//我的模型-直接打印按钮
			case "MyModel_Print_Button":
				if(InitApp.Machines_Actual_H != string.Empty){
					InitApp.MyModelFlag = false;
				// Same copy-and-navigate sequence as the printed list, with SetData on the direct
				// parent and no hand-painted branch.
				LanralorPublic.modelId=(transform.parent.GetComponent(typeof(SetData)) as SetData).ItemId;//模型的id
				LanralorPublic.stlId = (transform.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;//模型的stlid
				InitApp.modelStlUrl=(transform.parent.GetComponent(typeof(SetData)) as SetData).modelStl;//模型的URL
				LanralorPublic.printFlag = 0;
				InitApp.StlImageUrl=(transform.parent.GetComponent(typeof(SetData)) as SetData).Stl_Image;//模型图片URL
				InitApp.StlName=(transform.parent.GetComponent(typeof(SetData)) as SetData).Stl_Name;//模型名称
				AndroidBack.nextScene(InitApp.static_GameOb[9]);//转到打印界面
				}else{
					InitApp.MyModelFlag = false;
					InitApp.NotMacGo();
				}
				break;
		//已上传模型-直接打印按钮
			case "IUpload_Print_Button":
				if(InitApp.Machines_Actual_H != string.Empty){
					InitApp.IUpLoadFlag = false;
				// Identical to the printed-list print, except that it clears IUpLoadFlag and never
				// checks isImageFlag.
				LanralorPublic.modelId=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).ItemId;//模型的id
				LanralorPublic.stlId = (transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;//模型的stlid
				InitApp.modelStlUrl=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).modelStl;//模型的URL
				LanralorPublic.printFlag = 0;
				InitApp.StlImageUrl=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Image;//模型图片URL
				InitApp.StlName=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Name;//模型名称
				AndroidBack.nextScene(InitApp.static_GameOb[9]);//转到打印界面
				}else{
					InitApp.IUpLoadFlag = false;
					InitApp.NotMacGo();
				}
				break;
			//好物推荐-直接打印按钮
			case "GoodRecom_Print_Button":
				if(InitApp.Machines_Actual_H != string.Empty){
					InitApp.GoodRecomFlag = false;
				// Reads the grandparent's SetData and clears GoodRecomFlag before leaving the
				// screen.
				LanralorPublic.modelId=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).ItemId;//模型的id
				LanralorPublic.stlId = (transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;//模型的stlid
				InitApp.modelStlUrl=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).modelStl;//模型的URL
				LanralorPublic.printFlag = 0;
				InitApp.StlImageUrl=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Image;//模型图片URL
				InitApp.StlName=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Name;//模型名称
				AndroidBack.nextScene(InitApp.static_GameOb[9]);//转到打印界面
				}else{
					InitApp.GoodRecomFlag = false;
					InitApp.NotMacGo();
				}
				break;
			//专辑模型-直接打印按钮
			case "AlbumInfo_Print1_Button":
				if(InitApp.Machines_Actual_H != string.Empty){
					InitApp.AlbumInfoFlag = false;
					// Album rows whose print button is nested one level deeper than in Print2
					// below.
					LanralorPublic.modelId=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).ItemId;//模型的id
					LanralorPublic.stlId = (transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;//模型的stlid
					InitApp.modelStlUrl=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).modelStl;//模型的URL
					LanralorPublic.printFlag = 0;
					InitApp.StlImageUrl=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Image;//模型图片URL
					InitApp.StlName=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Name;//模型名称
					AndroidBack.nextScene(InitApp.static_GameOb[9]);//转到打印界面
				}else{
					InitApp.AlbumInfoFlag = false;
					InitApp.NotMacGo();
				}
				break;
			
			case "AlbumInfo_Print2_Button":
				if(InitApp.Machines_Actual_H != string.Empty){
					InitApp.AlbumInfoFlag = false;
					// The ids and the STL URL are read from the parent's SetData, while the image
					// and the name are read from the grandparent's.
					LanralorPublic.modelId=(transform.parent.GetComponent(typeof(SetData)) as SetData).ItemId;//模型的id
					LanralorPublic.stlId = (transform.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;//模型的stlid
					InitApp.modelStlUrl=(transform.parent.GetComponent(typeof(SetData)) as SetData).modelStl;//模型的URL
					LanralorPublic.printFlag = 0;
					InitApp.StlImageUrl=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Image;//模型图片URL
					InitApp.StlName=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Name;//模型名称
					AndroidBack.nextScene(InitApp.static_GameOb[9]);//转到打印界面
				}else{
					InitApp.AlbumInfoFlag = false;
					InitApp.NotMacGo();
				}
				break;
		//搜索-直接打印按钮
			case "ModelSearch_Print_Button":
				if(InitApp.Machines_Actual_H != string.Empty){
					InitApp.ModelSearchFlag = false;
					// Search results print the same way, using the grandparent's SetData and
					// clearing ModelSearchFlag.
					LanralorPublic.modelId=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).ItemId;//模型的id
					LanralorPublic.stlId = (transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;		//模型的stlid	
					InitApp.modelStlUrl=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).modelStl;//模型的URL
					LanralorPublic.printFlag = 0;
					InitApp.StlImageUrl=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Image;//模型图片URL
					InitApp.StlName=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Name;//模型名称
					AndroidBack.nextScene(InitApp.static_GameOb[9]);//转到打印界面
				}else{
					InitApp.ModelSearchFlag = false;
					InitApp.NotMacGo();
				}
				break;
			//模型信息用戶
			case "ModelInfo_User_Sprite":
				// When the model's user id equals "0", this click does nothing; any other id opens
				// static_GameOb[10] with the other user's ids.
				if((GO[1].GetComponent(typeof(ModelInfoSTL))as ModelInfoSTL).Model_UserID != "0"){
					InitApp.ModelInfoStlFlag = false;
					InitApp.Other_UId = (GO[1].GetComponent(typeof(ModelInfoSTL)) as ModelInfoSTL).User_UID;//获取用户ID
					InitApp.OtherUser_Id = (GO[1].GetComponent(typeof(ModelInfoSTL)) as ModelInfoSTL).Model_UserID;
					AndroidBack.nextScene(InitApp.static_GameOb[10]);//好物推荐界面
				}
				break;
		//已打印模型
			case "IPrinted_User_Panel":
				// This user-panel case checks no id and always opens static_GameOb[10].
				InitApp.IPrintedFlag = false;
				InitApp.Other_UId = (transform.parent.GetComponent(typeof(SetData)) as SetData).User_UID;
				InitApp.OtherUser_Id = (transform.parent.GetComponent(typeof(SetData)) as SetData).Model_UserID;
				AndroidBack.nextScene(InitApp.static_GameOb[10]);//好物推荐界面
				break;
			
			//好物推荐用户头像
			case "GoodRecom_User_Button":
				// Here the "0" test reads SetData.User_UID, whereas the details-screen case tests
				// Model_UserID.
				if((transform.parent.GetComponent(typeof(SetData)) as SetData).User_UID != "0"){
					InitApp.GoodRecomFlag = false;
					InitApp.Other_UId = (transform.parent.GetComponent(typeof(SetData)) as SetData).User_UID;
					InitApp.OtherUser_Id = (transform.parent.GetComponent(typeof(SetData)) as SetData).Model_UserID;
					AndroidBack.nextScene(InitApp.static_GameOb[10]);//好物推荐界面
				}
				break;
			//搜索用户头像
			case "ModelSearch_User_Button":
				if((transform.parent.GetComponent(typeof(SetData)) as SetData).User_UID != "0"){
					InitApp.ModelSearchFlag = false;
					InitApp.Other_UId = (transform.parent.GetComponent(typeof(SetData)) as SetData).User_UID;
					InitApp.OtherUser_Id = (transform.parent.GetComponent(typeof(SetData)) as SetData).Model_UserID;
					AndroidBack.nextScene(InitApp.static_GameOb[10]);//好物推荐界面
				}
				break;
			case "Hand_off_bg_Sprite":
				print("======更多按钮的弹出窗消失====");
				// The background sprite is a child of the popup, so hiding the parent closes the
				// whole popup.
				NGUITools.SetActiveSelf(transform.parent.gameObject,false);
				break;
			//打印-底部工具栏-缩放按钮
			case "Print_Scale_Button":
				// modelAdjustFlag picks the adjust mode, 1 for scale and 2 for rotate, before
				// PrintBottom swaps the toolbars.
				InitApp.modelAdjustFlag = 1;
				PrintBottom();
				break;
				//打印-底部工具栏-旋转按钮
			case "Print_Rotate_Button":
				InitApp.modelAdjustFlag = 2;
				PrintBottom();
				break;
				//打印-更多-调整模型
			case "Print_AdjustModel_Button":
				// Turns manual adjust on by enabling AdjustModel on GO[1] and closing this menu.
				// It then shows children 0 and 2 of GO[0], hides child 1, and colours the first of
				// three labels under GO[2] with the highlight (76,218,100) and the other two grey
				// (120,120,120).
				InitApp.modelAdjustFlag = 0;
				(GO[1].GetComponent(typeof(AdjustModel)) as AdjustModel).enabled = true;
				NGUITools.SetActiveSelf(transform.parent.gameObject,false);
				NGUITools.SetActiveSelf(GO[0].transform.GetChild(0).gameObject,true);
				NGUITools.SetActiveSelf(GO[0].transform.GetChild(1).gameObject,false);
				NGUITools.SetActiveSelf(GO[0].transform.GetChild(2).gameObject,true);
				((GO[2].transform.GetChild(1).GetChild(1).GetComponent(typeof(UILabel))as UILabel)).color = new Color32((byte)76,(byte)218,(byte)100,(byte)255);
				((GO[2].transform.GetChild(2).GetChild(1).GetComponent(typeof(UILabel))as UILabel)).color = new Color32((byte)120,(byte)120,(byte)120,(byte)255);
				((GO[2].transform.GetChild(3).GetChild(1).GetComponent(typeof(UILabel))as UILabel)).color = new Color32((byte)120,(byte)120,(byte)120,(byte)255);
				NGUITools.SetActiveSelf(GO[0],true);
				break;
				//打印缩放 重置
			case "PrintScale_Reset_Button":
				// The scale reset puts the three sliders back to the original x, y and z values and
				// then restores the stored model scale (the shown slider's onChange moves the scale).
				(GO[3].GetComponent<UISlider>()as UIProgressBar).value = LanralorPublic.originalSlider.x;
				(GO[4].GetComponent<UISlider>()as UIProgressBar).value = LanralorPublic.originalSlider.y;
				(GO[5].GetComponent<UISlider>()as UIProgressBar).value = LanralorPublic.originalSlider.z;
				GO[0].transform.localScale = InitApp.ModelScale;
				InitApp.resetPosition(GO[0]);
				break;
				//打印旋转-重置
			case "PrintRotate_Reset_Button":
				// The rotation reset zeroes the model's local rotation and the stored angles, then
				// sets the step label and rotateSize back to 90 so the two stay in step.
				GO[0].transform.localRotation=Quaternion.Euler(0,0,0);
				InitApp.ZRotationAngle = 0;
				InitApp.YRotationAngle = 0;
				InitApp.ZRotationAngle = 0;
				(GO[1].GetComponent(typeof(UILabel)) as UILabel).text = "90°";
				InitApp.rotateSize = 90;
				InitApp.resetPosition(GO[0]);
				break;
				//整体复位
			case "Print_AllReset_Button":	
				// The full reset restores the model scale, sets AdjustModel.distance to 5, and
				// puts GO[2] back at (0,0,380) turned -180° about y. It then moves the model to
				// InitApp.localPosition with zero rotation, resets the rotate step to 90° and
				// hides GO[7].
				GO[0].transform.localScale = InitApp.ModelScale;
				(GO[1].GetComponent(typeof(AdjustModel))as AdjustModel).distance=5;
				GO[2].transform.localPosition = new Vector3(0,0,380);
				GO[2].transform.localRotation = Quaternion.Euler(0,-180,0);
				GO[0].transform.localPosition = InitApp.localPosition;
				GO[0].transform.localRotation=Quaternion.Euler(0,0,0);
				InitApp.ZRotationAngle = 0;
				InitApp.YRotationAngle = 0;
				InitApp.ZRotationAngle = 0;
				(GO[3].GetComponent(typeof(UILabel)) as UILabel).text = "90°";
				NGUITools.SetActiveSelf(GO[7],false);
				InitApp.rotateSize = 90;
				InitApp.resetPosition(GO[0]);
				break;
				//已打印-模型名称跳转到STL模型详情界面
			case "IPrinted_ModelToSTL_Panel":
				// Opening model details needs only modelId and stlId; the Model_Info screen at
				// static_GameOb[5] reads them from LanralorPublic.
				LanralorPublic.modelId = (transform.parent.GetComponent(typeof(SetData)) as SetData).ItemId;
				LanralorPublic.stlId = (transform.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;
				InitApp.IPrintedFlag = false;
				AndroidBack.nextScene(InitApp.static_GameOb[5]);//转到Model_Info界面	
				break;
				//我的模型-模型名称跳转到STL模型详情界面
			case "MyModel_Model_Panel":
				// Each list clears its own screen flag before it navigates, like the print cases
				// above.
				InitApp.MyModelFlag = false;
				LanralorPublic.modelId = (transform.parent.GetComponent(typeof(SetData) )as SetData).ItemId;
				LanralorPublic.stlId = (transform.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;
				AndroidBack.nextScene(InitApp.static_GameOb[5]);//转到Model_Info界面	
				break;
				//已上传-模型名称跳转到STL模型详情界面
			case "IUploadItem_Model_Panel":
				InitApp.IUpLoadFlag = false;
				LanralorPublic.modelId = (transform.parent.GetComponent(typeof(SetData)) as SetData).ItemId;
				LanralorPublic.stlId = (transform.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;
				AndroidBack.nextScene(InitApp.static_GameOb[5]);//转到Model_Info界面	
				break;
				//好物推荐STL模型详情
			case "GoodRecom_ModelInfo_Button":
				InitApp.GoodRecomFlag = false;
				LanralorPublic.modelId = (transform.parent.GetComponent(typeof(SetData)) as SetData).ItemId;
				LanralorPublic.stlId = (transform.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;
				AndroidBack.nextScene(InitApp.static_GameOb[5]);//转到Model_Info界面	
				break;
				
			// Search results open details in the same way, clearing ModelSearchFlag.
			case "ModelSearch_ModelInfo_Button":
				InitApp.ModelSearchFlag = false;
				LanralorPublic.modelId = (transform.parent.GetComponent(typeof(SetData)) as SetData).ItemId;
				LanralorPublic.stlId = (transform.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;
				AndroidBack.nextScene(InitApp.static_GameOb[5]);//转到Model_Info界面	
				break;
			//专辑模型-模型名称跳转到STL模型详情界面
			case "AlbumInfo_ModelInfo_Button":
				InitApp.AlbumInfoFlag = false;
				LanralorPublic.modelId = (transform.parent.GetComponent(typeof(SetData)) as SetData).ItemId;
				LanralorPublic.stlId = (transform.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;
				AndroidBack.nextScene(InitApp.static_GameOb[5]);//转到Model_Info界面	
				break;
				//泥塑-直接打印
			case "Print_ModelAdjust_More_Button":
				// UpLoad is started by its name, so it can also be stopped by name with
				// StopCoroutine("UpLoad").
				if(InitApp.Machines_Actual_H != string.Empty){
				InitApp.TaoTaoLeDesFlag = false;
				StartCoroutine("UpLoad");
				}else{
					InitApp.TaoTaoLeDesFlag = false;
					InitApp.NotMacGo();
				}
				break;
				
				//泥塑-直接打印
			case "CreatePottery_Print_Button"://泥塑-装饰-直接打印
				// TaoTaoLeDesFlag is cleared before the upload starts, as in the case above, and
				// this case starts UpLoad whatever machine size is stored.
				InitApp.TaoTaoLeDesFlag = false;
				StartCoroutine("UpLoad");
				break;
				//打印-调整模型完成按钮
			case "Print_Complete_Button":
				// Finishing adjust mode resets modelAdjustFlag to 0, disables AdjustModel on GO[2]
				// so touches no longer move the model, and swaps the GO[0] and GO[1] panels back.
				InitApp.modelAdjustFlag = 0;
				(GO[2].GetComponent(typeof(AdjustModel)) as AdjustModel).enabled = false;
				NGUITools.SetActiveSelf(GO[0],true);
				NGUITools.SetActiveSelf(GO[1],false);
				break;
				//打印界面弹窗关闭
			case "CreatePottery_Exit_Sprite":
				NGUITools.SetActiveSelf(transform.parent.gameObject,false);
				break;
				//模型分类-对话框
			case "ModelClassify_Ad_Texture":
				// With an empty ad URL the banner does nothing. Otherwise the URL and title are
				// stored in PlayerPrefs under "Jump_" and "Title" for the H5 screen at
				// static_GameOb[29] to read.
				if(!InitApp.ModelClassifyAdUrl.Equals(string.Empty)){
					PlayerPrefs.SetString("Jump_" , InitApp.ModelClassifyAdUrl);
					PlayerPrefs.SetString("Title" , InitApp.ModelClassifyAdTitle);
					AndroidBack.nextScene(InitApp.static_GameOb[29]);//跳转到H5
				}
				break;
					//简易物品按钮
				case "SimpleObject_Button":
					// This case tests Machines_Actual_L, unlike the print cases, which test the
					// height.
					if(InitApp.Machines_Actual_L != string.Empty)
					{
						NGUITools.SetActiveSelf(GO[1],true);
						// Copies the session and all three machine sizes into LanralorPublic
						// before the next screen opens, so that screen reads them from there.
						LanralorPublic.userSession = InitApp.User_PHPSESSID;
						LanralorPublic.machineSizeL = InitApp.Machines_Actual_L;
						LanralorPublic.machineSizeW = InitApp.Machines_Actual_W;
						LanralorPublic.machineSizeH = InitApp.Machines_Actual_H;
						GO[3].transform.localPosition = new Vector3(0,0,160);
						GO[3].transform.localRotation = Quaternion.Euler(0,-180,0);
						GO[4].transform.localPosition = new Vector3(0,0,0);
						GO[4].transform.localRotation = Quaternion.Euler(90,0,0);
						// Destroy only takes effect at the end of the frame, so childCount and
						// GetChild(i) stay stable during this loop and every old child of GO[2] is
						// removed.
						for (int i = 0; i < GO [2].transform.childCount; i++) {
							GameObject.Destroy(GO [2].transform.GetChild(i).gameObject);
						}
						AndroidBack.nextScene(GO[0]);
					}
					else
					{
						InitApp.NotMacGo();
					}
					break;
				case "ModelTest_ModelInfo_Button":
					// ModelTestDestroy and isModelTest are set before the details screen opens;
					// the test cases below set them too.
					LanralorPublic.ModelTestDestroy = true;
					LanralorPublic.isModelTest = true;
					LanralorPublic.modelId = (transform.parent.GetComponent(typeof(SetData)) as SetData).ItemId;
					LanralorPublic.stlId = (transform.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;
					AndroidBack.nextScene(InitApp.static_GameOb[5]);
					break;
					//模型测试-直接打印
				case "ModelTest_Print1_Button":
					if(InitApp.Machines_Actual_H != string.Empty){
						LanralorPublic.ModelTestDestroy = true;
						LanralorPublic.isModelTest = true;
						LanralorPublic.modelId=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).ItemId;//模型的id
						LanralorPublic.stlId = (transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;//模型的stlid
						InitApp.modelStlUrl=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).modelStl;//模型的URL
						LanralorPublic.printFlag = 0;
						InitApp.StlImageUrl=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Image;//模型图片URL
						InitApp.StlName=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Name;//模型名称
						// The test state is copied from the row as well, so the print screen
						// receives it together with the model ids.
						LanralorPublic.ModelTestState = (transform.parent.parent.GetComponent(typeof(SetData)) as SetData).modelTestFlag;
						AndroidBack.nextScene(InitApp.static_GameOb[9]);//转到打印界面
					}else{
						InitApp.NotMacGo();
					}
					break;
					//打印测试-直接打印按钮
				case "ModelTest_Print2_Button":
					if(InitApp.Machines_Actual_H != string.Empty){
						LanralorPublic.ModelTestDestroy = true;
						LanralorPublic.isModelTest = true;
						// Like AlbumInfo_Print2, this reads the ids and URL from the parent and
						// the image and name from the grandparent.
						LanralorPublic.ModelTestState = (transform.parent.GetComponent(typeof(SetData)) as SetData).modelTestFlag;
						LanralorPublic.modelId=(transform.parent.GetComponent(typeof(SetData)) as SetData).ItemId;//模型的id
						LanralorPublic.stlId = (transform.parent.GetComponent(typeof(SetData)) as SetData).Stl_Id;//模型的stlid
						InitApp.modelStlUrl=(transform.parent.GetComponent(typeof(SetData)) as SetData).modelStl;//模型的URL
						LanralorPublic.printFlag = 0;
						InitApp.StlImageUrl=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Image;//模型图片URL
						InitApp.StlName=(transform.parent.parent.GetComponent(typeof(SetData)) as SetData).Stl_Name;//模型名称
						AndroidBack.nextScene(InitApp.static_GameOb[9]);//转到打印界面
					}else{
						InitApp.NotMacGo();
					}
					break;
					//绘图按钮
				case "Draw_Button":
					AndroidBack.nextScene(GO[0]);
					break;
					/////////调试界面的暂未开放功能
				case "Find_NearPeople_Button":
				case "Find_WealthRanking_Button":
				case "Find_LevelRanking_Button":
				case "Find_ShoppingTalent_Button":
				case "Find_ShoppingMall_Button":
				case "Find_OfficialMission_Button":
				case "StereoscopicText_Button":
				case "ClayWorld_Button":
				case "Friends_Button":
				case "Main_Mine_Integral_Button":
				case "Main_Mine_GoldCoins_Button":
				case "Message_Button":
				case "Distribution_Button":
				case "Cooperation_Button":
				case "Find_PrintCircle_Button":
				case "Qr_Code_Button":
				case "Nickname_Button":
				case "Area_Button":
					LanralorPublic.prompt_flag = true;
					LanralorPublic.prompt_string = "This_feature_is_not_opened";
					NGUITools.SetActiveSelf(InitApp.static_GameOb[13],true);
				break;
				
				
				// This case only logs, so a click on the print background never falls through to
				// another action.
				case "Print_background":
					print("=====测试碰撞体====");
				break;
	}
}

#region 切换模型列表样式
	/// <summary>
	/// modelList_styleFlag is true while the list style is active; each call flips it, swaps the
	/// sprite and swaps which of the GO[0] or GO[1] container parents is visible. If fewer pages
	/// are loaded than molist_pageNum+1, the missing pages are fetched; otherwise the newly shown
	/// view is cleared, scrolled to the top and page 1 is reloaded.
	/// </summary>
	public virtual void  ModeList_SwitchStyle (){
		UISprite switchSprite = (transform.GetComponent(typeof(UISprite)) as UISprite);
		
		
		if(InitApp.modelList_styleFlag){//切换为九宫格
			print("======加载九宫格样式数据====");
			switchSprite.spriteName = "list_view";
			InitApp.modelList_styleFlag = false;
			NGUITools.SetActiveSelf(GO[1].transform.parent.gameObject,false);
			NGUITools.SetActiveSelf(GO[0].transform.parent.gameObject,true);
			// For example, with RefreshData.page at 2 and molist_pageNum at 4, the loop below
			// requests pages 2, 3 and 4 with 15 items each.
			int page = RefreshData.page;
			if(page < InitApp.molist_pageNum+1)//页数不足就填充
			{
				for(int j = page; j < (InitApp.molist_pageNum+1);j++)
				{
					// Each page is a separate coroutine started at once, so the requests run side
					// by side and can finish in any order.
					StartCoroutine( ((gameObject.GetComponent(typeof(ButtonOnclick)) as ButtonOnclick).GO[3].GetComponent(typeof(ModeList)) as ModeList).getModelList(InitApp.Model_account + "app/models", 15,j));	
				}
			}else{
				// This path clears the existing items and moves the scroll panel back to y = -135,
				// which is also the SpringPanel target set below.
				InitApp.destroyItem(GO[0]);
				int y=  -135;
				Vector3 pos=GO[0].transform.parent.localPosition;
				pos.y=y;
				GO[0].transform.parent.localPosition=pos;
				(GO[0].transform.parent.GetComponent(typeof(UIPanel)) as UIPanel).clipRange= new Vector4(0,0,640,880);
				int dy=0;
				Vector2 clip=(GO[0].transform.parent.GetComponent(typeof(UIPanel)) as UIPanel).clipOffset;
				clip.y=dy;
				(GO[0].transform.parent.GetComponent(typeof(UIPanel)) as UIPanel).clipOffset=clip;
				(GO[0].transform.parent.GetComponent(typeof(SpringPanel)) as SpringPanel).target.y = -135;
				(GO[0].transform.parent.GetComponent(typeof(SpringPanel)) as SpringPanel).enabled=true;
				StartCoroutine( ((gameObject.GetComponent(typeof(ButtonOnclick)) as ButtonOnclick).GO[3].GetComponent(typeof(ModeList)) as ModeList).getModelList(InitApp.Model_account+"app/models", 15,1));
			}
		}else{
			print("======加载列表样式数据====");
			switchSprite.spriteName = "list_view2";
			InitApp.modelList_styleFlag = true;
			NGUITools.SetActiveSelf(GO[0].transform.parent.gameObject,false);
			NGUITools.SetActiveSelf(GO[1].transform.parent.gameObject,true);

			// The list-style branch repeats the same page test against RefreshData.page.
			int page1 = RefreshData.page;
			if(page1 < InitApp.molist_pageNum+1)//页数不足就填充
			{

				for(int j = page1; j < (InitApp.molist_pageNum+1);j++)
				{
					StartCoroutine( ((gameObject.GetComponent(typeof(ButtonOnclick)) as ButtonOnclick).GO[3].GetComponent(typeof(ModeList)) as ModeList).getModelList(InitApp.Model_account + "app/models", 15,j));	
				}
			}else{
				// Same top-of-list reset as the grid branch, except that it sets no SpringPanel
				// target.
				InitApp.destroyItem(GO[1]);
				int y=  -135;
				Vector3 pos=GO[1].transform.parent.localPosition;
				pos.y=y;
				GO[1].transform.parent.localPosition=pos;
				(GO[1].transform.parent.GetComponent(typeof(UIPanel)) as UIPanel).clipRange= new Vector4(0,0,640,880);
				int dy=0;
				Vector2 clip=(GO[1].transform.parent.GetComponent(typeof(UIPanel)) as UIPanel).clipOffset;
				clip.y=dy;
				(GO[1].transform.parent.GetComponent(typeof(UIPanel)) as UIPanel).clipOffset=clip;
				StartCoroutine( ((gameObject.GetComponent(typeof(ButtonOnclick)) as ButtonOnclick).GO[3].GetComponent(typeof(ModeList)) as ModeList).getModelList(InitApp.Model_account+"app/models", 15,1));
			}
		}
	}
	#endregion
	#region 
	//模型分类 -点击分类目录-查看不同分类下的数据
	public virtual IEnumerator  ModelListType ( int modelListId ){
		// Fetches up to 24 models for the current category and sort order and replaces whichever
		// view modelList_styleFlag shows; the list style uses GO[2], GO[4] and setModelDataTwo,
		// the grid style uses GO[1], GO[3] and setModelDataOne.
		string _Url = (InitApp.Model_account+"app/models");
		WWWForm Form = new WWWForm();

		Form.AddField("order_type", modelListId);//排序类型ID
		Form.AddField("type_id", InitApp.ModelListId);//分类ID
		Form.AddField("page_size", 24);//数据上限
		Form.AddField("country", LanralorPublic.languageFlag);//加载数据国家
		
		var headers = Form.headers;	
		var rawData = Form.data;
		
		// Because form data is given, the WWW sends a POST request with the form's content-type
		// headers.
		var www= new WWW(_Url,rawData,headers);
		yield return www;
		// On a network error only the global load flags are set, and the coroutine stops before
		// any list or panel is touched.
		if(www.error != null)
		{
			LanralorPublic.loadbackFlag = true;
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Request_an_error_return";
			yield break;
		}
		// A reply that is not a JSON object gives null here, and a reply without "product" makes
		// the indexer below throw, which ends the coroutine before the view is cleared.
		Dictionary<string,object> ru = MiniJSON.Json.Deserialize(www.text) as Dictionary<string,object>;
		
		var modelList = (ru["product"] as List<object>);//获取模型列表数据
		
		// The text is already parsed, so the request can be disposed before the UI work.
		www.Dispose();
		InitApp.modelList = modelList;
		if(InitApp.modelList_styleFlag){//判断切换的样式标志
			InitApp.destroyItem(GO[2]);//销毁子物体
			int y=  -135;
			Vector3 pos=GO[4].transform.localPosition;
			pos.y=y;
			GO[4].transform.localPosition=pos;
			(GO[4].GetComponent(typeof(UIPanel)) as UIPanel).clipRange= new Vector4(0,0,640,880);
			// The clip offset y is set to 2 here, where the style switch above uses 0.
			int dy=2;
			Vector2 clip=(GO[4].GetComponent(typeof(UIPanel)) as UIPanel).clipOffset;
			clip.y=dy;
			(GO[4].GetComponent(typeof(UIPanel)) as UIPanel).clipOffset=clip;
			((gameObject.GetComponent(typeof(ButtonOnclick)) as ButtonOnclick).GO[0].GetComponent(typeof(ModeList)) as ModeList).setModelDataTwo(modelList);//重载数据

		}else{
			InitApp.destroyItem(GO[1]);//销毁子物体
			int y=  -135;
			Vector3 pos=GO[3].transform.localPosition;
			pos.y=y;
			GO[3].transform.localPosition=pos;
			(GO[3].GetComponent(typeof(UIPanel)) as UIPanel).clipRange= new Vector4(0,0,640,880);
			int dy=2;
			Vector2 clip=(GO[3].GetComponent(typeof(UIPanel)) as UIPanel).clipOffset;
			clip.y=dy;
			(GO[3].GetComponent(typeof(UIPanel)) as UIPanel).clipOffset=clip;
			((gameObject.GetComponent(typeof(ButtonOnclick)) as ButtonOnclick).GO[0].GetComponent(typeof(ModeList)) as ModeList).setModelDataOne(modelList);//重载数据
		}
	}
	#endregion

	#region STL模型详情
	//点赞
	public virtual IEnumerator likeModel(){
		// Sends a like request for LanralorPublic.modelId. On errorCode 0 it flips the stored like
		// state and the toggle, then clears GO[3] and reloads the model details from app/view so
		// the counts show the new value.
		string _Url = (InitApp.Model_account+"app/Like");
		WWWForm Form = new WWWForm();
		Form.AddField("product_id", LanralorPublic.modelId);//产品的ID
		Form.AddField("country", LanralorPublic.languageFlag);//传递当前国家
		var headers = Form.headers;	
		var rawData = Form.data;
		// The session id goes in as a cookie so the server can tell which user is liking; every
		// request below that changes user data does the same.
		headers["Cookie"]="PHPSESSID=" + InitApp.User_PHPSESSID + ";";
		var www= new WWW(_Url,rawData,headers);
		yield return www;
		if(www.error != null)
		{
			LanralorPublic.loadbackFlag = true;
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Request_an_error_return";
		}else{
			Dictionary<string,object> ru = MiniJSON.Json.Deserialize(www.text) as Dictionary<string,object>;
			LanralorPublic.prompt_flag = false;
			// The server's msg is shown in the first grandchild label of GO[1] whether or not the
			// action succeeded.
			LanralorPublic.prompt_string = (ru["msg"] as string);
			(((GO[1].transform.GetChild(0)).transform.GetChild(0)).GetComponent(typeof(UILabel))as UILabel).text=(ru["msg"] as string);
			NGUITools.SetActiveSelf(GO[1],true);
			// Convert.ToInt64 accepts the parsed number whether MiniJSON returned a long, a double
			// or a numeric string.
			if(Convert.ToInt64(ru["errorCode"])==0){
				if(InitApp.modelInfoLike){//模型点赞
					 InitApp.modelInfoLike = false;
					(this.gameObject.GetComponent(typeof(UIToggle)) as UIToggle).value=false;
				}else{
					InitApp.modelInfoLike = true;
					(this.gameObject.GetComponent(typeof(UIToggle)) as UIToggle).value=true;
				}
				// The old items under GO[3] are destroyed and itemWidth is set to 0 so
				// getModelStlInfo rebuilds the view from an empty container and zero width.
				for (int j = 0; j <GO[3].transform.childCount; j++) {
					GameObject.Destroy(GO[3].transform.GetChild(j).gameObject);
				}
				 (GO[2].GetComponent(typeof(ModelInfoSTL)) as ModelInfoSTL).itemWidth = 0;
				  (GO[2].GetComponent(typeof(ModelInfoSTL)) as ModelInfoSTL).refreshLikeFlag = true;
				 StartCoroutine( (GO[2].GetComponent(typeof(ModelInfoSTL)) as ModelInfoSTL).getModelStlInfo(InitApp.Model_account + "app/view"));
			}
		}
	}
	//收藏
	public virtual IEnumerator modelInfoCollect(String modelId){
		// Adds or removes the model from the album in InitApp.AlbumSelectId, and on errorCode 0
		// flips modelInfoCollect and sets both toggles to match. After any server reply, success
		// or not, it shows the message panel GO[3] and hides the picker GO[0].
		string _Url = (InitApp.Model_account+"app/collect");
		WWWForm Form = new WWWForm();
		Form.AddField("product_id", modelId);//产品的ID
		Form.AddField("album_id", InitApp.AlbumSelectId);//专辑的Id
		Form.AddField("country", LanralorPublic.languageFlag);//传递当前国家
		var headers = Form.headers;	
		var rawData = Form.data;
		
		headers["Cookie"]="PHPSESSID=" + InitApp.User_PHPSESSID + ";";
		var www= new WWW(_Url,rawData,headers);
		yield return www;
		if(www.error != null)
		{
			LanralorPublic.loadbackFlag = true;
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Request_an_error_return";
		}else{
			Dictionary<string,object> ru = MiniJSON.Json.Deserialize(www.text) as Dictionary<string,object>;
			LanralorPublic.prompt_flag = false;
			LanralorPublic.prompt_string = (ru["msg"] as string);
			(((GO[3].transform.GetChild(0)).transform.GetChild(0)).GetComponent(typeof(UILabel))as UILabel).text=(ru["msg"] as string);
			if(Convert.ToInt64(ru["errorCode"])==0){
				if(InitApp.modelInfoCollect){
					LanralorPublic.prompt_flag = false;
					LanralorPublic.prompt_string = (ru["msg"] as string);
					(GO[1].GetComponent(typeof(UIToggle)) as UIToggle).value=false;
					(GO[2].GetComponent(typeof(UIToggle)) as UIToggle).value=false;
					InitApp.modelInfoCollect = false;
				}else if(!InitApp.modelInfoCollect){
					LanralorPublic.prompt_flag = false;
					LanralorPublic.prompt_string = (ru["msg"] as string);
					(GO[1].GetComponent(typeof(UIToggle)) as UIToggle).value=true;
					(GO[2].GetComponent(typeof(UIToggle)) as UIToggle).value=true;
					InitApp.modelInfoCollect = true;
				}
			}
			NGUITools.SetActiveSelf(GO[3],true);
			NGUITools.SetActiveSelf(GO[0],false);
		}
	}
	//专辑-收藏
	public virtual IEnumerator AlbumInfoCollect(String modelId){
		// Posts to the same collect endpoint as modelInfoCollect, but never checks errorCode; it
		// only shows the msg in GO[1] and hides GO[0].
		string _Url = (InitApp.Model_account+"app/collect");
		WWWForm Form = new WWWForm();
		Form.AddField("product_id", modelId);//产品的ID
		Form.AddField("album_id", InitApp.AlbumSelectId);//专辑的Id
		Form.AddField("country", LanralorPublic.languageFlag);//传递当前国家
		var headers = Form.headers;	
		var rawData = Form.data;
		
		headers["Cookie"]="PHPSESSID=" + InitApp.User_PHPSESSID + ";";
		var www= new WWW(_Url,rawData,headers);
		yield return www;
		if(www.error != null)
		{
			LanralorPublic.loadbackFlag = true;
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Request_an_error_return";
		}else{
			Dictionary<string,object> ru = MiniJSON.Json.Deserialize(www.text) as Dictionary<string,object>;
			LanralorPublic.prompt_flag = false;
			LanralorPublic.prompt_string = (ru["msg"] as string);
			(((GO[1].transform.GetChild(0)).transform.GetChild(0)).GetComponent(typeof(UILabel))as UILabel).text=(ru["msg"] as string);
			NGUITools.SetActiveSelf(GO[1],true);
			NGUITools.SetActiveSelf(GO[0],false);
		}
	}
	#endregion
	#region 添加专辑-确定按钮
	/// <summary>
	/// An empty name sends no request; a name with one or more characters, spaces included, is
	/// posted.
	/// </summary>
	public virtual IEnumerator AddALbum (){
		string _Url = (InitApp.Model_account+"app/addAlbum");
		WWWForm Form = new WWWForm();
		
		string addName = (GO[0].GetComponent(typeof(UIInput)) as UIInput).value;
		if(addName.Length > 0){
			
			Form.AddField("name", addName);//专辑名
			Form.AddField("country", LanralorPublic.languageFlag);//传递当前国家
			var headers = Form.headers;	
			var rawData = Form.data;
			
			headers["Cookie"]="PHPSESSID=" + InitApp.User_PHPSESSID + ";";
			var www= new WWW(_Url,rawData,headers);
			yield return www;
			if(www.error != null)
			{
				LanralorPublic.loadbackFlag = true;
				LanralorPublic.loadDataFlag = false;
				LanralorPublic.loadData_String = "Request_an_error_return";
				// A network error stops here without showing the message popup.
				yield break;
			}
			Dictionary<string,object> ru = MiniJSON.Json.Deserialize(www.text) as Dictionary<string,object>;
			LanralorPublic.prompt_flag = false;
			LanralorPublic.prompt_string = (ru["msg"] as string);
			(((GO[1].transform.GetChild(0)).transform.GetChild(0)).GetComponent(typeof(UILabel))as UILabel).text=(ru["msg"] as string);
			NGUITools.SetActiveSelf(GO[1],true);
			// The msg popup is shown in all cases, but only errorCode 0 opens static_GameOb[6].
			if(Convert.ToInt64(ru["errorCode"])==0){
				print("=====添加成功====");
				AndroidBack.nextScene(InitApp.static_GameOb[6]);
			}else{
				print("=====添加出错====");
			}
			
		}else{
			print("========专辑名不能为空=====");
		}
	}
	#endregion
	#region 泥塑重置按钮
	/// <summary>
	/// If an ornament exists, it is destroyed and the base model at PotteryInit.Model is shown
	/// again. initPottery on the object tagged "PotteryModel" then always runs, and the popup GO[0]
	/// is closed.
	/// </summary>
	public virtual void  potteryReset (){

		// Unity's bool test on an object is false both for null and for an already destroyed
		// object.
		if(PotteryInit.preOrnamentGO){
			GameObject.Destroy(PotteryInit.preOrnamentGO);
			// Setting preOrnamentGO to null and preOrnamentId to 0 makes later checks, such as the
			// one in UpLoad, use the base "Model" mesh.
			PotteryInit.preOrnamentGO = null;//在要销毁这个引用的地方请将前一个引用设空，以便销毁这个引用对象
			PotteryInit.preOrnamentId = 0;

			print("======重置的模型名称====="+(PotteryInit.Model).name);
			NGUITools.SetActiveSelf(PotteryInit.Model,true);
			print("===potteryReset===11111111=====");
		}
	
		(GameObject.FindGameObjectWithTag("PotteryModel").GetComponent(typeof(PotteryInit)) as PotteryInit).initPottery();
		NGUITools.SetActiveSelf(GO[0],false);
	}
	#endregion
	#region 调整模型界面-更多按钮
	/// <summary>
	/// Only opens GO[0]; other buttons close it.
	/// </summary>
	public virtual void  modelAdjustMore (){
		NGUITools.SetActiveSelf(GO[0],true);
	}
	#endregion
	#region 模型列表更多按钮
	public virtual void  modelListMore (){
		// Hiding GO[0] by any other path leaves this flag unchanged, so the next click follows the
		// flag and not what is on screen.
		if(modelListMoreFlag)
		{
			NGUITools.SetActiveSelf(GO[0],false);	
			modelListMoreFlag = false;
		}else{
			NGUITools.SetActiveSelf(GO[0],true);	
			modelListMoreFlag = true;
		}
		
	}
	#endregion
	#region 专辑模型-更多-添加专辑-点击
	public virtual  void AlbumInfo_SelectAlbum (){
		// The model id is read from the grandparent row's SetData and kept in InitApp until
		// AlbumInfo_Sure_Button posts it with the chosen album.
		string modelAlbumInfoId = (transform.parent.parent.transform.GetComponent (typeof(SetData)) as SetData).ItemId;//获取对应模型的ID
		InitApp.AlbumInfoModelId = modelAlbumInfoId;
		NGUITools.SetActiveSelf(InitApp.static_GameOb[8],true);//弹出专辑选择框
	}
	#endregion
	#region 专辑模型-更多按钮
	public virtual void  AlbumInfo_More (){
		if(albumInfoMoreFlag)
		{
			NGUITools.SetActiveSelf(GO[0],false);	
			albumInfoMoreFlag = false;
		}else{
			NGUITools.SetActiveSelf(GO[0],true);	
			albumInfoMoreFlag = true;
		}
		
	}
	#endregion
	#region 专辑模型删除专辑
	public virtual IEnumerator DeleteAlbum (){
		// Deletes the album in InitApp.AlbumInfoId. After any server reply it shows the msg, goes
		// back one screen and hides GO[0], without checking errorCode.
		string _Url = (InitApp.Model_account+"app/delAlbum");
		WWWForm Form = new WWWForm();
		Form.AddField("id", InitApp.AlbumInfoId);//专辑ID
		Form.AddField("country", LanralorPublic.languageFlag);//传递当前国家
		var headers = Form.headers;	
		var rawData = Form.data;
		
		headers["Cookie"]="PHPSESSID=" + InitApp.User_PHPSESSID + ";";
		var www= new WWW(_Url,rawData,headers);
		yield return www;
		if(www.error != null)
		{
			LanralorPublic.loadbackFlag = true;
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Request_an_error_return";
		}else{
			Dictionary<string,object> ru = MiniJSON.Json.Deserialize(www.text) as Dictionary<string,object>;
			LanralorPublic.prompt_flag = false;
			LanralorPublic.prompt_string = (ru["msg"] as string);
			(((GO[2].transform.GetChild(0)).transform.GetChild(0)).GetComponent(typeof(UILabel))as UILabel).text=(ru["msg"] as string);
			NGUITools.SetActiveSelf(GO[2],true);
			AndroidBack.BackScene();
			NGUITools.SetActiveSelf(GO[0],false);
		}
	}
	#endregion
	#region 专辑模型修改专辑-确定
	public virtual IEnumerator UpdateAlbum_Sure (String albumName){
		// Renames album InitApp.AlbumInfoId. The msg is always shown, and on errorCode 0 the new
		// name is stored in InitApp.AlbumInfoName before going back, so the previous screen can
		// show it.
		string _Url = (InitApp.Model_account+"app/updateAlbum");
		WWWForm Form = new WWWForm();
		Form.AddField("id", InitApp.AlbumInfoId);
		Form.AddField("name", albumName);//专辑名
		Form.AddField("country", LanralorPublic.languageFlag);//传递当前国家
		var headers = Form.headers;	
		var rawData = Form.data;
		headers["Cookie"]="PHPSESSID=" + InitApp.User_PHPSESSID + ";";
		var www= new WWW(_Url,rawData,headers);
		yield return www;
		
		if(www.error != null)
		{
			LanralorPublic.loadbackFlag = true;
			LanralorPublic.loadDataFlag = false;
			LanralorPublic.loadData_String = "Request_an_error_return";
			yield break;
		}
		Dictionary<string,object> ru = MiniJSON.Json.Deserialize(www.text) as Dictionary<string,object>;
		LanralorPublic.prompt_flag = false;
		LanralorPublic.prompt_string = (ru["msg"] as string);
		(((GO[2].transform.GetChild(0)).transform.GetChild(0)).GetComponent(typeof(UILabel))as UILabel).text=(ru["msg"] as string);
		NGUITools.SetActiveSelf(GO[2],true);
		if(Convert.ToInt64(ru["errorCode"])==0){
			InitApp.AlbumInfoName = albumName;
			AndroidBack.BackScene();
			
		}
	}
	#endregion
	#region 转到打印界面-（已打印-直接打印按钮）-（ModelInfo_Print_Button模型详情底部调用方法）
	/// <summary>
	/// Sets the STL URL, sets printFlag 0 so the print screen downloads that URL, and opens
	/// static_GameOb[9]; callers set the model and STL ids first.
	/// </summary>
	public virtual void  GotoPrint (String stlUrl){
		
		InitApp.ModelInfoStlFlag = false;
		InitApp.modelStlUrl = stlUrl;
		LanralorPublic.printFlag = 0;
		AndroidBack.nextScene(InitApp.static_GameOb[9]);//转到Print界面	
	}
	#endregion
	#region  打印-底部工具栏的显示和隐藏
	/// <summary>
	/// GetComponentInChildren also looks at this object itself, so the clicked button's own label
	/// is highlighted while the first labels in GO[0] and GO[1] turn grey. GO[2] is then hidden and
	/// GO[3] shown.
	/// </summary>
	public virtual void  PrintBottom (){
		(this.gameObject.GetComponentInChildren(typeof(UILabel))as UILabel).color = new Color32((byte)76,(byte)218,(byte)100,(byte)255);
		for(int j = 0;j<2;j++){
			(GO[j].GetComponentInChildren(typeof(UILabel))as UILabel).color = new Color32((byte)120,(byte)120,(byte)120,(byte)255);
		}
		NGUITools.SetActiveSelf(GO[2],false);
		NGUITools.SetActiveSelf(GO[3],true);
	}
	#endregion
	#region 打印文件
	/// <summary>
	/// Waits waitTime seconds and then logs Time.time.
	/// </summary>
	public virtual IEnumerator WaitAndPrint (float waitTime){
		
		yield return new WaitForSeconds(waitTime);
		print ("WaitAndPrint " + Time.time);
	}
	#endregion
	#region 打印 - - 手动调整模型-保存上传并直接打印
	/// <summary>
	/// Captures the screen as a PNG preview in InitApp.TextureData, converts the current pottery
	/// mesh to STL on a worker thread, and opens the print screen once that thread ends.
	/// </summary>
	public virtual IEnumerator  UpLoad (){
		// ReadPixels must wait for the end of the frame, after rendering has finished, to copy a
		// complete screen.
		yield return new WaitForEndOfFrame();
		
		int width = Screen.width;  
		int height = Screen.height;  
		Texture2D tex = new Texture2D(width,height,TextureFormat.RGB24,false);  
		tex.ReadPixels(new Rect(0,0,width,height),0,0);  
		tex.Apply();  
		InitApp.TextureData = tex.EncodeToPNG();  
		
		
		// The PNG bytes are already stored, so the texture is destroyed at once to free its
		// memory.
		UnityEngine.Object.Destroy(tex);
		yield return new WaitForSeconds(0.5f);
		
		//上传模型
		if(!PotteryInit.preOrnamentGO){
			InitApp.modelMesh = ((GameObject.Find("Model").GetComponent(typeof(MeshFilter))as MeshFilter).mesh);//泥塑模型的mesh
		}else{
			InitApp.modelMesh = ((PotteryInit.preOrnamentGO.GetComponent(typeof(MeshFilter))as MeshFilter).mesh);//泥塑模型的mesh	
		}
		// MeshToSTL is wrapped so the Thread can pass it one array argument that holds the
		// vertices and the triangles.
		Thread upLoad = new Thread(CompilerGenerated.ArrayMessageThreadAdapter.Adapt(new ArrayMessageHandler(GetModelData.MeshToSTL)));
		// The vertex and triangle arrays are read here on the main thread, because Unity's mesh
		// API may only be used from the main thread.
		upLoad.Start(new UnityScript.Lang.Array(new object[]{InitApp.modelMesh.vertices,InitApp.modelMesh.triangles}));
		while(upLoad.IsAlive) yield return null;
		AndroidBack.nextScene(InitApp.static_GameOb[9]);//转到打印界面
	}
	#endregion
#region 合并支撑
    /// <summary>
    /// Resets WebPrintDataAndBasi to Default_Basi_Dic and then sets "support" from the web value:
    /// "0" gives "None", "1" gives "Touching Buildplate" and "2" gives "Everywhere". Any other
    /// value leaves the default setting.
    /// </summary>
    public virtual void merge(  Dictionary<String,object> Webparameter_Dic){
        PublicMethods.WebPrintDataAndBasi = PublicMethods.Default_Basi_Dic;
        // Equals compares the stored object with a string, so a numeric 1 would not match "1";
        // only string values select a mode. A dictionary with no "support" key makes this line
        // throw KeyNotFoundException.
        if(Webparameter_Dic["support"].Equals("0")){
            PublicMethods.WebPrintDataAndBasi["support"] = "None";
        }else if(Webparameter_Dic["support"].Equals("1")){
            PublicMethods.WebPrintDataAndBasi["support"] = "Touching Buildplate";
        }else if(Webparameter_Dic["support"].Equals("2")){
            PublicMethods.WebPrintDataAndBasi["support"] = "Everywhere";
        }
    }
    #endregion

}
