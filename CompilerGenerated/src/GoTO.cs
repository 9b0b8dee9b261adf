/*
 * Handles button clicks across the app's NGUI screens. OnClick reads the name of the clicked
 * GameObject and uses one large switch to navigate through AndroidBack, set shared static fields
 * on InitApp and LanralorPublic, toggle panels, or start a request coroutine. Each coroutine posts
 * a WWWForm to a path under InitApp.User_account or InitApp.App_account and decodes the JSON reply
 * with MiniJSON. It then uses ErrorCodeIs and AsText to choose between a success target and the
 * tip object in InitApp.static_GameOb[1]. The registration and password reset flows span several
 * clicks and pass data forward only through InitApp fields such as Phone, User_name, SetupMode and
 * Return_code, so the order of screens matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One component is attached to many buttons, and the GameObject's name selects what it does.
/// OnClick is the message name that NGUI's UICamera sends to a clicked collider's object.
/// </summary>
[Serializable]
public class GoTO : MonoBehaviour {
  /// <summary>
  /// References assigned per instance in the inspector; what each slot means depends on which
  /// button the component sits on. In most cases GO[0] is the object handed to
  /// AndroidBack.nextScene, GO[1] is an input or label that supplies data, and GO[2] and GO[3] are
  /// further targets or inputs. The array must be at least as long as the highest index the
  /// matching case uses. For example, the NewPrint buttons need six entries and LabelColor needs
  /// seven; a shorter array throws IndexOutOfRangeException.
  /// </summary>
  public GameObject[] GO;
  public virtual void Start (){
  }
  /// <summary>
  /// Dispatches on this.name, so renaming a button in the scene changes its behaviour. Any name not
  /// listed falls through to the default branch, which calls AndroidBack.BackScene, so an unlisted
  /// button behaves like a back button.
  /// </summary>
  public virtual void OnClick (){
    print("=======>>>>" + this.name);
    switch(this.name)
    {
    case "Welcome_Re_Button":
        // SetupMode is read later by Set_next_Button, Set_Email_next_Button and both Detection
        // coroutines to choose between registration and password reset. This welcome button
        // selects registration.
        InitApp.SetupMode = "Registration";
        AndroidBack.nextScene(GO[0]);
        break;
    case "Welcome_Log_Button":
        // Setting "Forgot" here makes Detection_phone_number accept only an errorCode of 1, and
        // makes Set_next_Button call ChangePassword instead of PhoneRegister.
        InitApp.SetupMode = "Forgot";
        AndroidBack.nextScene(GO[0]);
        break;
    case "PhoneLog_Back_Button":
        AndroidBack.BackScene();
        break;
    case "Select_Country_Button"://转到选择国家
        AndroidBack.nextScene(GO[0]);
        break;
    //点专业打印,直接进入绑定界面
    case "PrintMain_Printing_Button":
        // DirectJoin records that this screen was entered straight from the print main screen;
        // Printing_Back_Button reads it to decide how many screens to unwind.
        InitApp.DirectJoin = true;
        AndroidBack.nextScene(GO[0]);
        break;
    case "Printing_Back_Button":
        // With DirectJoin set, one BackScene call is made and the flag is cleared so the next
        // entry starts unset. Otherwise three BackScene calls are made in a row, unwinding three
        // navigation steps.
        if(InitApp.DirectJoin)
        {
            AndroidBack.BackScene();
            InitApp.DirectJoin = false;
        }
        else
        {
            AndroidBack.BackScene();
            AndroidBack.BackScene();
            AndroidBack.BackScene();
        }
        break;
    case "MacSet_Fanspeed_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Main_help_Button":
        string helpsn = null;
        print("**************");
        print("InitApp.Help_SN====="+InitApp.Help_SN);
        print("InitApp.Help_SN_One====="+InitApp.Help_SN_One);
        // Help_SN must not be null here, because Equals is called on it. An empty value produces
        // an empty sn parameter.
        if(InitApp.Help_SN.Equals(String.Empty)){
            helpsn = String.Empty;
        }else{
            helpsn = InitApp.Help_SN;
        }
        // Joins version, language flag, platform and serial into the query suffix. For example,
        // VerId "1.0", languageFlag "en", platform "android" and an empty serial give
        // &&app_version=1.0&&country=en&&from_type=android&&sn=. The finished address is written
        // to PlayerPrefs under help_url before navigating.
        string urls = "&&app_version="+InitApp.VerId+"&&country="+LanralorPublic.languageFlag+"&&from_type="+InitApp.platform+"&&sn="+(helpsn);;
        PlayerPrefs.SetString("help_url", "http://www.help-portal.example/service/mobileMain?type=app"+urls);
        print("url====="+PlayerPrefs.GetString("help_url"));
        AndroidBack.nextScene(GO[0]);
        break;
    case "Shop_Sprite":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Printing_Operating_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Forget_Button":
        InitApp.SetupMode = "Forgot";
        
        
        if(GO[1].GetComponent<UILabel>().text.Contains("@")){
            InitApp.User_name = GO[1].GetComponent<UILabel>().text;
            AndroidBack.nextScene(GO[2]);
        }else{
            InitApp.Phone = GO[1].GetComponent<UILabel>().text;
            AndroidBack.nextScene(GO[0]);
        }
        break;
    case "Evaluation_Button"://评价按钮
        // Only the "ios" platform value opens a page; on any other platform this button does
        // nothing.
        if(InitApp.platform.Equals("ios")){ //好评按钮
            Application.OpenURL("https://itunes.apple.com/us/app/iceman3d/id903782782?l=zh&ls=1&mt=8");
        }
        break;
    case "Distribution_Button"://招商加盟
        Application.OpenURL(String.Empty); //加盟入口按钮
        break;
    case "Cooperation_Button"://商务合作
        Application.OpenURL(String.Empty);
        break;
    case "Once_Phone_Forget_Button":
        InitApp.SetupMode = "Forgot";
        // Unlike Forget_Button, this reads an editable UIInput rather than a UILabel, and always
        // treats the text as a phone number.
        InitApp.Phone = GO[1].GetComponent<UIInput>().value;
        AndroidBack.nextScene(GO[0]);
        break;
    case "AboutUs_Button": //set_about_us
        AndroidBack.nextScene(GO[0]);
        break;
    case "Change_Password_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "forgot_phone_one_next_Button":
        // First step of the phone flow. The number is saved on InitApp.Phone before the coroutine
        // starts, because SendCode and VerificationCode later read it from there rather than from
        // this input. static_GameOb[0] is shown first; the coroutine calls BackScene once a reply
        // arrives, which pairs with this nextScene call.
        InitApp.Phone = GO[1].GetComponent<UIInput>().value;
        AndroidBack.nextScene(InitApp.static_GameOb[0]);
        StartCoroutine(Detection_phone_number (InitApp.Phone,InitApp.Country_Id,InitApp.SetupMode));
        break;
    case "Tip_Sure_phone_Ok_Button":
        // Sends the code to the number that an earlier step saved in InitApp.Phone, with
        // InitApp.Country_Id; nothing is read from this screen.
        StartCoroutine(SendCode(InitApp.Phone, InitApp.Country_Id));
        break;
    case "Email_FoegetPassword_Next_Button":
        InitApp.User_name = GO[1].GetComponent<UIInput>().value;
        AndroidBack.nextScene(InitApp.static_GameOb[0]);
        StartCoroutine(Detection_Email_number(InitApp.User_name, InitApp.SetupMode));
        break;
    case "Email_Re_Next_Button":
        InitApp.User_name = GO[1].GetComponent<UIInput>().value;
        AndroidBack.nextScene(InitApp.static_GameOb[0]);
        StartCoroutine(Detection_Email_number(InitApp.User_name, InitApp.SetupMode));
        break;
    case "Code_Next_Button":
        AndroidBack.nextScene(InitApp.static_GameOb[0]);
        // The code typed into GO[1] is validated together with the saved phone and country. On
        // success, VerificationCode stores the server's return_code in InitApp.Return_code for the
        // password step.
        StartCoroutine(VerificationCode(InitApp.Phone, InitApp.Country_Id, GO[1].GetComponent<UIInput>().value));
        break;
    case "Code_Email_Next_Button":
        AndroidBack.nextScene(InitApp.static_GameOb[0]);
        StartCoroutine(VerificationCode_Email(InitApp.User_name, GO[1].GetComponent<UIInput>().value));
        break;
    case "Set_next_Button":
        // SetupMode selects the request the password screen makes. "Forgot" resets the password
        // using the saved Return_code. "Registration" creates the account with GO[1] as the
        // password and GO[3] as the real name. Any other mode makes this click do nothing.
        switch(InitApp.SetupMode)
        {
        case "Forgot":
            AndroidBack.nextScene(InitApp.static_GameOb[0]);
            StartCoroutine(ChangePassword(InitApp.Phone, InitApp.Country_Id, InitApp.Return_code,GO[1].GetComponent<UIInput>().value));
            break;
        case "Registration":
            AndroidBack.nextScene(InitApp.static_GameOb[0]);
            StartCoroutine(PhoneRegister(InitApp.Phone, GO[1].GetComponent<UIInput>().value, InitApp.Return_code, InitApp.Country_Id, GO[3].GetComponent<UIInput>().value));
            break;
        }
        break;
    case "Set_Email_next_Button":
        switch(InitApp.SetupMode)
        {
        case "Forgot":
            AndroidBack.nextScene(InitApp.static_GameOb[0]);
            // The email reset reuses ChangePassword, sending the email address as username
            // together with the current Country_Id.
            StartCoroutine(ChangePassword(InitApp.User_name, InitApp.Country_Id, InitApp.Return_code,GO[1].GetComponent<UIInput>().value));
            break;
        case "Registration":
            AndroidBack.nextScene(InitApp.static_GameOb[0]);
            // Email registration goes through EmailChangePassword, which posts to the
            // emailRegister path and on success moves to GO[2] rather than GO[0].
            StartCoroutine(EmailChangePassword(InitApp.User_name, InitApp.Return_code, GO[1].GetComponent<UIInput>().value, GO[3].GetComponent<UIInput>().value));
            break;
        }
        break;
    case "Code_Back_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Tip_Esc_Code_Wait_Button":
        AndroidBack.BackScene();
        break;
    case "Tip_Esc_Code_Back_Button":
        // Two BackScene calls in a row, whereas Tip_Esc_Code_Wait_Button above makes only one.
        AndroidBack.BackScene();
        AndroidBack.BackScene();
        break;
    case "Re_phone_one_next_Button":
        InitApp.Phone = GO[1].GetComponent<UIInput>().value;
        AndroidBack.nextScene(InitApp.static_GameOb[0]);
        StartCoroutine(Detection_phone_number (InitApp.Phone,InitApp.Country_Id,InitApp.SetupMode));
        break;
    case "Tip_close_Gps_Sure_Button":
        // The scrollbar is used as an on/off switch: confirming sets it to 0 and cancelling sets
        // it to 1. Either way the tip is closed with BackScene.
        GO[0].GetComponent<UIScrollBar>().value = 0;
        AndroidBack.BackScene();
        break;
    case "Tip_close_Gps_Back_Button":
        GO[0].GetComponent<UIScrollBar>().value = 1;
        AndroidBack.BackScene();
        break;
    case "Manual_input_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Jump_over_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Manual_Input_BindPrint_Next_Button":
        // The serial is saved on InitApp.Serial_number before the check. No waiting object is
        // shown here, because Get_Machine_details shows static_GameOb[0] itself after the reply
        // arrives.
        InitApp.Serial_number = GO[1].GetComponent<UIInput>().value;
        StartCoroutine(Get_Machine_details(InitApp.Serial_number));
        break;
    case "Other_phone_Re_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Out_Log_Re_Button":
        InitApp.SetupMode = "Registration";
        AndroidBack.nextScene(GO[0]);
        break;
    case "Other_log_Switching_accounts_Button":
        InitApp.SetupMode = "Forgot";
        AndroidBack.nextScene(GO[0]);
        break;
    case "Other_Log_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Once_Other_Log_Forget_Button":
        InitApp.SetupMode = "Forgot";
        InitApp.User_name = GO[1].GetComponent<UIInput>().value;
        AndroidBack.nextScene(GO[0]);
        break;
    case "Tip_Sure_Email_Ok_Button":
        StartCoroutine(EmailSendCode(InitApp.User_name));
        break;
    case "Mine_3DMachine_Button":
        // GO[2] holds a label. Text that is exactly "0" leads to GO[0]; any other text, such as
        // "3" or "00", leads to GO[1].
        if(GO[2].GetComponent<UILabel>().text.Equals("0")){
            AndroidBack.nextScene(GO[0]);
        }else{
            AndroidBack.nextScene(GO[1]);
        }
	break;
    case "Not_3DMac_Add_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Mac_Data_More_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Quality_SealingLayer_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Quality_WallQuantily_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "BackRection_RectionSpeed_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "BackRection_RectionDistance_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Support_Angle_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Support_LayerNum_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Support_FillNum_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Support_XYDistance_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Support_ZDistance_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Speed_EmptySpeed_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Speed_Underly_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "PackingDensity_Add_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintSpeed_Add_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Seal_Layer_Add_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Ektexine_Add_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Pumpback_Speed_Add_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Pumpback_Distance_Add_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Angle_Add_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Face_Add_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Fill_Add_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "XY_Distance_Add_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Z_Distance_Add_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Empty_Speed_Add_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Bottom_Speed_Add_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Main_Mine_Set_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Exit_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "printing_Tmp_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "printing_speed_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "printing_fans_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Tip_Sure_Serial_Button":
        // The server connection is closed before going back, so the previous screen appears with
        // the connection already closed.
        ServerConnection.Closed();
        AndroidBack.BackScene();
        break;
    case "Sex_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "SetSex_Back_Button":
        InitApp.Perinfobool = true;
        AndroidBack.BackScene();
        break;
    case "Personality_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Nickname_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Qr_Code_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "Main_Print_Button":
        InitApp.OtherUser_Id = String.Empty;//重置标识
        AndroidBack.nextScene(GO[0]);
        break;
    case "Main_PrintParam_Button":
        InitApp.MainToParameterSettings = true;
        AndroidBack.nextScene(GO[0]);
        break;
    case "Main_MacSet_Button":
        // When InitApp.IsConnect is true, the M254 T1 command string is sent before GO[0] opens.
        // Otherwise Set_C is raised and Mac_Quan chooses the route. "0" goes to static_GameOb[19].
        // Any other value sets a localized tip and calls nextScene twice, first with
        // static_GameOb[16] and then with static_GameOb[1], so the tip object is passed last.
        if(InitApp.IsConnect){
            ServerConnection.Send("APPTo3D:M254 T1");
            AndroidBack.nextScene(GO[0]); //能点击机器设置的前提是机器可以连接，但是机器联网情况，机器状态，不可以设置机器
        }else{
            InitApp.Set_C=true;
            if(InitApp.Mac_Quan.Equals("0")){
                AndroidBack.nextScene(InitApp.static_GameOb[19]);//转到绑机界面，因为当前止付持有该机器
            }else{
                InitApp.LogReTipLabel = Localization.Get("Please_link_the_printer");
                AndroidBack.nextScene(InitApp.static_GameOb[16]);
                AndroidBack.nextScene(InitApp.static_GameOb[1]);
            }
        }
        break;
    
    //***6.16修改，点击主界面的切换功能********************
    case "Main_Print_Toggle":
        // All the main tab toggles share one shape: GO[0] is the panel for this tab and GO[1] to
        // GO[3] are the other three. Each toggle must therefore list its own panel first.
        NGUITools.SetActiveSelf(GO[0], true);
        NGUITools.SetActiveSelf(GO[1], false);
        NGUITools.SetActiveSelf(GO[2], false);
        NGUITools.SetActiveSelf(GO[3], false);
        break;
    case "Main_Help_Toggle":
        NGUITools.SetActiveSelf(GO[0], true);
        NGUITools.SetActiveSelf(GO[1], false);
        NGUITools.SetActiveSelf(GO[2], false);
        NGUITools.SetActiveSelf(GO[3], false);
        break;
    case "Main_Find_Toggle":
        NGUITools.SetActiveSelf(GO[0], true);
        NGUITools.SetActiveSelf(GO[1], false);
        NGUITools.SetActiveSelf(GO[2], false);
        NGUITools.SetActiveSelf(GO[3], false);
        break;
    case "Main_Mine_Toggle":
        NGUITools.SetActiveSelf(GO[0], true);
        NGUITools.SetActiveSelf(GO[1], false);
        NGUITools.SetActiveSelf(GO[2], false);
        NGUITools.SetActiveSelf(GO[3], false);
        break;
    case "Main_ModelLibrary_Toggle":
        // Only the model library tab also raises ModelLibraryDesFlag; ModelLibrary_Search_Panel
        // clears it again.
        InitApp.ModelLibraryDesFlag = true;
        NGUITools.SetActiveSelf(GO[0], true);
        NGUITools.SetActiveSelf(GO[1], false);
        NGUITools.SetActiveSelf(GO[2], false);
        NGUITools.SetActiveSelf(GO[3], false);
        break;
    case "Main_FingerModeling_Toggle":
        NGUITools.SetActiveSelf(GO[0], true);
        NGUITools.SetActiveSelf(GO[1], false);
        NGUITools.SetActiveSelf(GO[2], false);
        NGUITools.SetActiveSelf(GO[3], false);
        break;
    case "ModelLibrary_ModelType_Button":
        NGUITools.SetActiveSelf(GO[1], false);
        AndroidBack.nextScene(GO[0]);
        break;
    case "ModelLibrary_MoreModel_Sprite":
        AndroidBack.nextScene(GO[0]);
        break;
    case "ModelLibrary_More_Label":
        AndroidBack.nextScene(GO[0]);
        break;
    case "MacSet_Tem_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "MacSet_Speed_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "MacSet_SuppliesFlow_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "MacSet_FloorHeight_Button":
        // Floor height, movement debug and extrusion debug are blocked while InitApp.Printing is
        // true. The localized tip is set first, then static_GameOb[1] is shown instead of GO[0].
        if(InitApp.Printing){
            InitApp.LogReTipLabel = Localization.Get("stop_print_before_set");
            AndroidBack.nextScene(InitApp.static_GameOb[1]);
        }else{
            AndroidBack.nextScene(GO[0]);
        }
        break;
    case "MacSet_MobileDebug_Button":
        if(InitApp.Printing){
            InitApp.LogReTipLabel = Localization.Get("stop_print_before_set");
            AndroidBack.nextScene(InitApp.static_GameOb[1]);
        }else{
            AndroidBack.nextScene(GO[0]);
        }
        break;
    case "MacSet_ExtrusionDebug_Button":
        if(InitApp.Printing){
            InitApp.LogReTipLabel = Localization.Get("stop_print_before_set");
            AndroidBack.nextScene(InitApp.static_GameOb[1]);
        }else{
            AndroidBack.nextScene(GO[0]);
        }
        break;
    case "PrintParam_AdvanceSet_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintParam_Reduction_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintParam_EachLayer_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintParam_PackingDensity_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintParam_PrintSpeed_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    //*************2015/6/20已经完成，支持类型设置***************************
    case "sjs_PrintParam_SupportType_Button":
        // The two support type buttons differ only in the value they leave in InitApp.sethid: 0
        // here and 1 for PrintParam_SupportType_Button.
        InitApp.sethid=0;
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintParam_SupportType_Button":
        InitApp.sethid=1; //控制peruperty界面
            AndroidBack.nextScene(GO[0]);
        break;
    case "PrintParam_BasePlate_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "EachLayer_AddThick_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "PackingDensity_AddDensity_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintSpeed_AddSpeedSet_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintMain_NewPrint_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintMain_I_Print_Button":
        InitApp.OtherUser_Id = String.Empty;//重置别人打印标识
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintMain_I_Set_Button":
        InitApp.OtherUser_Id = String.Empty;//重置别人打印标识
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintMain_I_Upload_Button":
        InitApp.OtherUser_Id = String.Empty;//重置别人打印标识
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintMain_I_Collect_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintMain_Friends_Model_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintMain_GoodRecommendation_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "NewPrint_FingerModeling_Button":
        // Navigates first, then shows GO[1], hides GO[2] to GO[4] and checks the UIToggle on
        // GO[5], so GO needs at least six entries. NewPrint_ModelLibrary_Button below has the same
        // shape with its own references.
        AndroidBack.nextScene(GO[0]);
        NGUITools.SetActiveSelf(GO[1], true);
        NGUITools.SetActiveSelf(GO[2], false);
        NGUITools.SetActiveSelf(GO[3], false);
        NGUITools.SetActiveSelf(GO[4], false);
        GO[5].GetComponent<UIToggle>().isChecked = true;
        break;
    case "NewPrint_ModelLibrary_Button":
        AndroidBack.nextScene(GO[0]);
        NGUITools.SetActiveSelf(GO[1], true);
        NGUITools.SetActiveSelf(GO[2], false);
        NGUITools.SetActiveSelf(GO[3], false);
        NGUITools.SetActiveSelf(GO[4], false);
        GO[5].GetComponent<UIToggle>().isChecked = true;
        break;
    case "FingerModeling_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintPhoto_Button":
        // getImageFlag is set to 0 here and to 1 by Head_portrait_Button, so the shared flag
        // records which of the two buttons was pressed last.
        InitApp.getImageFlag = 0;
        AndroidBack.nextScene(GO[0]);
        break;
    case "MyCollect_AddAlbum_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "AlbumInfo_UpdateAlbum_Button":
        AndroidBack.nextScene(GO[0]);
        NGUITools.SetActiveSelf(GO[1], false);
        break;
    case "ModelLibrary_Search_Panel":
        // Each search entry clears its own InitApp flag before navigating: ModelLibraryDesFlag
        // here, then ModelTypeDesFlag, ModelListDesFlag, IPrintedFlag, IUpLoadFlag and
        // GoodRecomFlag in the cases below.
        InitApp.ModelLibraryDesFlag = false;
        AndroidBack.nextScene(GO[0]);
        break;
    case "ModelClassify_Search_Sprite":
        InitApp.ModelTypeDesFlag = false;
        AndroidBack.nextScene(GO[0]);
        break;
    case "ModeList_Search__Sprite":
        InitApp.ModelListDesFlag = false;
        AndroidBack.nextScene(GO[0]);
        break;
    case "IPrinted_Search_Button":
        InitApp.IPrintedFlag = false;
        AndroidBack.nextScene(GO[0]);
        break;
    case "IUpload_Search_Sprite":
        InitApp.IUpLoadFlag = false;
        AndroidBack.nextScene(GO[0]);
        break;
    case "GoodRecom_Search_Sprite":
        InitApp.GoodRecomFlag = false;
        AndroidBack.nextScene(GO[0]);
        break;
    case "UserInfo_HePrinted_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "UserInfo_HisModel_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "UserInfo_HeUpload_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "PrintConfirm_PrintPar_Label": //在打印确认界面，点击打印参数，查看模型打印参数6.6修改
        AndroidBack.nextScene(GO[0]);
        break;
    case "Print_ModelPrint_Button"://去下载完图片其数据的stl，再去打印6.7修改
            // A stlId other than the empty string takes the save path, and null does too, because
            // string inequality compares values. StlDesFlag is cleared and saveModelInfo writes
            // InitApp.modelParam before GO[0] opens. With an empty stlId, an upload-in-progress
            // message key is set on LanralorPublic and static_GameOb[12] is shown instead.
            if(LanralorPublic.stlId != String.Empty){//已经有stl数据,但是要保存stl
                InitApp.StlDesFlag = false;//转到预览功能，把模型放到水平基础6.7修改
                saveModelInfo();//保存stl信息
                AndroidBack.nextScene(GO[0]);
            }else{//模型数据还在上传的时候，不可以点模型打印
                LanralorPublic.loadDataFlag = false;
                LanralorPublic.loadData_String = "Model_data_is_uploading";
                AndroidBack.nextScene(InitApp.static_GameOb[12]);//转到基础界面获取数据
            }
        break;
    case "Print_BackMain_Button":
        InitApp.ModelInfoStlFlag = true;//6.7add
        NGUITools.SetActiveSelf(GO[1], false);
        AndroidBack.nextScene(GO[0]);
        break;
    case "Submit_Bug_Button":
        AndroidBack.nextScene(GO[0]);
        break;
    case "UploadPhoto_Button":
        // A Machines_Actual_H other than the empty string starts CutImg.Cutimg as a coroutine with
        // GO[2], GO[0] and GO[3]. Otherwise InitApp.NotMacGo runs. StereoText_Button and
        // Seal_Button check Machines_Actual_L instead.
        if(InitApp.Machines_Actual_H != String.Empty){
             StartCoroutine(CutImg.Cutimg(GO[2],GO[0],GO[3])); //上传图片
        }else{
            InitApp.NotMacGo();
        }
        break;
    case "Print_StartPrint_Button":
        print("======开始打印=====");
                // Same order as Print_ModelPrint_Button, but without the stlId check: StlDesFlag
                // is cleared and saveModelInfo reads the transform of GO[1] before navigating.
                // GO[2] is hidden last.
                InitApp.StlDesFlag = false;//6.13add,转到打印时间预估的时候开始下载stl,得到stl_path，现在开始保存3d数据
                saveModelInfo();//保存stl信息
                AndroidBack.nextScene(GO[0]);
                NGUITools.SetActiveSelf(GO[2], false);// 去掉对话
        break;
    case "Set_SelectLan_Button"://选择语言按钮
        AndroidBack.nextScene(GO[0]);
        break;
    case "Head_portrait_Button"://头像1
        InitApp.getImageFlag = 1;
        InitApp.infoin = true;
        AndroidBack.nextScene(GO[0]);
        break;
    case "Support_AdvancedSet_Button"://高级设置
        AndroidBack.nextScene(GO[0]);
        break;
    case "ModelTest_Button"://测试6.23+
        AndroidBack.nextScene(GO[0]);
        break;
    case "StereoText_Button"://立体显示
        if(InitApp.Machines_Actual_L != String.Empty){        
            // The session id is copied from InitApp.User_PHPSESSID to LanralorPublic.userSession
            // before navigating. rightLabelFlag is reset to 0 only here, not in Seal_Button.
            LanralorPublic.userSession = InitApp.User_PHPSESSID;
            LanralorPublic.rightLabelFlag = 0;
            AndroidBack.nextScene(GO[0]);
        }else{
            InitApp.NotMacGo();
        }
        break;
    case "Seal_Button"://一键封层
        if(InitApp.Machines_Actual_L != String.Empty){                
            LanralorPublic.userSession = InitApp.User_PHPSESSID;
            AndroidBack.nextScene(GO[0]);
        }else{
            InitApp.NotMacGo();
        }
        break;
    default:
        AndroidBack.BackScene();
        break;
    }
  }
  /// <summary>
  /// Asks for a code for a phone number by posting mobile, mobile_prefix_id and country to
  /// app/code. After the wait, static_GameOb[0] is shown whatever the outcome. A reply with
  /// errorCode 0 leads to BackScene and then GO[0]. Any other code puts the server msg into
  /// LogReTipLabel and opens static_GameOb[1]. A transport error only sets Errorbool and TipLabel.
  /// </summary>
  public virtual IEnumerator SendCode(string mobile,string Country_id)
   {
      var form = new WWWForm();
      form.AddField("mobile", mobile);
      form.AddField("mobile_prefix_id", Country_id);
      form.AddField("country", LanralorPublic.languageFlag);
      print("======mobile==="+mobile+"===Country_id====" + Country_id + "=========");
      string url = InitApp.User_account+"app/code";
      WWW www = new WWW(url, form);
      yield return www;
      AndroidBack.nextScene(InitApp.static_GameOb[0]);
      if (www.error != null) 
      {
         Debug.Log(www.error);
         InitApp.Errorbool = true;//提示没联网
         InitApp.TipLabel = Localization.Get("Request_an_error_return");//请求出错返回...
      }else
      {
         print("NoError");
         AndroidBack.BackScene();
         Dictionary<string, object> Backlogs;
         // The reply must decode to a JSON object containing errorCode. A missing key makes the
         // dictionary indexer throw KeyNotFoundException, and a body that is not a JSON object
         // leaves Backlogs null. The same holds for every coroutine below that reads Backlogs.
         Backlogs = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
         if(ErrorCodeIs(Backlogs["errorCode"], 0))
         {
            AndroidBack.nextScene(GO[0]);
         }else
         {
            InitApp.LogReTipLabel = AsText(Backlogs["msg"]);//获取验证码失败
            AndroidBack.nextScene(InitApp.static_GameOb[1]);
         }
      }
   }
   /// <summary>
   /// Email counterpart of SendCode with the same control flow, posting email and country to
   /// app/emailCode. It also writes the address into InitApp.User_name, so the later validation and
   /// registration steps use the value passed here.
   /// </summary>
   public virtual IEnumerator EmailSendCode(string email)
   {
      InitApp.User_name = email;
      print("email==="+InitApp.User_name);
      var form = new WWWForm();
      form.AddField("email", email);
      form.AddField("country", LanralorPublic.languageFlag);
      string url = InitApp.User_account+"app/emailCode";
      WWW www = new WWW(url, form);
      yield return www;
      AndroidBack.nextScene(InitApp.static_GameOb[0]);
      if (www.error != null) 
      {
         Debug.Log(www.error);
         InitApp.Errorbool = true;//提示没联网
         InitApp.TipLabel = Localization.Get("Request_an_error_return");//请求出错返回...
      }else
      {
         print("NoError");
         AndroidBack.BackScene();
         Dictionary<string, object> Backlogs;
         Backlogs = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
         if(ErrorCodeIs(Backlogs["errorCode"], 0))
         {
            AndroidBack.nextScene(GO[0]);
         }else
         {
            InitApp.LogReTipLabel = AsText(Backlogs["msg"]);//获取验证码失败
            AndroidBack.nextScene(InitApp.static_GameOb[1]);
         }
      }
   }
   
   /// <summary>
   /// Posts the phone, prefix id, typed code and language to app/codeValidate. Unlike SendCode, it
   /// does not show static_GameOb[0] itself; Code_Next_Button shows it before starting this
   /// coroutine. On errorCode 0, the server's return_code becomes InitApp.Return_code, which
   /// ChangePassword and PhoneRegister later send.
   /// </summary>
   public virtual IEnumerator VerificationCode(string mobile,string Country_id,string code)
   {
      var form = new WWWForm();
      form.AddField("mobile", mobile);
      form.AddField("mobile_prefix_id", Country_id);
      form.AddField("code", code);
      form.AddField("country", LanralorPublic.languageFlag);
      string url = InitApp.User_account+"app/codeValidate";
      WWW www = new WWW(url, form);
      yield return www;
      if (www.error != null) 
      {
         Debug.Log(www.error);
         InitApp.Errorbool = true;//提示没联网
         InitApp.TipLabel = Localization.Get("Request_an_error_return");//请求出错返回...
      }else
      {
         print("NoError");
         AndroidBack.BackScene();
         Dictionary<string, object> Backlogs;
         Backlogs = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
         if(ErrorCodeIs(Backlogs["errorCode"], 0))
         {
            // AsText converts the JSON value to a string: a numeric return_code such as 123456 is
            // stored as "123456", and a JSON null as null.
            InitApp.Return_code = AsText(Backlogs["return_code"]);
            AndroidBack.nextScene(GO[0]);
         }else
         {
            InitApp.LogReTipLabel = AsText(Backlogs["msg"]);//验证出错
            AndroidBack.nextScene(InitApp.static_GameOb[1]);
         }
      }
    
   }
   /// <summary>
   /// Same as VerificationCode, but identifies the user by email and sends no prefix id. It posts
   /// to the same app/codeValidate path and sets InitApp.Return_code on success.
   /// </summary>
   public virtual IEnumerator VerificationCode_Email(string email,string code)
   {
      var form = new WWWForm();
      form.AddField("email", email);
      form.AddField("code", code);
      form.AddField("country", LanralorPublic.languageFlag);
      string url = InitApp.User_account+"app/codeValidate";
      WWW www = new WWW(url, form);
      yield return www;
      if (www.error != null) 
      {
         Debug.Log(www.error);
         InitApp.Errorbool = true;//提示没联网
         InitApp.TipLabel = Localization.Get("Request_an_error_return");//请求出错返回...
      }else
      {
         print("NoError");
         AndroidBack.BackScene();
         Dictionary<string, object> Backlogs;
         Backlogs = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
         if(ErrorCodeIs(Backlogs["errorCode"], 0))
         {
            InitApp.Return_code = AsText(Backlogs["return_code"]);
            AndroidBack.nextScene(GO[0]);
         }else
         {
            InitApp.LogReTipLabel = AsText(Backlogs["msg"]);//验证出错
            AndroidBack.nextScene(InitApp.static_GameOb[1]);
         }
      }
   }
   /// <summary>
   /// Resets the password using the Return_code from a validation step; username is a phone number
   /// or an email depending on the caller. On errorCode 0, GO[0] is opened first. Then uid,
   /// PHPSESSID and realname are stored on InitApp and username is written to PlayerPrefs, all in
   /// the same frame as the navigation.
   /// </summary>
   public virtual IEnumerator ChangePassword(string username,string Country_id,string code,string password)
   {
      var form = new WWWForm();
      form.AddField("username", username);
      form.AddField("mobile_prefix_id", Country_id);
      form.AddField("return_code", code);
      form.AddField("password", password);
      form.AddField("country", LanralorPublic.languageFlag);
      string url = InitApp.User_account+"app/restpwd";
      WWW www = new WWW(url, form);
      yield return www;
      if (www.error != null) 
      {
         Debug.Log(www.error);
         InitApp.Errorbool = true;//提示没联网
         InitApp.TipLabel = Localization.Get("Request_an_error_return");//请求出错返回...
      }else
      {
         print("NoError");
         AndroidBack.BackScene();
         Dictionary<string, object> Backlogs;
         Backlogs = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
         if(ErrorCodeIs(Backlogs["errorCode"], 0))//修改密码成功
         {
            AndroidBack.nextScene(GO[0]);
            InitApp.User_ID = AsText(Backlogs["uid"]);//用户ID
            InitApp.User_PHPSESSID = AsText(Backlogs["PHPSESSID"]);//SessionId
            InitApp.User_realname = AsText(Backlogs["realname"]);//真实名
            // PlayerPrefs keeps this value across app restarts, whereas the InitApp statics are
            // lost when the app closes.
            PlayerPrefs.SetString("User_name", username);//保存当前登陆用户
         }else//修改密码失败
         {
            InitApp.LogReTipLabel = AsText(Backlogs["msg"]);
            AndroidBack.nextScene(InitApp.static_GameOb[1]);
         }

      }
   }
   /// <summary>
   /// Despite its name, this registers an email account by posting email, return_code, password,
   /// real name and country to app/emailRegister. On success it opens GO[2] and stores uid and
   /// PHPSESSID on InitApp. Unlike ChangePassword, it reads no realname back and writes nothing to
   /// PlayerPrefs.
   /// </summary>
   public virtual IEnumerator EmailChangePassword(string email,string code,string password,string rea)
   {
      var form = new WWWForm();
      form.AddField("email", email);
      form.AddField("return_code", code);
      form.AddField("password", password);
      form.AddField("realname", rea);
      form.AddField("country", LanralorPublic.languageFlag);
      string url = InitApp.User_account+"app/emailRegister";
      WWW www = new WWW(url, form);
      yield return www;
      if (www.error != null) 
      {
         Debug.Log(www.error);
         InitApp.Errorbool = true;//提示没联网
         InitApp.TipLabel = Localization.Get("Request_an_error_return");//请求出错返回...
      }else
      {
         print("NoError");
         AndroidBack.BackScene();
         Dictionary<string, object> Backlogs;
         Backlogs = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
         if(ErrorCodeIs(Backlogs["errorCode"], 0))//修改密码成功
         {
            AndroidBack.nextScene(GO[2]);
            InitApp.User_ID = AsText(Backlogs["uid"]);//用户ID
            InitApp.User_PHPSESSID = AsText(Backlogs["PHPSESSID"]);//SessionId
         }else//修改密码失败
         {
            InitApp.LogReTipLabel = AsText(Backlogs["msg"]);
            AndroidBack.nextScene(InitApp.static_GameOb[1]);
         }

      }
   }
   /// <summary>
   /// Creates a phone account from the number, password, return_code, prefix id and real name. On
   /// errorCode 0, uid and PHPSESSID are stored on InitApp before GO[2] opens. Any other code shows
   /// the server msg through static_GameOb[1].
   /// </summary>
   public virtual IEnumerator PhoneRegister(string mobile,string password,string code,string Country_id,string realname_str)
   {
      var form = new WWWForm();
      form.AddField("mobile", mobile);
      form.AddField("password", password);
      form.AddField("return_code", code);
      form.AddField("mobile_prefix_id", Country_id);
      form.AddField("realname", realname_str);
      form.AddField("country", LanralorPublic.languageFlag);
      string url = InitApp.User_account+"app/mobileRegister";
      WWW www = new WWW(url, form);
      yield return www;
      if (www.error != null) 
      {
         Debug.Log(www.error);
         InitApp.Errorbool = true;//提示没联网
         InitApp.TipLabel = Localization.Get("Request_an_error_return");//请求出错返回...
      }else
      {
         print("-----NoError");
         AndroidBack.BackScene();
         print("www===="+www.text);
         Dictionary<string, object> Backlogs;
         Backlogs = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
         if(ErrorCodeIs(Backlogs["errorCode"], 0))//注册成功
         {
            InitApp.User_ID = AsText(Backlogs["uid"]);//用户ID
            InitApp.User_PHPSESSID = AsText(Backlogs["PHPSESSID"]);//SessionId
            AndroidBack.nextScene(GO[2]);
         }else//注册失败
         {
            print("=======InitipLabel==");
            InitApp.LogReTipLabel = AsText(Backlogs["msg"]);
            print("InitApp.LogReTipLabel=="+InitApp.LogReTipLabel);
            AndroidBack.nextScene(InitApp.static_GameOb[1]);
         }

      }
   }
   /// <summary>
   /// Asks app/isRegister about the phone number and reads errorCode according to mode.
   /// "Registration" continues to GO[0] only on 0; "Forgot" continues only on 1. For example, a
   /// reply of 1 shows the server msg in registration mode but moves on in forgot mode. Any other
   /// mode string calls BackScene and does nothing more.
   /// </summary>
   public virtual IEnumerator Detection_phone_number(string phone,string Country_id,string mode)
   {
      var form = new WWWForm();
      form.AddField("username", phone);
      form.AddField("mobile_prefix_id", Country_id);
      form.AddField("country", LanralorPublic.languageFlag);
      print("////LanralorPublic.languageFlag========"+LanralorPublic.languageFlag);
      string url = InitApp.User_account+"app/isRegister";
      WWW www = new WWW(url, form);
      yield return www;
      if (www.error != null) 
      {
         Debug.Log(www.error);
         InitApp.Errorbool = true;//提示没联网
         InitApp.TipLabel = Localization.Get("Request_an_error_return");//请求出错返回...
      }else
      {
         print("NoError");
         AndroidBack.BackScene();
         Dictionary<string, object> Backlogs;
         Backlogs = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
         if(mode == "Registration"){
             if(ErrorCodeIs(Backlogs["errorCode"], 0))
             {
                AndroidBack.nextScene(GO[0]);
             }else
             {
                InitApp.LogReTipLabel = AsText(Backlogs["msg"]);//手机号码已被注册
                AndroidBack.nextScene(InitApp.static_GameOb[1]);
             }
         }else{
             if(mode == "Forgot"){
                 if(ErrorCodeIs(Backlogs["errorCode"], 1))
                 {
                    AndroidBack.nextScene(GO[0]);
                 }else
                 {
                    InitApp.LogReTipLabel = AsText(Backlogs["msg"]);//手机号码不存在
                    AndroidBack.nextScene(InitApp.static_GameOb[1]);
                 }
             }
         }
      }
   }
   /// <summary>
   /// Email version of Detection_phone_number. It sends only username and country, with no prefix
   /// id, to the same app/isRegister path and applies the same 0 and 1 rules per mode.
   /// </summary>
   public virtual IEnumerator Detection_Email_number(string email,string mode)
   {
      var form = new WWWForm();
      form.AddField("username", email);
      form.AddField("country", LanralorPublic.languageFlag);
      string url = InitApp.User_account+"app/isRegister";
      WWW www = new WWW(url, form);
      yield return www;
      if (www.error != null) 
      {
         Debug.Log(www.error);
         InitApp.Errorbool = true;//提示没联网
         InitApp.TipLabel = Localization.Get("Request_an_error_return");//请求出错返回...
      }else
      {
         print("NoError");
         AndroidBack.BackScene();
         Dictionary<string, object> Backlogs;
         Backlogs = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
         if(mode == "Registration"){
             if(ErrorCodeIs(Backlogs["errorCode"], 0))
             {
                AndroidBack.nextScene(GO[0]);
             }else
             {
                InitApp.LogReTipLabel = AsText(Backlogs["msg"]);//手机号码已被注册
                AndroidBack.nextScene(InitApp.static_GameOb[1]);
             }
         }else if(mode == "Forgot"){
             if(ErrorCodeIs(Backlogs["errorCode"], 1))
             {
                 AndroidBack.nextScene(GO[0]);
             }else
             {
                 InitApp.LogReTipLabel = AsText(Backlogs["msg"]);//手机号码不存在
                 AndroidBack.nextScene(InitApp.static_GameOb[1]);
             }
         }
      }
   }

    /// <summary>
    /// Marks GO[4] as selected and GO[5] and GO[6] as unselected. It colours the first UILabel
    /// found on each object or its active children: blue (0,162,233) for GO[4] and grey
    /// (117,117,117) for the other two. Each of the three must have at least one such label, or
    /// indexing [0] throws.
    /// </summary>
    public virtual void LabelColor(){
      Color Blue = new Color32(0, 162, 233, 255);
      UILabel[] labelColor1 = GO[4].GetComponentsInChildren<UILabel>();
      labelColor1[0].color = Blue;
      for(int i = 5;i < 7; i++)
      {
         UILabel[] labelColor = GO[i].GetComponentsInChildren<UILabel>();
         labelColor[0].color = new Color32(117, 117, 117, 255);
      }
   }
   /// <summary>
   /// Computes a scale-corrected transform matrix for the model in GO[1], using its renderer
   /// bounds, and stores it in InitApp.modelParam. Print_ModelPrint_Button and
   /// Print_StartPrint_Button call it before navigating.
   /// </summary>
   public virtual void saveModelInfo(){
      Bounds bound = new Bounds();
      bound = GO[1].renderer.bounds;
      // The largest bounds dimension times 568 is capped at 200 by a shrink factor. For example, a
      // largest size of 0.5 gives 284, so the factor is 200/284, about 0.704. A largest size of
      // 0.3 gives 170.4, so the factor stays 1.
      float max = Mathf.Max(bound.size.x*568,bound.size.y*568);
      max = Mathf.Max(max,bound.size.z*568);
      if(max > 200){
           max = 200/max;
      }else{
           max = 1;
      }
      // Each axis is the local scale divided by InitApp.ModelScaleLWH, then multiplied by the
      // factor. A local scale of 2, ModelScaleLWH of 4 and a factor of 0.5 give 0.25.
      // ModelScaleLWH must not be zero, or the float division produces infinity or NaN.
      float X = GO[1].transform.localScale.x/InitApp.ModelScaleLWH*max;
      float Y = GO[1].transform.localScale.y/InitApp.ModelScaleLWH*max;
      float Z = GO[1].transform.localScale.z/InitApp.ModelScaleLWH*max;
      Vector3 scale = new Vector3(X,Y,Z);
      // Position and rotation are taken unchanged from the transform; only the scale is replaced
      // before the TRS matrix is stored.
      Matrix4x4 rotation = Matrix4x4.TRS(GO[1].transform.position,GO[1].transform.rotation,scale);//得到旋转矩阵
      InitApp.modelParam = rotation;
   }
   /// <summary>
   /// Checks a serial number against the user's account through app/checkSnByUser, under
   /// App_account rather than User_account. The flow matches SendCode: static_GameOb[0] is shown
   /// after the reply, then BackScene and GO[0] on errorCode 0, or the server msg on the tip
   /// object.
   /// </summary>
   public virtual IEnumerator Get_Machine_details(string Serial)
   {
      print("Serial==="+Serial);
      var form = new WWWForm();
      form.AddField("sn",Serial);  
                form.AddField("country",LanralorPublic.languageFlag);
      string url = InitApp.App_account +"app/checkSnByUser";
      WWW www = new WWW(url, form);
      yield return www;
      AndroidBack.nextScene(InitApp.static_GameOb[0]);
      if (www.error != null) 
      {
         Debug.Log(www.error);
         InitApp.Errorbool = true;//提示没联网
         InitApp.TipLabel = Localization.Get("Request_an_error_return");//请求出错返回...
      }else
      {
         print("NoError");
         AndroidBack.BackScene();
         Dictionary<string, object> Backlogs;
         Backlogs = MiniJSON.Json.Deserialize(www.text) as Dictionary<string, object>;
         if(ErrorCodeIs(Backlogs["errorCode"], 0))
         {
            AndroidBack.nextScene(GO[0]);
                
         }else
         {
            InitApp.LogReTipLabel = AsText(Backlogs["msg"]);//绑定机器参数请求失败
            AndroidBack.nextScene(InitApp.static_GameOb[1]);
         }
      }
   }
   /// <summary>
   /// Shows child 1 and hides child 0 of this object, and does the reverse on GO[5] and GO[6], so
   /// the three swap their sprites together. A false argument changes nothing. Each of the three
   /// objects needs at least two children.
   /// </summary>
   public virtual void changeSprite(bool isCheck){
      if(isCheck){
         NGUITools.SetActiveSelf(transform.GetChild(1).gameObject,true);
         NGUITools.SetActiveSelf(transform.GetChild(0).gameObject,false);
         NGUITools.SetActiveSelf(GO[5].transform.GetChild(0).gameObject,true);
         NGUITools.SetActiveSelf(GO[5].transform.GetChild(1).gameObject,false);
         NGUITools.SetActiveSelf(GO[6].transform.GetChild(0).gameObject,true);
         NGUITools.SetActiveSelf(GO[6].transform.GetChild(1).gameObject,false);
      }
   }
   /// <summary>
   /// Uploads PNG bytes as a multipart field named uploadedfile to app/setHead, with the current
   /// session attached as a cookie. A failure only prints the response text; success prints it and
   /// calls BackScene once.
   /// </summary>
   public virtual IEnumerator upImage(byte[] uploadedfile)
   {
      var formm = new WWWForm();
      formm.AddBinaryData( "uploadedfile",uploadedfile, "headimg.png", "image/png");
      // The form's own headers are reused because they carry the multipart Content-Type with its
      // boundary, which must match the raw body. The Cookie entry adds PHPSESSID from
      // InitApp.User_PHPSESSID.
      Hashtable headers = formm.headers;
      byte[] rawData = formm.data;
      headers["Cookie"] = "PHPSESSID="+InitApp.User_PHPSESSID+";";
      string urll = InitApp.User_account+"app/setHead";   
      WWW www = new WWW(urll, rawData, headers);
      yield return www;
      if(www.error != null)
      {
         print("头像上传失败=="+www.text);
      }
      else
      {
         print("头像上传成功=="+www.text);
         AndroidBack.BackScene();
      }
   }
   /// <summary>
   /// Compares a decoded JSON errorCode with an int, whatever boxed numeric type the parser
   /// produced. MiniJSON returns whole numbers as long, so 0L matches code 0 through the first
   /// check, and 1.0 as a double matches 1. A string "0" falls through to Equals against a boxed
   /// int and returns false, and null returns false.
   /// </summary>
   private static bool ErrorCodeIs(object value, int code)
   {
      if (value is long) return (long)value == code;
      if (value is double) return (double)value == code;
      if (value is int) return (int)value == code;
      return value != null && value.Equals(code);
   }
   /// <summary>
   /// Returns null for a null value instead of throwing, and ToString otherwise, so numeric JSON
   /// values become their decimal text.
   /// </summary>
   private static string AsText(object value)
   {
      return value == null ? null : value.ToString();
   }
}
