using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using StubServer;
using UnityEngine;
using Xunit;

/// Jobs A1-A8 (start and account) against the stand-in servers; panels named as the code switches on.
/// Any error the engine logs fails the test.
public class AccountTests : AppTest
{
    const string V = "9.1.0"; // newer than the server's (no update prompt); marks this class's socket log-ins
    /// <summary>
    /// A concurrent queue, so log entries can be added from whichever thread logs them without
    /// further locking.
    /// </summary>
    readonly ConcurrentQueue<string> errors = new ConcurrentQueue<string>();
    /// <summary>
    /// Filled only by Setup; the tests that start from Scene.Start instead leave both null.
    /// </summary>
    GameObject main, socket;

    public AccountTests() { Servers.Start(); Debug.Logged += OnLog; }

    /// <summary>
    /// Every log type other than "Log" and "Warning" is kept, for example an error, so Dispose can
    /// report its text.
    /// </summary>
    void OnLog(string type, string text) { if (type != "Log" && type != "Warning") errors.Enqueue(text); }

    /// <summary>
    /// The handler is removed first, so nothing logged while tearing down is counted. The
    /// connection is then closed and the base class cleans up, and only after that are the
    /// collected errors asserted. A test therefore fails here even when all of its own asserts
    /// passed.
    /// </summary>
    public override void Dispose()
    {
        Debug.Logged -= OnLog;
        ServerConnection.Closed();
        base.Dispose();
        Assert.Empty(errors);
    }

    /// <summary>
    /// Shared scene for most tests. It builds the scene with version V, fixes the language flag,
    /// country id "1" and dialling code "+86", clears _Server, and makes the main panel (with
    /// CleanArray) and the ServerConnection object. LogIn later hands both of these to UserLog.
    /// </summary>
    void Setup()
    {
        Scene.Build(V);
        LanralorPublic.languageFlag = "us";
        InitApp.Country_Id = "1";
        InitApp.Code = "+86";
        InitApp._Server = false;
        main = Panel("cjh_Main_Panel");
        Scene.Add<CleanArray>(main);
        socket = Scene.Make("ServerConnection", Scene.Root);
        Scene.Add<ServerConnection>(socket);
    }

    /// <summary>
    /// Name of the last panel on AndroidBack.Stack, or null when the stack is empty; every wait in
    /// this class compares against it.
    /// </summary>
    static string Top => AndroidBack.Stack.Count > 0 ? AndroidBack.Stack[AndroidBack.Stack.Count - 1].name : null;
    /// <summary>
    /// The name of element 1 of static_GameOb; a refused request leaves that panel on top, with its
    /// message in InitApp.LogReTipLabel.
    /// </summary>
    static string Tip => InitApp.static_GameOb[1].name;
    /// <summary>
    /// Runs engine frames until done holds, with 20 passed as EngineLoop's limit; callers assert
    /// the bool it returns.
    /// </summary>
    static bool Until(Func<bool> done) => EngineLoop.RunUntil(done, 20);
    static GameObject Panel(string name) => Scene.Make(name, Scene.Root, false);
    static GameObject Label(GameObject panel, string name = "Label") => Scene.Part<UILabel>(panel, name).gameObject;
    static string Text(GameObject label) => label.GetComponent<UILabel>().text;
    static void Type(GameObject field, string value) => field.GetComponent<UIInput>().value = value;
    /// <summary>
    /// A fresh 11-digit number on each call: "139" followed by a value from 10000000 to 99999999,
    /// so a registration is unlikely to meet an account made earlier on the server.
    /// </summary>
    static string NewPhone() => "139" + System.Random.Shared.Next(10000000, 100000000);
    /// <summary>
    /// Socket lines received after the first skip entries; callers read Received.Count just before
    /// acting, so only new traffic is checked.
    /// </summary>
    static List<string> Sent(int skip) => ConnectionServer.Received.Skip(skip).ToList();
    /// A socket opened since then said APPLogin for this user.
    static bool LoggedIn(int skip, string uid) => Sent(skip).Any(l => l.StartsWith("APPLogin:") && l.EndsWith("|" + V + "|" + uid));

    /// <summary>
    /// Makes a UIInput part on the panel and sets its value; the default empty value leaves the
    /// field blank.
    /// </summary>
    static GameObject Field(GameObject panel, string name, string value = "") { GameObject f = Scene.Part<UIInput>(panel, name).gameObject; Type(f, value); return f; }
    /// <summary>
    /// A UIButton is added next to the component so that Click can check isEnabled on it.
    /// </summary>
    static T Button<T>(GameObject panel, string name) where T : Component { T c = Scene.Part<T>(panel, name); Scene.Add<UIButton>(c.gameObject); return c; }
    /// <summary>
    /// The objects go into GoTO.GO in the order passed, and nulls stay in their slots.
    /// </summary>
    static GameObject Go(GameObject panel, string name, params GameObject[] go) { GoTO b = Button<GoTO>(panel, name); b.GO = go; return b.gameObject; }

    static void Click(GameObject button)
    {
        EngineLoop.Frame(); // InputActivationButton sets the button in Update
        // A button without a UIButton counts as enabled. A disabled one fails the test here
        // instead of receiving the click.
        Assert.True(button.GetComponent<UIButton>()?.isEnabled ?? true, button.name + " is disabled");
        // SendMessage uses RequireReceiver by default, so a button with no OnClick logs an error,
        // and OnLog turns that error into a failure.
        button.SendMessage("OnClick");
    }

    /// Clicks and runs frames until that panel is on top.
    static void Step(GameObject button, string top) { Click(button); Reach(top); }
    /// <summary>
    /// Fails with the name of the panel that never came to the top.
    /// </summary>
    static void Reach(string top) => Assert.True(Until(() => Top == top), "waiting for " + top);
    /// <summary>
    /// Adds an InputActivationButton to the panel, watching the given fields and controlling the
    /// single button.
    /// </summary>
    static void Activate(GameObject panel, GameObject[] input, GameObject button) { var a = Scene.Add<InputActivationButton>(panel); a.input = input; a.button = new[] { button }; }

    /// The log-in screen (phone / e-mail and password) as UserLog indexes it; true when the main panel opened.
    bool LogIn(string user, string password, string button = "Once_Phone_log_Button")
    {
        GameObject panel = Panel("sjs_Once_Phone_log_Panel");
        UserLog log = Button<UserLog>(panel, button);
        // UserLog reads these by position: user field, password field, main panel, socket object.
        log.input = new[] { Field(panel, "User_Input", user), Field(panel, "Password_Input", password), main, socket };
        // The log-in panel must be on the stack before the click, so that UserLog's outcome
        // replaces it.
        AndroidBack.nextScene(panel);
        // _Server is cleared and the received count is taken before the click, so the later wait
        // only accepts a connection and an APPLogin made by this attempt.
        InitApp._Server = false;
        int before = ConnectionServer.Received.Count;
        Click(log.gameObject);
        // Either the main panel or the tip panel ends the wait. On the tip the method returns
        // false at once and never waits on the socket.
        Assert.True(Until(() => Top == main.name || Top == Tip));
        if (Top == Tip) return false;
        Assert.True(Until(() => InitApp._Server && LoggedIn(before, InitApp.User_ID)));
        return true;
    }

    /// Register's set-password screen (app/register, no code): phone or e-mail; true when it went on.
    bool Register(string account, string password)
    {
        // "Registration" is the mode Register runs under here. The account goes into both Phone
        // and User_name, where the earlier screens would have put it.
        InitApp.SetupMode = "Registration";
        InitApp.Phone = InitApp.User_name = account;
        // An "@" in the account picks the e-mail panel and button names; any other account uses
        // the phone ones.
        GameObject panel = Panel(account.Contains("@") ? "sjs_Set_Email_password_Panel" : "sjs_Set_password_Panel"), done = Panel("sjs_Registered_Panel");
        Register reg = Button<Register>(panel, account.Contains("@") ? "Set_Email_next_Button" : "Set_next_Button");
        // Register reads GO by position: password field, name field, then the panel shown on
        // success.
        reg.GO = new[] { Field(panel, "Password_Input", password), Field(panel, "Name_Input", "Tester"), done };
        AndroidBack.nextScene(panel);
        Click(reg.gameObject);
        Assert.True(Until(() => Top == done.name || Top == Tip));
        return Top == done.name;
    }

    // A1: the start screen follows what PlayerPrefs hold; the back key works before any registration screen.
    [Theory]
    [InlineData("", "", "sjs_Welcome_Panel")]
    [InlineData("13800000002", "", "sjs_Out_Log_Panel")]
    [InlineData("13800000002", "wrong99", "sjs_Tip_timer_Panel")]
    public void StartScreenFollowsTheSavedUser(string user, string password, string screen)
    {
        // The saved user and password decide the first screen: neither saved gives the welcome
        // panel, a user alone gives the out-log panel, and a wrong password ends on the tip panel.
        PlayerPrefs.SetString("User_name", user);
        PlayerPrefs.SetString("User_password", password);
        // GO[0] of the component Scene.Start returns is the welcome panel; it is kept for the
        // advertisement checks below.
        GameObject welcome = Scene.Start(V).GO[0];
        Reach(screen);
        // With a saved user, the label under static_GameOb[17] must show that user's name.
        if (user != "") Assert.Equal(user, InitApp.static_GameOb[17].GetComponentInChildren<UILabel>().text);
        // After Escape and two frames, a saved user always ends on the out-log panel, while a
        // first run stays on the welcome screen.
        Input.PressKey(KeyCode.Escape);
        EngineLoop.RunFrames(2);
        Assert.Equal(user == "" ? screen : "sjs_Out_Log_Panel", Top);
        if (user != "") return; // first run: the two ads app/ad3 lists, each with its picture, added once
        GameObject grid = welcome.GetComponent<LoadAdvertisement>().GO[0];
        // Waits until exactly two "AD_Sprite(Clone)" textures in the grid have a loaded picture.
        Assert.True(Until(() => grid.GetComponentsInChildren<UITexture>().Count(t => t.name == "AD_Sprite(Clone)" && t.mainTexture != null) == 2));
        // Switching the welcome panel off and on runs its OnEnable again. The child count that
        // follows shows that the second enable adds no duplicate ads.
        welcome.SetActive(false);
        welcome.SetActive(true);
        EngineLoop.RunFrames(5);
        Assert.Equal(2, grid.transform.childCount);
    }

    [Fact]
    public void SavedPasswordLogsInOpensTheMainPanelAndTheSocket()
    {
        PlayerPrefs.SetString("User_name", "13800000002");
        PlayerPrefs.SetString("User_password", "bob12345");
        // _Server is cleared and the count taken before the start, so the wait below needs a new
        // connection and a new APPLogin.
        InitApp._Server = false;
        int before = ConnectionServer.Received.Count;
        Scene.Start(V);
        // After one frame the automatic log-in panel is on top, before any answer from the server.
        EngineLoop.Frame();
        Assert.Equal("sjs_AutoLog_Panel", Top);
        // Waits for a socket APPLogin for user "2" and for the main panel to replace the auto-log
        // panel.
        Assert.True(Until(() => InitApp._Server && LoggedIn(before, "2") && Top == "cjh_Main_Panel"));
        // Only the main panel is left on the stack; the auto-log panel was removed, not stacked
        // under it.
        Assert.Single(AndroidBack.Stack);
        Assert.Equal(("2", ""), (InitApp.User_ID, InitApp.SetupMode));
    }

    [Fact]
    public void OlderVersionIsOfferedTheUpdateAndQuitAsksFirst()
    {
        InitApp.ApkAppUP_Url = "";
        // "2.0.0" is older than the server's version, so the update prompt appears.
        Scene.Start("2.0.0");
        Assert.True(Until(() => Top == "sjs_Tip_Apppop_Panel"));
        // The prompt's OK button must open exactly one address and leave the welcome panel on top.
        Click(InitApp.static_GameOb[15].transform.Find("Tip_Apppop_Ok_Button").gameObject);
        Assert.Equal("http://www.update.example/download/PrintHub-2.1.0.apk", Application.OpenedUrls.Single());
        Assert.Equal("sjs_Welcome_Panel", Top);
        GameObject set = Panel("sjs_Set_Panel");
        VerUp version = Button<VerUp>(set, "Set_Version_Button");
        version.GO = new[] { Label(set, "Version_Label"), InitApp.static_GameOb[14], Label(set, "State_Label") };
        AndroidBack.nextScene(set);
        // Before the click, the version label shows the running version and the state label the
        // localized new-version text.
        Assert.Equal(("2.0.0", Localization.Get("Has_the_new_version")), (Text(version.GO[0]), Text(version.GO[2])));
        // Clicking the version button opens the update prompt again.
        Click(version.gameObject);
        Assert.Equal("sjs_Tip_Apppop_Panel", Top);
        GameObject quit = Panel("sjs_Tip_Esc_App_Panel");
        VerUp cancel = Button<VerUp>(quit, "Tip_Esc_App_Cancel_Button"), ok = Button<VerUp>(quit, "Tip_Esc_App_Ok_Button");
        AndroidBack.nextScene(quit);
        // Cancel takes the quit panel off the stack, so the prompt is back on top and no quit is
        // requested.
        Click(cancel.gameObject);
        Assert.Equal(("sjs_Tip_Apppop_Panel", false), (Top, Application.QuitRequested));
        // The quit panel is pushed again because cancel removed it.
        AndroidBack.nextScene(quit);
        Click(ok.gameObject);
        Assert.True(Application.QuitRequested);
    }

    // A2: a wrong password shows the server's message; phone and e-mail log-ins are remembered and open the socket.
    [Fact]
    public void LogInRemembersTheUserAndOpensTheSocket()
    {
        Setup();
        int before = ConnectionServer.Received.Count;
        // A wrong password ends on the tip panel, and the server's message text is shown there.
        Assert.False(LogIn("13800000001", "wrong1"));
        Assert.Equal("Wrong account or password", InitApp.LogReTipLabel);
        Assert.True(LogIn("13800000001", "alice123")); // LogIn waits for the socket's APPLogin and APPVerify
        Assert.Equal(("13800000001", "alice123"), (PlayerPrefs.GetString("User_name"), PlayerPrefs.GetString("User_password")));
        // The e-mail log-in uses a different button name on the same panel, and the e-mail account
        // gets user id "3".
        Assert.True(LogIn("carol@example.com", "carol123", "Once_Other_Log_Log_Button"));
        Assert.Equal(("3", "carol@example.com"), (InitApp.User_ID, PlayerPrefs.GetString("User_name")));
        // The first successful log-in's APPLogin for user "1" is still among the lines received
        // since the start of the test.
        Assert.True(LoggedIn(before, "1"));
    }

    // The next buttons wait for long enough input (InputActivationButton).
    [Theory]
    [InlineData("sjs_Once_Phone_log_Panel", "138000|alice1", true)]
    [InlineData("sjs_Once_Phone_log_Panel", "13800|alice123", false)]
    [InlineData("sjs_Sure_Code_Panel", "1234567", false)]
    [InlineData("sjs_changePassword_Panel", "abcde|abcde|abcd", false)]
    public void NextButtonWaitsForLongEnoughInput(string name, string values, bool enabled)
    {
        Setup();
        GameObject panel = Panel(name), next = Scene.Part<UIButton>(panel, "Next_Button").gameObject;
        // One field is made per "|"-separated value, named Input_0, Input_1 and so on. For example
        // "13800|alice123" gives two fields, and with those lengths the button must stay disabled.
        GameObject[] fields = values.Split('|').Select((v, i) => Field(panel, "Input_" + i)).ToArray();
        Activate(panel, fields, next);
        AndroidBack.nextScene(panel);
        // The values are typed only after the panel is pushed.
        for (int i = 0; i < fields.Length; i++) Type(fields[i], values.Split('|')[i]);
        // One frame lets InputActivationButton's Update set the button's state.
        EngineLoop.Frame();
        Assert.Equal(enabled, next.GetComponent<UIButton>().isEnabled);
    }

    // A3: number check, code with the resend countdown, a wrong code, back key, name and password.
    [Fact]
    public void RegisterByPhoneWithCode()
    {
        Setup();
        string phone = NewPhone();
        GameObject welcome = Panel("sjs_Welcome_Panel"), re = Panel("sjs_Re_phone_one_Panel"), sure = Panel("sjs_Tip_Sure_phone_Panel"),
            code = InitApp.static_GameOb[31], set = Panel("sjs_Set_password_Panel"), bind = Panel("sjs_BindPrint_Panel");
        GameObject phoneIn = Field(re, "Phone_Input"), sureLabel = Label(sure), codeLabel = Label(code), codeIn = Field(code, "Code_Input");
        // The "Again" label starts out created with false passed to Scene.Make, unlike the three
        // labels before it; the later asserts check it turns active when resend becomes possible.
        GameObject count = Label(code, "Count_Label"), seconds = Scene.Make("Seconds_Label", code), hint = Scene.Make("Wait_Label", code), again = Scene.Make("Again_Label", code, false);
        BtnOnClick resend = Button<BtnOnClick>(code, "Sure_Code_Tip_Button");
        // The resend button and TimerActivationButton get the same objects, but in different
        // orders, since each reads its own slots.
        resend.GO = new[] { resend.gameObject, seconds, count, hint, again };
        Scene.Add<TimerActivationButton>(code).GO = new[] { count, resend.gameObject, seconds, hint, again };
        Scene.Add<GetSetPhoneNb>(code).GO = new[] { codeLabel };
        Scene.Add<GetSureString>(sure).GO = new[] { sureLabel };
        Scene.Add<CleanArray>(bind).GO = new[] { Scene.Make("Skip_Button", bind), Label(bind) }; // NGUI shows all children of a panel with none shown
        // The Set_next_Button's GO starts with a null slot, followed by the password field, the
        // bind panel and the name field.
        GameObject start = Go(welcome, "Welcome_Re_Button", re), next = Go(re, "Re_phone_one_next_Button", sure, phoneIn),
            ok = Go(sure, "Tip_Sure_phone_Ok_Button", code), check = Go(code, "Code_Next_Button", set, codeIn),
            done = Go(set, "Set_next_Button", null, Field(set, "Password_Input", "abc123"), bind, Field(set, "Name_Input", "Tester")),
            wait = Go(InitApp.static_GameOb[32], "Tip_Esc_Code_Wait_Button");
        Activate(re, new[] { phoneIn }, next);
        Activate(code, new[] { codeIn }, check);
        AndroidBack.nextScene(welcome);
        Click(start);
        // The welcome button puts the app into "Registration" mode as well as opening the phone
        // screen.
        Assert.Equal(("Registration", re.name), (InitApp.SetupMode, Top));
        // "12345" is too short, so one frame later the next button is still disabled.
        Type(phoneIn, "12345");
        EngineLoop.Frame();
        Assert.False(next.GetComponent<UIButton>().isEnabled);
        Type(phoneIn, phone);
        Step(next, sure.name);
        // The confirm label joins InitApp.Code from Setup and the number with a space.
        Assert.Equal("+86 " + phone, Text(sureLabel));
        Step(ok, code.name);
        // The code screen starts its countdown at "120" and the resend button stays disabled until
        // it runs out.
        Assert.Equal(("+86 " + phone, "120", false), (Text(codeLabel), Text(count), resend.GetComponent<UIButton>().isEnabled));
        Input.PressKey(KeyCode.Escape); // leaving registration asks first
        EngineLoop.RunFrames(3);
        Assert.Equal("sjs_Tip_Esc_Code_Panel", Top);
        // Choosing to wait closes the leave prompt and stays on the code screen.
        Click(wait);
        Type(codeIn, "000000");
        // "000000" is refused; BackScene then takes the tip panel off so the code screen is on top
        // again.
        Step(check, Tip);
        Assert.Equal("Wrong verification code", InitApp.LogReTipLabel);
        AndroidBack.BackScene();
        // The first code is kept so that a resend can be checked for issuing a different one.
        string first = StubHost.LastCode(phone);
        // Runs 121 × 30 = 3630 frames, enough for the 120 countdown to end: resend enables,
        // "Again" shows and the count hides.
        EngineLoop.RunFrames(121 * 30);
        Assert.True(resend.GetComponent<UIButton>().isEnabled && again.activeSelf && !count.activeSelf);
        // Resending shows a success tip, disables resend again and restarts the count, and the
        // server now holds a different code.
        Step(resend.gameObject, Tip);
        Assert.Equal((Localization.Get("Send_a_success"), false, true), (InitApp.LogReTipLabel, resend.GetComponent<UIButton>().isEnabled, count.activeSelf));
        Assert.NotEqual(first, StubHost.LastCode(phone));
        AndroidBack.BackScene();
        // The latest code is the one the server accepts.
        Type(codeIn, StubHost.LastCode(phone));
        Step(check, set.name);
        // After the password is set, the bind panel is the only one left on the stack.
        Step(done, bind.name);
        Assert.Single(AndroidBack.Stack);
        // The bind panel's skip button must end up hidden after registration.
        Assert.False(bind.transform.Find("Skip_Button").gameObject.activeSelf);
        Assert.True(LogIn(phone, "abc123"));
        // Entering registration again with the same number is refused by the server.
        InitApp.SetupMode = "Registration";
        AndroidBack.nextScene(re);
        Step(next, Tip);
        Assert.Equal("This account is already registered", InitApp.LogReTipLabel);
    }

    // A3 / A4: Register (app/register) signs with MD5(key + password + time), time in Unix seconds.
    [Theory]
    [InlineData("phone")]
    [InlineData("e-mail")]
    public void RegisterSignsTheRequestAndRemembersTheUser(string kind)
    {
        Setup();
        // The e-mail variant is built from NewPhone too, so it is also new on each run.
        string account = kind == "phone" ? NewPhone() : "r" + NewPhone() + "@example.org";
        Assert.True(Register(account, "pass123"));
        Assert.Equal((account, "pass123"), (PlayerPrefs.GetString("User_name"), PlayerPrefs.GetString("User_password")));
        // A successful Register both marks the user as logged in and sets Register_LinkServer.
        Assert.True(InitApp.User_isLogin && InitApp.Register_LinkServer);
        Assert.True(LogIn(account, "pass123"));
        // Registering the same account twice fails with the "already registered" message.
        Assert.False(Register(account, "pass123"));
        Assert.Equal("This account is already registered", InitApp.LogReTipLabel);
        // GetTime must be Unix seconds within ±15 hours (±54000 s) of UTC now, so a value shifted
        // by a time zone offset still passes.
        long time = long.Parse(Scene.Add<Register>(main).GetTime());
        Assert.InRange(time - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -15 * 3600, 15 * 3600);
    }

    // A4: e-mail check (a malformed address), code, name and password (app/emailRegister).
    [Fact]
    public void RegisterByEmailWithCode()
    {
        Setup();
        InitApp.SetupMode = "Registration";
        string email = "e" + NewPhone() + "@example.org";
        GameObject re = Panel("sjs_Email_Re_Panel"), sure = Panel("sjs_Tip_Sure_Email_Panel"), code = Panel("sjs_Sure_Email_Code_Panel"),
            set = Panel("sjs_Set_Email_password_Panel"), bind = Panel("sjs_BindPrint_Panel");
        GameObject emailIn = Field(re, "Email_Input"), sureLabel = Label(sure), codeLabel = Label(code), codeIn = Field(code, "Code_Input");
        Scene.Add<GetSureString>(sure).GO = new[] { sureLabel };
        Scene.Add<GetSetPhoneNb>(code).GO = new[] { codeLabel };
        GameObject next = Go(re, "Email_Re_Next_Button", sure, emailIn), ok = Go(sure, "Tip_Sure_Email_Ok_Button", code),
            check = Go(code, "Code_Email_Next_Button", set, codeIn),
            done = Go(set, "Set_Email_next_Button", null, Field(set, "Password_Input", "mail123"), bind, Field(set, "Name_Input", "Mailer"));
        AndroidBack.nextScene(re);
        // An address with no dot after the "@" is refused before any code is sent; BackScene
        // removes the tip.
        Type(emailIn, "bob@nowhere");
        Step(next, Tip);
        Assert.Equal("Invalid e-mail address", InitApp.LogReTipLabel);
        AndroidBack.BackScene();
        Type(emailIn, email);
        Step(next, sure.name);
        Assert.Equal(email, Text(sureLabel));
        Step(ok, code.name);
        Assert.Equal(email, Text(codeLabel));
        Type(codeIn, StubHost.LastCode(email));
        Step(check, set.name);
        Step(done, bind.name);
        Assert.True(LogIn(email, "mail123"));
    }

    // A5: reset by phone code (GoTO): an unknown number is refused; the new password works.
    [Fact]
    public void ForgottenPasswordIsResetByPhone()
    {
        Setup();
        string phone = NewPhone(), unknown = NewPhone();
        // The account is registered first, so that the reset has a real account to change.
        Assert.True(Register(phone, "first1"));
        GameObject outLog = Panel("sjs_Out_Log_Panel"), user = Label(outLog, "User_Label"), forget = Panel("sjs_forgetpassword_phone_Panel"),
            sure = Panel("sjs_Tip_Sure_phone_Panel"), code = Panel("sjs_Sure_Code_Panel"), set = Panel("sjs_Set_password_Panel");
        GameObject phoneIn = Field(forget, "Phone_Input"), codeIn = Field(code, "Code_Input"), nameRow = Scene.Make("Name_Row", set), pwRow = Scene.Make("Password_Row", set);
        Scene.Add<GetSetPhoneNb>(forget).GO = new[] { phoneIn };
        Scene.Add<CleanArray>(set).GO = new[] { nameRow, pwRow };
        // Here the forget button's GO is forget panel, user label, null; the e-mail test below
        // uses another order.
        GameObject forgot = Go(outLog, "Forget_Button", forget, user, null), next = Go(forget, "forgot_phone_one_next_Button", sure, phoneIn),
            ok = Go(sure, "Tip_Sure_phone_Ok_Button", code), check = Go(code, "Code_Next_Button", set, codeIn),
            done = Go(set, "Set_next_Button", main, Field(set, "Password_Input", "second2"));
        // The out-log label shows an unknown number, which the forget screen takes over as its
        // pre-filled phone.
        user.GetComponent<UILabel>().text = unknown;
        // The stack is cleared so that the out-log panel is the only panel on it.
        AndroidBack.clean();
        AndroidBack.nextScene(outLog);
        Click(forgot);
        Assert.Equal(("Forgot", forget.name, unknown), (InitApp.SetupMode, Top, phoneIn.GetComponent<UIInput>().value));
        // An unregistered number is refused at the first step.
        Step(next, Tip);
        Assert.Equal("This account is not registered", InitApp.LogReTipLabel);
        AndroidBack.BackScene();
        Type(phoneIn, phone);
        Step(next, sure.name);
        Step(ok, code.name);
        Type(codeIn, StubHost.LastCode(phone));
        Step(check, set.name);
        // In reset mode the set-password screen hides the name row and moves the password row to y
        // 223.
        Assert.Equal((false, 223f), (nameRow.activeSelf, pwRow.transform.localPosition.y));
        Step(done, main.name);
        // Only the new password logs in after the reset.
        Assert.False(LogIn(phone, "first1"));
        Assert.True(LogIn(phone, "second2"));
    }

    // A5: reset by e-mail code, finished by Register (app/restpwd); a wrong code is refused.
    [Fact]
    public void ForgottenPasswordIsResetByEmail()
    {
        Setup();
        string email = "f" + NewPhone() + "@example.org";
        Assert.True(Register(email, "first1"));
        GameObject outLog = Panel("sjs_Out_Log_Panel"), user = Label(outLog, "User_Label"), forget = Panel("sjs_Email_FoegetPassword_Panel"),
            sure = Panel("sjs_Tip_Sure_Email_Panel"), code = Panel("sjs_Sure_Email_Code_Panel"), set = Panel("sjs_Set_Email_password_Panel");
        GameObject emailIn = Field(forget, "Email_Input"), codeIn = Field(code, "Code_Input");
        Scene.Add<GetSureString>(forget).GO = new[] { emailIn };
        Scene.Add<CleanArray>(set).GO = new[] { Scene.Make("Name_Row", set), Scene.Make("Password_Row", set) };
        // The forget button's GO is null, user label, forget panel, the reverse of the phone
        // test's order.
        GameObject forgot = Go(outLog, "Forget_Button", null, user, forget), next = Go(forget, "Email_FoegetPassword_Next_Button", sure, emailIn),
            ok = Go(sure, "Tip_Sure_Email_Ok_Button", code), check = Go(code, "Code_Email_Next_Button", set, codeIn);
        // Register here finishes the reset instead of registering, with the main panel as its
        // success target.
        Register reset = Button<Register>(set, "Set_Email_next_Button");
        reset.GO = new[] { Field(set, "Password_Input", "second2"), Field(set, "Name_Input"), main };
        user.GetComponent<UILabel>().text = email;
        AndroidBack.clean();
        AndroidBack.nextScene(outLog);
        Click(forgot);
        Assert.Equal(("Forgot", forget.name, email), (InitApp.SetupMode, Top, emailIn.GetComponent<UIInput>().value));
        Step(next, sure.name);
        Step(ok, code.name);
        // A wrong e-mail code is refused like a wrong phone code; BackScene then removes the tip.
        Type(codeIn, "000000");
        Step(check, Tip);
        Assert.Equal("Wrong verification code", InitApp.LogReTipLabel);
        AndroidBack.BackScene();
        Type(codeIn, StubHost.LastCode(email));
        Step(check, set.name);
        Step(reset.gameObject, main.name);
        // The reset stores the account and the new password in PlayerPrefs.
        Assert.Equal((email, "second2"), (PlayerPrefs.GetString("User_name"), PlayerPrefs.GetString("User_password")));
        Assert.True(LogIn(email, "second2"));
    }

    // A6: the old password must be right; the new one takes effect.
    [Fact]
    public void ChangePasswordNeedsTheOldOne()
    {
        Setup();
        string phone = NewPhone();
        Assert.True(Register(phone, "old123"));
        Assert.True(LogIn(phone, "old123"));
        GameObject panel = Panel("sjs_changePassword_Panel");
        GameObject[] fields = { Field(panel, "Old_Input"), Field(panel, "New_Input"), Field(panel, "Confirm_Input") };
        BtnClick modify = Button<BtnClick>(panel, "Modify_Button");
        modify.GO = fields;
        Activate(panel, fields, modify.gameObject);
        AndroidBack.nextScene(panel);
        // A wrong old password comes first and must be refused, then the right one must succeed.
        foreach (string old in new[] { "wrong1", "old123" })
        {
            Type(fields[0], old);
            Type(fields[1], "new123");
            Type(fields[2], "new123");
            Click(modify.gameObject);
            Assert.True(Until(() => Top == Tip || Top == main.name));
            if (old == "wrong1") Assert.Equal((Tip, "The old password is wrong"), (Top, InitApp.LogReTipLabel));
            // Removing the tip brings the change panel back to the top for the second attempt.
            if (old == "wrong1") AndroidBack.BackScene();
        }
        Assert.Equal(main.name, Top);
        // After the change only the new password logs in.
        Assert.False(LogIn(phone, "old123"));
        Assert.True(LogIn(phone, "new123"));
    }

    // A7: the country list, the chosen dialling code, and the log-in it decides.
    [Fact]
    public void ChosenCountryDecidesTheLogIn()
    {
        Setup();
        Assert.False(LogIn("91234567", "dave1234")); // a Hong Kong number under +86
        // The row is made outside the scene and serves as the prefab that GetCountryList copies
        // into the grid.
        GameObject log = Panel("sjs_Once_Phone_log_Panel"), picker = Panel("sjs_Select_Country_Panel"), grid = Scene.Make("Grid", picker), row = new GameObject("Country_Item");
        Scene.Add<UIGrid>(grid);
        SetCountry item = row.AddComponent<SetCountry>();
        item.Country = Scene.Part<UILabel>(row, "Country_Label");
        item.Code = Scene.Part<UILabel>(row, "Code_Label");
        GetCountryList list = Scene.Add<GetCountryList>(picker);
        list.GO = grid;
        list.Prefab = row;
        GameObject choose = Go(log, "Select_Country_Button", picker);
        retrunData shown = Scene.Add<retrunData>(log);
        shown.Country = Scene.Part<UILabel>(log, "Country_Label");
        shown.Code = Scene.Part<UILabel>(log, "Code_Label");
        AndroidBack.nextScene(log);
        // The account address is saved so it can be restored after the failed load below.
        string account = InitApp.User_account;
        InitApp.User_account = "http://www.unknown.example/"; // the list fails to load: it stays empty
        Click(choose);
        // RunUntil with a condition that is never true just runs frames up to its limit.
        EngineLoop.RunUntil(() => false, 1);
        Assert.Equal((0, picker.name), (grid.transform.childCount, Top));
        // A list that fails to load must not log an error.
        Assert.Empty(errors);
        InitApp.User_account = account;
        // Takes the picker off the stack so the log-in panel is on top and the button can be
        // clicked again.
        AndroidBack.BackScene();
        Click(choose);
        // A successful load fills the grid with six rows.
        Assert.True(Until(() => grid.transform.childCount == 6));
        // Row index 1 is expected to be Hong Kong with code "+852".
        SetCountry hk = grid.transform.GetChild(1).GetComponent<SetCountry>();
        Assert.Equal(("Hong Kong", "+852"), (hk.Country.text, hk.Code.text));
        hk.SendMessage("OnClick");
        Assert.Equal(("Hong Kong", "+852", "2", log.name), (shown.Country.text, shown.Code.text, InitApp.Country_Id, Top)); // shown on going back
        EngineLoop.Frame();
        Assert.Equal(0, grid.transform.childCount); // closing the list drops its rows
        Assert.True(LogIn("91234567", "dave1234"));
    }

    // A8: log out forgets the password, disconnects the printer, closes the socket; log in again.
    [Fact]
    public void LogOutAndLogInAgain()
    {
        Setup();
        InitApp.IsConnect = false;
        Assert.True(LogIn("13800000001", "alice123"));
        // Binding a printer through the socket sets IsConnect, which the log-out must undo.
        ServerConnection.Send("APPConnect3D:1|PH3D0005");
        Assert.True(Until(() => InitApp.IsConnect));
        // Counted after the printer is connected, so only the log-out's lines and the new log-in's
        // lines are checked.
        int before = ConnectionServer.Received.Count;
        GameObject outLog = Panel("sjs_Out_Log_Panel"), user = Label(outLog, "User_Label"), pw = Field(outLog, "Password_Input"), menu = Panel("Menu_Sprite");
        Scene.Add<CleanArray>(outLog);
        Scene.Add<TheInitialLoad>(outLog).GO = new[] { user };
        UserLog again = Button<UserLog>(outLog, "Out_Log_Login_Button");
        again.input = new[] { user, pw, main, socket };
        Activate(outLog, new[] { pw }, again.gameObject);
        MenuMove esc = Button<MenuMove>(menu, "Esc_Srue_Button");
        // MenuMove reads GO by position: slot 1 is the menu, slot 2 the out-log panel, slot 4 the
        // socket, and slots 0 and 3 are left null.
        esc.GO = new[] { null, menu, outLog, null, socket };
        AndroidBack.nextScene(menu);
        Step(esc.gameObject, outLog.name);
        // After log-out the password is cleared, the user is logged out, only the out-log panel is
        // stacked, the user label keeps the name and the bound printer id is empty.
        Assert.Equal(("", false, 1, "13800000001", ""), (PlayerPrefs.GetString("User_password"), InitApp.User_isLogin, AndroidBack.Stack.Count, Text(user), InitApp.Current_BindingPrinter_Id));
        Assert.True(Until(() => Sent(before).Contains("APPOut:")));
        // The printer disconnect must be sent before APPOut, and each exactly once.
        Assert.Equal(new[] { "APPDisConnect3D:1|PH3D0005", "APPOut:" }, Sent(before).Where(l => l.StartsWith("APPDis") || l == "APPOut:"));
        EngineLoop.Frame();
        // With an empty password the log-in button stays disabled.
        Assert.False(again.GetComponent<UIButton>().isEnabled);
        Type(pw, "alice123");
        // _Server is cleared so that the wait needs a fresh connection and log-in.
        InitApp._Server = false;
        Click(again.gameObject);
        Assert.True(Until(() => InitApp._Server && LoggedIn(before, "1") && InitApp.User_isLogin && Top == main.name));
    }
}
