/*
 * Holds the app's global state as public static fields and, as a MonoBehaviour, starts it up.
 * Awake copies the inspector arrays GameOb and Font into statics, creates the image-download and
 * cache singletons, and picks the UI language from PlayerPrefs or from the system language. Update
 * then copies session, user, printer, version, country and platform values to LanralorPublic every
 * frame and sends the Escape key to AndroidBack. The static helpers load textures over WWW, clear
 * children, recentre a model mesh and build form posts that always carry a country field. Many of
 * them index static_GameOb, so Awake must have run first.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using MiniJSON;


public class InitApp : MonoBehaviour
{
    /***
	 * app工程初始化类
	 * ***/

    /**---------------------应该上传数据库初始化部分-------开始------**/
    public static string Phone; //用户手机号，默认为：中国，中国号码id：1
    public static string Return_code; //设备固件版本验证码
    public static int photoP; //记录拍摄照片的张数
    public static bool OrHot; //判断本次操作是否发生热点切换
    public static int newClient; //判断是否是注册成功后第一次登录
    public static string Sc_log_uid;
    public static string save_name;
    public static string is_admin;
    public static Texture2D print_b_img;
    public static Texture2D heaimg;  //上传用户头像
    public static Texture2D Auto_heaimg;  //转换后的fabmart的头像
    public static string allTime;
    public static string VerId;
    public static float cut_w;
    public static float cut_h;
    public static bool Laug_ReS = false; //是否切换过语言
    public static bool Langu_Mode = false; //是否是从语言设置界面跳转
    public static string Country = "中国"; //默认值为大陆
    public static string Code = "+86"; //默认值为国内的
    public static string Country_Id = "1"; //国内的id为1
    public static bool Has_Camera = false; //是否有打开摄像头    
    public static int sethid = 0; //记录同一网络无法连接时，提示连接本机的热点次数
    public static bool TimeOut_Connect = false; //判断连接超时
    public static bool UpSetS = false; //判断是否进入打印机的软件升级 固件升级 切片软件升级
    public static bool ztConnect = false;
    public static string User_password;
    public static string User_name;
    public static string User_PHPSESSID;
    public static string User_ID;
    public static string User_realname;
    public static string User_sex;
    public static string User_Address;
    public static string Mac_Quan;
    public static string GPS_Lat;
    public static string GPS_Lon;
    public static string city;
    public static string Level;
    public static string Gold;
    public static string Integral;
    public static string Consume;
    public static string LevelName;
    public static string Help_SN = string.Empty;  //取消帮打印时，要传的printer_log_uid
    public static string Help_SN_One = string.Empty; //解绑时传最后一次的SN
    public static string ShowPhoto_Msg = string.Empty;
    public static string infostr;
    public static bool _Server = false; //判断是否有弹出模型升级提示框了；
    public static string ApkAppUP_Url = string.Empty;
    public static string Current_BindingPrinter_Id = string.Empty; //同户已经绑定的打印机;
    public static string useImageUrl;
    public static string Look_Serial_number;
    public static bool cel_print = false; //判断是否是点了有取消打印按钮；
    public static int Printer_Number;
    public static string IdentificationCode;
    public static string BD_Str;
    public static string platform;
    public static string Target_Tem = "189"; //喷头的默认温度；
    public static string Speed_pro = "30"; //喷头速度，默认为30；
    public static string Floor_height = "2"; //层厚默认值为0.2；
    public static string Fan_floor_speed = "100"; //风扇加热速度，默认值为100%；
    public static string Fan_print_speed = "100"; //风扇打印速度，默认值为100%；
    public static float Offset = 0f; // 模型刮刀的偏移量默认值为0，如果刮刀没装上则默认为-0.88
    public static float ls_Offset = 0f;
    public static bool Offset_bool = false;
    public static bool ad_loding = true; //判断是否是首次进入打印机咨询的；
    public static string Current_Tem = "32"; //当前温度；
    public static string Supp_flow = "18"; //用于判断进度条的；
    public static string Current_Layer = string.Empty; //当前打印号的层；
    public static string Printed_Data = string.Empty; //用于判断剩余计算剩余时间的
    public static string Printing_Time = string.Empty;
    public static string MD5_Key = "YOUR_MD5_KEY";
    public static string Print_Status = string.Empty; //返回的打印状态
    public static bool Auto_back_M_b = false; //是否返回到打印机的咨询主页面
    public static string User_account = "http://www.printhub.example/";
    public static string App_account = "http://www.appsite.example/";
    public static string Model_account = "http://www.printhub.example/";
    public static bool User_isLogin = false; //用户是否登录了
    public static bool Register_LinkServer = false; //连接服务器是否成功
    public static bool XYbtn_boo = false; //判断是否点击了软件控制里面的喷头按钮
    public static bool Zbtn_boo = false; //判断是否点击了软件控制里面的平台按钮
    public static bool isHeating = false; //是否正在加热
    public static string Send_Basi = string.Empty; //用于判断切片器是否更新
    public static bool DirectJoin = false; //打印热点的情况下
    public static string host = "connect.appsite.example";
    public static int port = 28888;
    public static int port_old = 28866;
    public static bool Pets_Links = false; //判断是否是升级的时候
    public static string Goods_version = string.Empty; //获取商品资料时加上版本号条件
    public static bool AutoErrorToLogin = false; //用于判断是否是打印机连接不稳定情况下跳转到登录页面；
    public static bool SerialNumberLock = false; //锁类型
    public static bool IsConnect = false; //是否连接设备
    public static bool IsConnected = false; //是否已连接设备
    /**---------------------------------**/
    /**------个人资料部分参数------**/
    public static bool Set_C = false; //判断是否在个人设备里面
    public static bool Perinfobool = false; //判断是否在个人资料里面
    public static bool changeSex = false; //判断用用户是否有过性别选择操作
    public static bool infoin = false; //判断是否关闭个人资料界面
    public static bool languageboo = false; //判断是否是语言设置
    public static string province = " ";
    /// <summary>
    /// Filled from GameOb in Awake. Scene objects are reached by fixed index (for example 14, 18,
    /// 19, 22, 33), so reordering the inspector array changes which objects these calls reach.
    /// </summary>
    public static UnityEngine.GameObject[] static_GameOb;
    /// <summary>
    /// Inspector fonts: index 0 is applied for simplified Chinese and index 1 for traditional
    /// Chinese.
    /// </summary>
    public UnityEngine.Font[] Font;
    /// <summary>
    /// Static copy of Font, so static and message-driven code such as getCountryCode can reach the
    /// fonts.
    /// </summary>
    public static UnityEngine.Font[] static_Font;
    /**----------------------------**/
    public static List<object> Mainlist = new List<object>(); //存放首页广告图片的地址
    public static string TipLabel;
    /**---各种状态判断---**/
    public static bool StopPrint = false;
    public static bool PausePrint = false;
    public static bool ResumePrint = false;
    public static bool IsHeating = false;
    public static bool Wait = false;
    public static bool PausePrintOrResumePrint = false;
    public static string Form_ad = string.Empty;
    public static string Serial_number = string.Empty;
    public static bool ListChange = false; //货币切换
    public static bool Tipview = false; //判断是哪个提示框弹出
    public static string Con_str = string.Empty; //判断成功和失败时获取信息的来源页面(打印机连接是否成功判断)
    public static string DisCon_str = string.Empty; //判断成功和失败时获取信息的来源页面(打印机断开连接是否成功判断)
    public static string Unbind_str = string.Empty; //判断成功和失败时获取信息的来源页面(打印机的解绑是否成功)
    public static string Print_Msg = string.Empty; //判断模型打印是否成功
    public static string Reduc_str = string.Empty;
    public static string Reduc_switch = string.Empty;
    public static string SetupMode = string.Empty;
    public static string NoprintOrPrint = "1";
    public static string fileSizesta = string.Empty; //文件大小
    public static string FileSize = string.Empty; //变成M的文件大小
    public static string fileSizeing = string.Empty; //下载的进度
    public static bool fileSizeed = false; //归0
    public static bool Error = false; //网络诊断时出现的
    public static bool DownToPrintError = false; //下载打印机的软件错误
    public static bool Errorbool = false; //知道从哪个界面跳转过来的
    public static string LogReTipLabel = "登录注册错误提示信息";
    public static bool Printing = false; //正在打印
    public static string Machines_Actual_H = "140.0";
    public static string Machines_Actual_W = "140.0";
    public static string Machines_Actual_L = "140.0";
    public static string Machines_Show_H = string.Empty;
    public static string Machines_Show_W = string.Empty;
    public static string Machines_Show_L = string.Empty;
    public static bool MainToParameterSettings = false; //主页面跳转到参数设置界面
    public static string Machines_Nozzle_Diameter = string.Empty;
    public static string Machines_LED_Ver = string.Empty;
    public static string Machines_Wire_Diameter = string.Empty;
    /**-----------------**/
    //===============切片器的====================
    public static Dictionary<string, object> Slice_Dic = new Dictionary<string, object>(); //返回的切片器的值
    public static bool Slice_Dicboo = false; //判断是否是在左上角的Fabm按钮上
    public static string PrintUnBind = string.Empty; //从打印机绑定界面跳转到切片界面以显示对应的打印机图片
    //===============================
    public static List<object> ModelClassify_TypeList = new List<object>(); //放取过来的模型分类数据  

    /****下载的资源***/
    public static int lastId = 0; //用于第一次跳转模型列表时重置
    public static int nowId;
    public static List<object> modelList = new List<object>(); //放置某模型分类的资源列表
    public static bool modelList_styleFlag = false; //记录模型列表以什么形式进入(列表，按名称搜索)        
    public static bool ModelScaleFlag = false;
    public static int FingerModelFlag = 0;
    public static Mesh modelMesh;
    /// <summary>
    /// resetPosition builds its own local matrix with this name and never writes this field.
    /// </summary>
    public static Matrix4x4 modelParam;
    /**模型的大小**/
    public static Vector3 localPosition;
    public static Vector3 ModelScale;
    public static float ModelScaleLWH;
    public static Vector3 ModelSize;//模型大小
    //Model_Changes
    public static bool modelInfoLike; //我的模型里的喜欢标记       
    public static bool modelInfoCollect; //我的模型里的收藏标记
    public static byte[] TextureData; //记录纹理

    public static bool ModelLibraryDesFlag = true; //模型库是否只下载一次                       
    public static bool ModelTypeDesFlag = true; //每个模型分类是否只获取一次
    public static bool ModelListDesFlag = true; //模型列表第二次跳转到INFO页面
    public static bool ModelInfoStlFlag = true; //防止重复获取模型info界面的内容    
    public static bool IPrintedFlag = true;
    public static bool MyModelFlag = true;
    public static bool IUpLoadFlag = true;
    public static bool MyAlbumFlag = true;
    public static bool AlbumInfoFlag = true;
    public static bool GoodRecomFlag = true;
    public static bool ModelSearchFlag = true;
    public static bool StlDesFlag = true;
    public static bool TaoTaoLeDesFlag = true;
    /**模型******/
    /**模型列表传必要的参数**/
    public static string ModelTypeId = string.Empty; //先传模型分类
    public static string ModelTypeName = "模型";
    public static string ModelSecTypeName = string.Empty;
    public static string ModelListId = string.Empty;

    public static string AlbumInfoId = string.Empty;
    public static string AlbumInfoName = string.Empty;
    public static string AlbumInfoModelId = string.Empty;
    public static string AlbumSelectId = string.Empty;
    //搜索功能挪到这边防止不同界面重复
    public static int searchFlag = 0; //0: 只搜索模型 1：搜索模型和展示
    public static string Other_UId = string.Empty; //获取其他用户的名称
    public static string OtherUser_Id = string.Empty; //获取通过其他用户查找的方式获取其他用户

    /**-----stl参数的获取-------**/
    public static string StlImageUrl;
    public static string StlName;
    public static string modelStlUrl = string.Empty;
    public static string noData_string;
    public GameObject[] GameOb;    
    //===模型调整的====
	public static Mesh  simpleObjectMesh;
    public static int modelAdjustFlag = 0; //viewFlag和AdjustFlag不太区分了（这个是用于调整模型大小，位置，旋转）
    public static float XRotationAngle = 0;
    public static float YRotationAngle = 0;
    public static float ZRotationAngle = 0;
    public static int rotateSize = 90; //进入模型调整界面的旋转角度
    //===模型调整的====
    //===我的模型====
    public static List<object> myAlbumList = new List<object>(); //我的模型专辑数据
    //===我的模型====
    //===模型分类专区===
    public static string ModelClassifyAdUrl = string.Empty;
    public static string ModelClassifyAdTitle = string.Empty;
    public static int molist_pageNum = 1; //查询页数(模型分类专区)
    public static bool modeListLoadFlag = false; //用于区分调用的是哪个模型列表
    //===模型分类专区===
    public static int getImageFlag;
    public static bool isImageFlag = false;
    public static bool openFlag = true;
    public static string printPicPath = string.Empty;
    public static byte[] PrintData;
    public static float fingerUploadPro;
    //三维扫描相关
    public static Vector3 resetZPar;
    public static bool testFlag;
    /// <summary>
    /// Shared model bounds; resetPosition declares locals with the same names, so it leaves these
    /// two unchanged.
    /// </summary>
    public static Vector3 maxVertice = new Vector3(0, 0, 0); //3维模型最大值
    public static Vector3 minVertice = new Vector3(0, 0, 0); //3维模型最小值

    void Start()
    {

    }
    void OnGUI()
    {
    }

    /// <summary>
    /// Awake runs before any Start, so the statics set here are ready for other scripts' Start
    /// methods. GameOb must hold at least 37 entries, since messgae reaches index 36, and the label
    /// at index 14 must exist before VerId can be read.
    /// </summary>
    void Awake()
    {
        VerId = GameOb[14].GetComponent<UILabel>().text; //获取软件版本
        static_GameOb = GameOb;
        static_Font = Font;
        LanralorPublic.PlayerPrefsInit();
        AsyncImageDownload.CreateSingleton();
        LanralorImageCache.CreateSingleton();
        AndroidBack.Onst(static_GameOb[18]); //ButtonBack
        platform = "android";
        // The saved languageFlag key decides the branch: with no key the system language is used,
        // otherwise the saved code picks the language, the localisation and the font.
        if (!PlayerPrefs.HasKey("languageFlag"))
        {
            print("======文件不存在====");
            Debug.Log("这里是安卓设备^_^");
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Only the Chinese enum value matches here. That branch sets no language itself and
            // only calls the activity's getCountry through Java, while every other system language
            // gets English.
            if (Application.systemLanguage.ToString() == "Chinese")
            {
                jo.Call("getCountry");
            }
            else
            {
                LanralorPublic.SysLanguage = "English";
                Localization.language = "English";
                LanralorPublic.languageFlag = "us";
            }
        }
        else
        {
            //创建过了取出语言参数进行更换语言
            string languageStr = PlayerPrefs.GetString("languageFlag");
            print("la---------" + languageStr);
            // A saved value other than us, tw or cn matches no case, so the language fields keep
            // their defaults.
            switch (languageStr)
            {
                case "us":
                    LanralorPublic.SysLanguage = "English";
                    Localization.language = "English";
                    LanralorPublic.languageFlag = "us";
                    break;
                case "tw":
                    LanralorPublic.SysLanguage = "繁體中文";
                    Localization.language = "繁體中文";
                    LanralorPublic.languageFlag = "tw";
                    // Traditional Chinese sets the dynamic font of the UIFont on static_GameOb[33]
                    // to Font[1], and MarkAsChanged makes NGUI rebuild the labels that use it.
                    // English leaves that font as it is.
                    static_GameOb[33].GetComponent<UIFont>().dynamicFont = Font[1];
                    static_GameOb[33].GetComponent<UIFont>().MarkAsChanged();
                    break;
                case "cn":
                    LanralorPublic.SysLanguage = "简体中文";
                    Localization.language = "简体中文";
                    LanralorPublic.languageFlag = "cn";
                    static_GameOb[33].GetComponent<UIFont>().dynamicFont = Font[0];
                    static_GameOb[33].GetComponent<UIFont>().MarkAsChanged();
                    break;
            }
        }                        
    }

    //每一帧检查
    void Update()
    {
        // These copies run every frame, so a change to any of these statics reaches LanralorPublic
        // by the next Update. Code that reads LanralorPublic earlier in the same frame still sees
        // the old value.
        LanralorPublic.userSession = User_PHPSESSID;
        LanralorPublic.uid = User_ID;
        LanralorPublic.sn = Current_BindingPrinter_Id;
        LanralorPublic.app_version = VerId;
        LanralorPublic.country = Country;
        LanralorPublic.from_type = platform;
        // In Unity the Android back button arrives as KeyCode.Escape.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // During registration, while the object at index 31 is shown, back goes to the object
            // at index 32 instead of the previous scene.
            if (SetupMode.Equals("Registration") && static_GameOb[31].active) //在注册状态下点击返回按钮
            {
                AndroidBack.nextScene(static_GameOb[32]);
            }
            else
            {
                AndroidBack.BackScene();
            }
        }
    }
    
    //设置图片
    public static IEnumerator wwwIMG(GameObject go, string _imgURL)
    {
        WWWForm form = new WWWForm();
        WWW www = new WWW(_imgURL);
        yield return www;

        if (www.error != null)
        {
            print("www.error" + www.error);
        }
        else
        {
            UITexture ut = go.GetComponentInChildren<UITexture>();
            ut.mainTexture = www.texture;
        }
        www.Dispose();
    }

    //设置图片
    public static IEnumerator wwwUITexture(UITexture ut, string _imgURL)
    {
        WWWForm form = new WWWForm();
        WWW www = new WWW(_imgURL);
        yield return www;

        if (www.error != null)
        {
            print("www.error" + www.error);
        }
        else
        {
            ut.mainTexture = www.texture;
        }
        www.Dispose();
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays the same during the loop
    /// and every direct child is visited; the children still exist until then.
    /// </summary>
    public static void destroyItem(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Destroy(go.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Receives a string (the log calls it the address returned from iOS). An empty string means no
    /// image; a non-empty one routes to a page chosen by getImageFlag, using the fixed file
    /// persistentDataPath/ImagePrint/imagePrint.png rather than the string's content.
    /// </summary>
    void messgae(string str)
    {
        print("=====接收ios返回过来的地址======" + str);
        printPicPath = Application.persistentDataPath + "/ImagePrint/imagePrint.png";
        if (platform == "ios" && str.Length <= 0)
        {
            AndroidBack.BackScene();
        }
            

        // The file check only logs; the routing below goes ahead whether or not the file exists.
        if (File.Exists(printPicPath))
        {
            print("=========图片存在=========");
        }
        else
        {
            print("=========图片不存在=========");
        }
        if (str.Length > 0)
        {
            // 0 gives LanralorPublic.printImagePath a file URL; 1 hides index 24 and loads the
            // file into the UITexture on index 36; 2 passes the plain path to TakP_url. Any other
            // value does nothing.
            if (getImageFlag == 0)
            {
                LanralorPublic.printImagePath = "file:///" + printPicPath;
                AndroidBack.nextScene(static_GameOb[22]);
            }
            else if (getImageFlag == 1)
            {
                string fileUrl = "file://" + printPicPath;
                NGUITools.SetActiveSelf(static_GameOb[24], false);
                StartCoroutine(wwwUITexture(static_GameOb[36].gameObject.GetComponent<UITexture>(), fileUrl));
                AndroidBack.nextScene(static_GameOb[25]);
                print("------1--------");

            }
            else if (getImageFlag == 2)
            {
                LanralorPublic.TakP_url = printPicPath;
                AndroidBack.nextScene(static_GameOb[34]);
            }
        }            
    }

    /// <summary>
    /// Mac_Quan must be set first: a null value throws on Equals, the string 0 leads to index 19
    /// and any other value leads to index 16.
    /// </summary>
    public static void NotMacGo()
    {
        if (!Mac_Quan.Equals("0"))
        {
            AndroidBack.nextScene(static_GameOb[16]);
        }
        else
        {
            print("static_GameOb[19]==" + static_GameOb[19].name);
            AndroidBack.nextScene(static_GameOb[19]);
        }
    }

    /**----几种上传的情况----**/
    //上传图片
    public IEnumerator upImage()
    {
        byte[] byt = heaimg.EncodeToPNG();
        print("------3--------");
        WWWForm formm = new WWWForm();
        formm.AddBinaryData("uploadedfile", byt, "headimg.png", "image/png");        
        // The headers are taken from the form before the Cookie is added, so the multipart content
        // type and boundary travel with the raw body.
        Hashtable headers = formm.headers;
        byte[] rawData = formm.data;
        headers["Cookie"] = "PHPSESSID=" + User_PHPSESSID + ";";
        string urll = User_account + "app/setHead";
        WWW www = new WWW(urll, rawData, headers);
        yield return www;
        print("------4--------");
        if (www.error != null)
        {
            print("头像上传失败==" + www.text);
        }
        else
        {
            AndroidBack.BackScene();
            print("头像上传成功==" + www.text);
        }
    }
    
    /**
	 * 返回系统语言
	 * **/
    void getCountryCode(string countryCode)
    {
        print("---------getCountryCode----------");
        print("----------" + LanralorPublic.SysLanguage.Length);
        print("-------ios返回的-------" + countryCode);
        if (LanralorPublic.SysLanguage.Length == 0)
        {
            print("countryCode====" + countryCode);
            if (countryCode == "tw")
            {
                static_GameOb[33].GetComponent<UIFont>().dynamicFont = static_Font[1];
                static_GameOb[33].GetComponent<UIFont>().MarkAsChanged();
                LanralorPublic.SysLanguage = "繁體中文";
                Localization.language = "繁體中文";
                LanralorPublic.languageFlag = "tw";
            }
            else if (countryCode == "cn")
            {
                static_GameOb[33].GetComponent<UIFont>().dynamicFont = static_Font[0];
                static_GameOb[33].GetComponent<UIFont>().MarkAsChanged();
                LanralorPublic.SysLanguage = "简体中文";
                Localization.language = "简体中文";
                LanralorPublic.languageFlag = "cn";
            }
        }
    }

    /// <summary>
    /// Computes the world-space bounds of the model's mesh and moves it to local x 0, y 0, with z
    /// offset from resetZPar.z by half the model's height. The mesh needs at least one vertex,
    /// because points[0] seeds the bounds.
    /// </summary>
    public static void resetPosition(GameObject model)
    {
        Vector3 minVertice = new Vector3(0, 0, 0);
        Vector3 maxVertice = new Vector3(0, 0, 0);
        Mesh mesh = model.GetComponent<MeshFilter>().mesh;
        Vector3[] points = mesh.vertices;
        // Applying position, rotation and scale puts each vertex in world space, so a rotated or
        // scaled model gives its real extent.
        Matrix4x4 modelParam = Matrix4x4.TRS(model.transform.position, model.transform.rotation, model.transform.localScale);
        minVertice = modelParam.MultiplyPoint3x4(points[0]);
        maxVertice = minVertice;
        // Componentwise Min and Max grow the box by one vertex at a time.
        for (var i = 1; i < points.Length; i++)
        {
            Vector3 vector = modelParam.MultiplyPoint3x4(points[i]);
            minVertice = Vector3.Min(minVertice, vector);
            maxVertice = Vector3.Max(vector, maxVertice);
        }
		// Example: world z from -5 to 15 gives a height of 20, so z becomes resetZPar.z + 10; the
		// minimum corner itself is not used.
		model.transform.localPosition = new Vector3 (0, 0, resetZPar.z + (maxVertice - minVertice).z / 2);
    }

    /// <summary>
    /// 以带参数的方式访问约定好的url
    /// </summary>
    /// <returns>The url.</returns>
    /// <param name="url">URL.</param>
    /// <param name="dic">Dic.</param>
    public IEnumerator LinkUrl(string url, Dictionary<string, string> dic)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> dic_arg in dic)
        {
            form.AddField(dic_arg.Key, dic_arg.Value);
        }
        form.AddField("country", LanralorPublic.languageFlag);
        WWW www = new WWW(url, form);
        yield return www;
    }

    /// <summary>
    /// formAdd_SE
    /// </summary>
    public WWWForm formAdd_SE(Dictionary<string, string> dic)
    {
        WWWForm Wform = new WWWForm();
        foreach (KeyValuePair<string, string> dic_arg in dic)
        {
            Wform.AddField(dic_arg.Key, dic_arg.Value);
        }
        Wform.AddField("country", LanralorPublic.languageFlag);
        Hashtable headers = Wform.headers;
        byte[] Wrawdata = Wform.data;
        headers["Cookie"] = "PHPSESSID=" + User_PHPSESSID + ";";
        return Wform;
    }

    /// <summary>
    /// formAdd
    /// </summary>
    public static WWWForm formAdd(Dictionary<string, string> dic)
    {
        WWWForm Wform = new WWWForm();
        foreach (KeyValuePair<string, string> dic_arg in dic)
        {
            Wform.AddField(dic_arg.Key, dic_arg.Value);
        }
        Wform.AddField("country", LanralorPublic.languageFlag);
        return Wform;
    }
}
