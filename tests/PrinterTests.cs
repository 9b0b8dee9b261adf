/*
 * Drives the app's printer components against the stub server in StubServer. Every test calls
 * Printers to reset the server's bindings, then LogIn to open and verify the socket, and only then
 * builds its panels by hand with Scene helpers. The engine is stepped with EngineLoop.RunUntil or
 * RunFrames, and results are read from the static InitApp fields, the AndroidBack screen stack and
 * the stub's received lines and PrinterTable. Because InitApp is static, LogIn resets every field
 * a test relies on. Dispose closes the socket and reseeds the bindings for the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StubServer;
using UnityEngine;
using Xunit;

/// E1-E3: the connection to the printer server, binding a printer, my printers.
public class PrinterTests : AppTest
{
    /// <summary>
    /// Panels start inactive and sit under Scene.Root unless a parent is given, so a panel only
    /// shows once a component or AndroidBack activates it.
    /// </summary>
    static GameObject Panel(string name, GameObject parent = null, bool active = false) => Scene.Make(name, parent ?? Scene.Root, active);
    static T Add<T>(string name, GameObject parent) where T : Component => Scene.Add<T>(Scene.Make(name, parent));
    static string Tip(string key) => Localization.Get(key);
    /// <summary>
    /// The screen currently shown, taken as the last entry of AndroidBack.Stack; LastOrDefault
    /// gives null when the stack is empty.
    /// </summary>
    static GameObject Top => AndroidBack.Stack.LastOrDefault();

    /// The server's printer bindings as seeded, plus the ones this test binds to Alice (uid 1).
    static void Printers(params string[] alices)
    {
        // Unbinding PH3D0001, PH3D0003 and PH3D0004 first clears bindings an earlier test left, so
        // the seed is always PH3D0002 to uid 2 and PH3D0005 to uid 1, plus whatever serials a test
        // passes for Alice.
        Servers.Start();
        foreach (var sn in new[] { "PH3D0001", "PH3D0003", "PH3D0004" }) PrinterTable.Unbind(sn);
        PrinterTable.Bind("PH3D0002", "2");
        PrinterTable.Bind("PH3D0005", "1");
        foreach (var sn in alices) PrinterTable.Bind(sn, "1");
    }

    /// Alice is logged in; the scene's OverallError opens the socket (as after registering) and it logs in.
    ServerConnection LogIn(string lastPrinter = "")
    {
        // The version given here appears in the login line the stub receives, as in
        // "APPLogin:<device id>|2.0.0|1".
        Scene.Build("2.0.0");
        GameObject net = Scene.Make("ServerConnection");
        ServerConnection sc = net.AddComponent<ServerConnection>();
        net.AddComponent<OverallError>().GO = new[] { net };
        // These statics outlive a test, so each is reset before the socket opens; _Server and
        // IsConnect start false so the wait after this sees them change.
        InitApp.User_ID = "1"; InitApp.User_PHPSESSID = ""; InitApp.User_isLogin = true; InitApp._Server = false;
        InitApp.IsConnect = false; InitApp.Current_BindingPrinter_Id = lastPrinter; InitApp.Help_SN = "";
        InitApp.Con_str = InitApp.DisCon_str = InitApp.Unbind_str = InitApp.PrintUnBind = "";
        // Setting Register_LinkServer last starts the login. The wait that follows ends once
        // _Server is set and either a printer id is kept with IsConnect true, or the id is empty
        // with IsConnect false; with lastPrinter "" that means verified and not connected.
        InitApp.Register_LinkServer = true;
        // Verified, and the last printer (if any) has answered: connected to it, or dropped.
        Assert.True(EngineLoop.RunUntil(() => InitApp._Server && (InitApp.Current_BindingPrinter_Id == "") != InitApp.IsConnect, 10));
        return sc;
    }

    /// A printer detail panel with GetMacDetail: serial (input or label), brand, model, date, colour, picture.
    static GetMacDetail Detail(GameObject panel, bool typed)
    {
        GetMacDetail mac = panel.AddComponent<GetMacDetail>();
        // The GO order the tests read back: 0 serial, 1 brand, 2 model, 3 date, 4 colour, 5
        // picture. Only index 0 changes with typed, so typed screens read GO[0] as a UIInput and
        // label screens read it with Text.
        mac.GO = new[] { typed ? Add<UIInput>("Sn", panel).gameObject : Add<UILabel>("Sn", panel).gameObject,
            Add<UILabel>("Brand", panel).gameObject, Add<UILabel>("Model", panel).gameObject, Add<UILabel>("Date", panel).gameObject,
            Add<UILabel>("Color", panel).gameObject, Add<UITexture>("Pic", panel).gameObject };
        return mac;
    }

    /// <summary>
    /// Assumes the object carries a UILabel; with none, GetComponent gives null and reading text
    /// throws.
    /// </summary>
    static string Text(GameObject go) => go.GetComponent<UILabel>().text;

    public override void Dispose()
    {
        // The socket is closed before the bindings are reseeded, and base teardown runs last, so a
        // test's bindings to Alice or its unbinds never reach the next test.
        ServerConnection.Closed();
        Printers();                                                              // the seeded bindings again
        base.Dispose();
    }

    [Fact]
    public void ConnectionLogsInVerifiesBeatsAndReconnectsToTheLastPrinter()
    {
        Printers();
        // PH3D0005 is Alice's seeded printer, so login is followed by the automatic reconnect to
        // it.
        ServerConnection sc = LogIn("PH3D0005");
        string login = "APPLogin:" + SystemInfo.deviceUniqueIdentifier + "|2.0.0|1";
        Assert.Contains(login, ConnectionServer.Received);
        Assert.Equal("", InitApp.Con_str);            // the automatic reconnect shows no tip
        Assert.Equal("100", InitApp.Machines_Show_L);
        // Cleared so the wait below needs a fresh temperature from a status line that arrives
        // after the beat.
        InitApp.Current_Tem = null;
        Assert.True(EngineLoop.RunUntil(() => ConnectionServer.Received.Contains("BEAT:") && InitApp.Current_Tem != null, 10));
        Assert.True(int.TryParse(InitApp.Current_Tem, out _));
        Assert.Equal(0, InitApp.newClient);           // PH3D0005 is an older printer: 11 status fields

        // The link drops; after 30 s without a packet the heartbeat check reconnects and logs in again.
        int logins = ConnectionServer.Received.Count(l => l == login);
        // Restarting the stub on the same port drops the app's socket without changing where it
        // connects.
        ConnectionServer.Stop();
        ConnectionServer.Start(Servers.ConnectPort);
        // Both flags are lowered by hand so the wait below only ends once the reconnect raises
        // IsConnect again.
        InitApp.IsConnect = false; InitApp._Server = false;
        FieldInfo lastPacket = typeof(ServerConnection).GetField("preTimestamp", BindingFlags.NonPublic | BindingFlags.Instance);
        // The code reads the wall clock: its time of the last packet is kept 31 s back until it reconnects.
        Assert.True(EngineLoop.RunUntil(() => { lastPacket.SetValue(sc, DateTime.Now.AddSeconds(-31).Ticks); return InitApp.IsConnect; }, 20));
        // Exactly one new login: the reconnect sends the same line, with the same device id,
        // version and uid.
        Assert.Equal(logins + 1, ConnectionServer.Received.Count(l => l == login));
        Assert.Equal("PH3D0005", InitApp.Current_BindingPrinter_Id);
    }

    [Fact]
    public void ConnectionReadsALineInPartsAndTheLinesAfterAMalformedOne()
    {
        Printers();
        LogIn();                                                                 // no printer: no status lines in between
        // The line is sent in two writes with a pause between, so the app reads "APPPri" on its
        // own and must hold it until "nt:1,0.5\n" completes the line.
        ConnectionServer.Write("APPPri");
        System.Threading.Thread.Sleep(300);
        ConnectionServer.Write("nt:1,0.5\n");
        Assert.True(EngineLoop.RunUntil(() => InitApp.Print_Msg == "APPPrint:1,0.5", 5));
        // Both lines come in one write; the short BEAT line must not stop the APPPrint line after
        // it from being handled.
        ConnectionServer.Write("BEAT:25|25\nAPPPrint:1,1\n");                    // a status beat with too few fields
        Assert.True(EngineLoop.RunUntil(() => InitApp.Print_Msg == "APPPrint:1,1", 5));
    }

    [Fact]
    public void HeartbeatAfterACloseAndAFailedHostLookupRaiseNothing()
    {
        Printers();
        ServerConnection sc = LogIn();
        // Only entries whose type is not "Log" count, so warnings and errors fail the test while
        // plain logging does not.
        var errors = new List<string>();
        Action<string, string> log = (type, text) => { if (type != "Log") errors.Add(text); };
        Debug.Logged += log;
        ServerConnection.Closed();                                               // as the locked-serial tip does, still logged in
        // The private time of the last packet is moved 31 s back, so the heartbeat check that runs
        // over the next frames finds the link stale right after the close.
        typeof(ServerConnection).GetField("preTimestamp", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sc, DateTime.Now.AddSeconds(-31).Ticks);
        EngineLoop.RunFrames(200);                                               // past a heartbeat check
        // The .invalid top-level domain is reserved and never resolves, so the connect attempt
        // fails its host lookup.
        InitApp.host = "no-such-host.invalid";
        sc.beginConnect();
        // Reads the private client thread and waits up to 10 s for it to end; Join returns false
        // on timeout, which fails the assertion.
        Assert.True(((System.Threading.Thread)typeof(ServerConnection).GetField("client", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sc)).Join(10000));
        // The handler is removed before the assertion so a failure here does not leave it attached
        // for later tests.
        Debug.Logged -= log;
        Assert.Empty(errors);
    }

    [Fact]
    public void ReconnectToAPrinterNowOfflineClearsItQuietly()
    {
        // PH3D0003 is bound to Alice but, as the refused-binding case shows, it is not online.
        Printers("PH3D0003");
        LogIn("PH3D0003");
        Assert.False(InitApp.IsConnect);
        Assert.Equal("", InitApp.Current_BindingPrinter_Id);
        Assert.Equal("", InitApp.Con_str);
    }

    /// The typed-serial screen: Next shows the details, the bind button binds.
    (GameObject next, UIInput typed, GetMacDetail mac, GameObject bind, GameObject done) BindScreens()
    {
        // Both panels start inactive; the detail panel only shows once Next finds the serial on
        // the server.
        GameObject detail = Panel("sjs_BindPrint_Detail_Panel"), done = Panel("sjs_BindPrint_Success_Panel");
        GetMacDetail mac = Detail(detail, true);
        GameObject bind = Scene.Make("Pleas_Bind_Button", detail);
        // PrintBinding reads its targets in this order: the success panel, "print", "mine", then
        // the detail panel.
        bind.AddComponent<PrintBinding>().GO = new[] { done, Panel("print"), Panel("mine"), detail };
        GameObject manual = Panel("sjs_Manual_Input_BindPrint_Panel");
        UIInput typed = Add<UIInput>("Input", manual);
        GameObject next = Scene.Make("Manual_Input_BindPrint_Next_Button", manual);
        // GoTO gets the detail panel to open and the input object whose value is the serial Next
        // looks up.
        next.AddComponent<GoTO>().GO = new[] { detail, typed.gameObject };
        // The manual-input panel is pushed so it is the current screen when Next is clicked.
        AndroidBack.nextScene(manual);
        return (next, typed, mac, bind, done);
    }

    [Fact]
    public void TypedSerialShowsTheDetailsThenBindsThePrinter()
    {
        Printers();
        LogIn();
        var (next, typed, mac, bind, done) = BindScreens();
        // Typed in lower case: the detail field keeps it as typed, and the bind command sends it
        // upper-cased.
        typed.value = "ph3d0001";
        next.SendMessage("OnClick");
        Assert.True(EngineLoop.RunUntil(() => Text(mac.GO[1]) == "PrintHub", 10));
        Assert.Same(mac.gameObject, Top);
        Assert.Equal("ph3d0001", mac.GO[0].GetComponent<UIInput>().value);
        Assert.Equal(new[] { "PH-120", "2016-03-01", "White" }, new[] { Text(mac.GO[2]), Text(mac.GO[3]), Text(mac.GO[4]) });
        // The picture is waited for on its own, since it arrives after the text fields.
        Assert.True(EngineLoop.RunUntil(() => mac.GO[5].GetComponent<UITexture>().mainTexture != null, 10));
        bind.SendMessage("OnClick");
        Assert.True(EngineLoop.RunUntil(() => done.activeSelf, 10));
        Assert.Contains("APPConnect3D:1|PH3D0001", ConnectionServer.Received);   // upper-cased as sent
        Assert.Equal(Tip("Printer_binding_success"), InitApp.LogReTipLabel);
        // Every tip in these tests ends with InitApp.static_GameOb[1] on top of the stack, with
        // its text in InitApp.LogReTipLabel.
        Assert.Same(InitApp.static_GameOb[1], Top);
        Assert.Equal("PH3D0001", InitApp.Current_BindingPrinter_Id);
        Assert.True(InitApp.IsConnect && InitApp.Has_Camera);
        // Checks the stub's own table, so the binding is proven on the server and not only in the
        // app's state.
        Assert.Equal("1", PrinterTable.Get("PH3D0001").BoundUid);
    }

    [Theory]
    [InlineData("", null)]                                   // empty field: no such printer, no details
    [InlineData("PH3D0002", "The_printer_has_binding")]      // Bob's printer
    [InlineData("PH3D0003", "The_target_printer_is_not_online")]
    public void BindingRefusedShowsWhy(string serial, string tipKey)
    {
        Printers();
        LogIn();
        var (next, typed, mac, bind, done) = BindScreens();
        typed.value = serial;
        next.SendMessage("OnClick");
        // Ends on either outcome: the tip on top when the serial finds no printer, or the brand
        // filled in when it does.
        Assert.True(EngineLoop.RunUntil(() => Top == InitApp.static_GameOb[1] || Text(mac.GO[1]) == "PrintHub", 10));
        // A null key marks the empty serial: Next shows a tip at once, and the detail panel and
        // bind button are never reached.
        if (tipKey == null)
        {
            Assert.Same(InitApp.static_GameOb[1], Top);
            Assert.False(mac.gameObject.activeSelf);
            Assert.NotEqual("", InitApp.LogReTipLabel);
            return;
        }
        bind.SendMessage("OnClick");
        Assert.True(EngineLoop.RunUntil(() => Top == InitApp.static_GameOb[1], 10));
        Assert.Equal(Tip(tipKey), InitApp.LogReTipLabel);
        Assert.False(done.activeSelf || InitApp.IsConnect);
        // NotEqual covers both cases: Bob's printer stays bound to uid 2 and the offline one stays
        // as seeded.
        Assert.NotEqual("1", PrinterTable.Get(serial).BoundUid);
    }

    static Color32[] Frame(string text, int w, int h)
    {
        // ZXing draws a QR code of exactly w by h pixels with a 2-module quiet zone, one RGBA byte
        // quad per pixel.
        var writer = new ZXing.BarcodeWriterPixelData
        { Format = ZXing.BarcodeFormat.QR_CODE, Options = new ZXing.Common.EncodingOptions { Width = w, Height = h, Margin = 2 } };
        // The writer needs some content, so an empty text still encodes "x", and the loop below
        // ignores the result and paints every pixel white.
        var px = writer.Write(text == "" ? "x" : text);
        var frame = new Color32[w * h];
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
            {
                // Takes the first byte of each pixel's four and flips the rows: with h = 160,
                // frame row 0 comes from pixel row 159.
                byte v = text == "" ? (byte)255 : px.Pixels[((h - 1 - y) * w + x) * 4];   // camera rows run bottom-up
                frame[y * w + x] = new Color32(v, v, v, 255);
            }
        return frame;
    }

    [Fact]
    public void ScannedQrCodeOpensThePrintersDetails()
    {
        Printers();
        LogIn();
        GameObject detail = Panel("sjs_BindPrint_Detail_Panel");
        GetMacDetail mac = Detail(detail, true);
        GameObject scan = Panel("sjs_QR_Panel");
        Scene.Add<UITexture>(scan);
        scan.AddComponent<QRCam>().GO = new[] { detail };
        // A blank 240 by 160 frame is set before the scanner opens, so its first frames have
        // nothing to decode.
        WebCamTexture.SetFrame(Frame("", 240, 160), 240, 160);      // nothing to read yet: it keeps trying
        AndroidBack.nextScene(scan);
        // Twenty frames with nothing read must leave the detail panel closed.
        EngineLoop.RunFrames(20);
        Assert.False(detail.activeSelf);
        WebCamTexture.SetFrame(Frame("PH3D0001", 240, 160), 240, 160);
        Assert.True(EngineLoop.RunUntil(() => Text(mac.GO[1]) == "PrintHub", 20));
        Assert.Equal("PH3D0001", InitApp.Serial_number);
        Assert.Equal("PH3D0001", mac.GO[0].GetComponent<UIInput>().value);
        Assert.Same(detail, Top);
        // Cleared so the check below can tell whether the scanner read the old code again after
        // returning.
        InitApp.Serial_number = "";
        WebCamTexture.SetFrame(Frame("", 240, 160), 240, 160);      // back to scan another: the last frame is not read again
        AndroidBack.BackScene();
        // The pause lets the blank frame replace the last code before the scanner looks again.
        System.Threading.Thread.Sleep(500);                          // before the next frame comes in
        EngineLoop.RunFrames(20);
        Assert.Equal("", InitApp.Serial_number);
        Assert.Same(scan, Top);
    }

    [Fact]
    public void MyPrintersListConnectsDisconnectsAndUnbinds()
    {
        Printers("PH3D0001", "PH3D0003");
        LogIn();
        // These statics are reset because the list screen reads them when it opens.
        InitApp.Mainlist = new List<object>(); InitApp.Auto_back_M_b = false; InitApp.Laug_ReS = false;
        GameObject choose = Panel("Main_PartnerLogin_Panel");
        PrintChoose pc = choose.AddComponent<PrintChoose>();
        // Sixteen plain children stand in for the screen's parts; only the buttons, texture, clip,
        // grid and row prefab set below are read by the test.
        pc.GO = Enumerable.Range(0, 16).Select(i => Scene.Make("GO" + i, choose)).ToArray();
        foreach (int i in new[] { 3, 4, 5, 13, 14, 15 }) Scene.Add<UIButton>(pc.GO[i]);
        Scene.Add<UITexture>(pc.GO[12]);
        // GO[9] is replaced by a clipping panel under GO[1], and the grid inside it, GO[7], is
        // where the rows are added.
        GameObject clip = pc.GO[9] = Scene.Make("Clip", pc.GO[1]);
        Scene.Add<UIPanel>(clip);
        GameObject grid = pc.GO[7] = Scene.Make("Grid", clip);
        Scene.Add<UIGrid>(grid); Scene.Add<UICenterOnChild>(grid);
        GameObject row = pc.GO[8] = Scene.Make("Machine_Row");                    // the row prefab
        // mainListP reads its parts in this order: Brand, Model, Color, Sn (3), Time, Pic (5),
        // Linked (6), Unlinked (7), Lock (8).
        row.AddComponent<mainListP>().GO = new[] { "Brand", "Model", "Color", "Sn", "Time" }.Select(n => Add<UILabel>(n, row).gameObject)
            .Concat(new[] { Add<UITexture>("Pic", row).gameObject, Scene.Make("Linked", row), Scene.Make("Unlinked", row), Add<UISlider>("Lock", row).gameObject }).ToArray();

        AndroidBack.nextScene(choose);
        // Three rows: PH3D0001 and PH3D0003 bound for this test plus the seeded PH3D0005, listed
        // in serial order.
        Assert.True(EngineLoop.RunUntil(() => grid.transform.childCount == 3, 10));
        mainListP[] rows = Enumerable.Range(0, 3).Select(i => grid.transform.GetChild(i).GetComponent<mainListP>()).ToArray();
        Assert.Equal(new[] { "PH3D0001", "PH3D0003", "PH3D0005" }.Select(sn => Tip("Serial_nomber") + ":" + sn), rows.Select(r => Text(r.GO[3])));
        Assert.True(pc.GO[1].activeSelf && !pc.GO[0].activeSelf);

        rows[1].bind();                                                          // PH3D0003 is offline
        Assert.True(EngineLoop.RunUntil(() => Top == InitApp.static_GameOb[1], 10));
        Assert.Equal(Tip("The_target_printer_is_not_online"), InitApp.LogReTipLabel);
        // After the failed connect, the button at GO[3] stays disabled and nothing is connected.
        Assert.False(InitApp.IsConnect || pc.GO[3].GetComponent<UIButton>().isEnabled);

        // Each BackScene pops the tip, so the list is current again before the next row action.
        AndroidBack.BackScene();
        rows[0].bind();
        Assert.True(EngineLoop.RunUntil(() => Top == InitApp.static_GameOb[1], 10));
        Assert.Equal(Tip("Connection_sucessed"), InitApp.LogReTipLabel);
        // Only row 0 shows Linked; row 2 (PH3D0005) stays unlinked, and the printer's camera is
        // now available.
        Assert.True(rows[0].GO[6].activeSelf && !rows[0].GO[7].activeSelf && !rows[2].GO[6].activeSelf && InitApp.Has_Camera);
        Assert.True(pc.GO[3].GetComponent<UIButton>().isEnabled);
        Assert.True(PrinterTable.Get("PH3D0001").Connected);

        AndroidBack.BackScene();
        // Unbind on a row disconnects the printer but keeps it bound, as the checks below show;
        // delt is what removes the binding.
        rows[0].Unbind();                                                        // disconnects
        Assert.True(EngineLoop.RunUntil(() => Top == InitApp.static_GameOb[1], 10));
        Assert.Equal(Tip("The_printer_disconnected"), InitApp.LogReTipLabel);
        Assert.True(rows[0].GO[7].activeSelf && !rows[0].GO[6].activeSelf && !InitApp.IsConnect);
        Assert.False(PrinterTable.Get("PH3D0001").Connected);

        AndroidBack.BackScene();
        rows[2].delt();                                                          // unbinds PH3D0005; the list reloads
        // The wait needs both the tip and the reload, which drops the grid to two rows.
        Assert.True(EngineLoop.RunUntil(() => InitApp.LogReTipLabel == Tip("The_printer_has_unbound") && grid.transform.childCount == 2, 10));
        Assert.Null(PrinterTable.Get("PH3D0005").BoundUid);

        AndroidBack.BackScene();
        // Bound on the server only; the list shows it again only after another screen opens and
        // closes over it.
        PrinterTable.Bind("PH3D0005", "1");                                      // bound again on the bind screen: back on the list it shows
        AndroidBack.nextScene(Panel("sjs_Manual_Input_BindPrint_Panel"));
        AndroidBack.BackScene();
        Assert.True(EngineLoop.RunUntil(() => grid.transform.childCount == 3, 10));
    }

    [Fact]
    public void PrinterMenuConnectsAndUnbindsTheOneChosenFromTheList()
    {
        Printers("PH3D0001");
        LogIn();
        // Printer_Number starts at 0 so the count the list sets, 2, is seen as new.
        InitApp.Printer_Number = 0; InitApp.ListChange = InitApp.languageboo = InitApp.Set_C = false;
        GameObject list = Panel("sjs_MyPrinter_Panel");
        GetPrintList gpl = list.AddComponent<GetPrintList>();
        GameObject grid = Scene.Make("Grid", list);
        Scene.Add<UIGrid>(grid);
        // GetPrintList reads grid, footer and scroll view in this order; the scroll view's enabled
        // flag is checked at the end.
        gpl.GO = new[] { grid, Scene.Make("Footer", list), Add<UIScrollView>("Scroll", list).gameObject };
        GameObject pref = gpl.pref = Scene.Make("Machine_Article_Button");         // the row prefab
        SetprintInformation info = pref.AddComponent<SetprintInformation>();
        // SetprintInformation reads Pic (0), Name (1), Sn (2), Date (3), Color (4) and the Linked
        // sprite (5).
        info.GO = new[] { Add<UITexture>("Pic", pref).gameObject }.Concat(new[] { "Name", "Sn", "Date", "Color" }.Select(n => Add<UILabel>(n, pref).gameObject))
            .Concat(new[] { Add<UISprite>("Linked", pref).gameObject }).ToArray();
        pref.AddComponent<BtnOnClick>().GO = new[] { info.GO[2], pref };
        // The detail panel is InitApp.static_GameOb[2] renamed; its serial is a label, so it is
        // read with Text and not as an input.
        GameObject detail = InitApp.static_GameOb[2];
        detail.name = "sjs_3DMac_Data_Panel";
        GetMacDetail mac = Detail(detail, false);
        GameObject menu = Panel("Drop_Print_Connection_Del_Sprite");
        GameObject connect = Scene.Make("Print_Connection_Button", menu), disconnect = Scene.Make("Print_UnConnection_Button", menu);
        GameObject unbind = Scene.Make("Print_UnBind_Button", menu);
        menu.AddComponent<DropChoose>().GO = new[] { connect, disconnect };
        // All three menu buttons share the same targets: the menu, "mine" and the detail panel.
        foreach (var b in new[] { connect, disconnect, unbind }) b.AddComponent<DropOnClick>().GO = new[] { menu, Panel("mine"), detail };

        AndroidBack.nextScene(list);
        // Two rows: PH3D0001 bound for this test and the seeded PH3D0005; the name label joins
        // brand and model, as in "PrintHub PH-120".
        Assert.True(EngineLoop.RunUntil(() => grid.transform.childCount == 2, 10));
        Assert.Equal(2, InitApp.Printer_Number);
        Transform first = grid.transform.GetChild(0);
        SetprintInformation shown = first.GetComponent<SetprintInformation>();
        Assert.Equal(new[] { "PrintHub PH-120", "PH3D0001" }, new[] { Text(shown.GO[1]), Text(shown.GO[2]) });
        Assert.False(shown.Is_Connect);

        first.gameObject.SendMessage("OnClick");
        Assert.True(EngineLoop.RunUntil(() => Top == detail && Text(mac.GO[1]) == "PrintHub", 10));
        Assert.Equal("PH3D0001", Text(mac.GO[0]));
        AndroidBack.nextScene(menu);
        // DropChoose shows Connect and hides Disconnect while the chosen printer is not connected.
        Assert.True(connect.activeSelf && !disconnect.activeSelf);
        connect.SendMessage("OnClick");
        Assert.True(EngineLoop.RunUntil(() => Top == InitApp.static_GameOb[1], 10));
        Assert.Equal(Tip("Printer_binding_success"), InitApp.LogReTipLabel);
        Assert.Equal("PH3D0001", InitApp.Current_BindingPrinter_Id);
        Assert.True(InitApp.IsConnect && InitApp.Has_Camera && !detail.activeSelf);

        AndroidBack.BackScene();                                                 // the list, reloaded, shows the row connected
        // shown is reassigned inside the wait, because the reload builds new rows and the old
        // reference goes stale.
        Assert.True(EngineLoop.RunUntil(() => grid.transform.childCount == 2 && (shown = grid.transform.GetChild(0).GetComponent<SetprintInformation>()).Is_Connect, 10));
        Assert.True(shown.GO[5].GetComponent<UISprite>().enabled && Top == list);
        shown.gameObject.SendMessage("OnClick");
        Assert.True(EngineLoop.RunUntil(() => Top == detail, 10));
        AndroidBack.nextScene(menu);
        Assert.True(InitApp.IsConnect && disconnect.activeSelf && !connect.activeSelf);
        // Unbinding the connected printer also clears the current printer id and IsConnect, and
        // Printer_Number drops from 2 to 1.
        unbind.SendMessage("OnClick");
        Assert.True(EngineLoop.RunUntil(() => Top == InitApp.static_GameOb[1], 10));
        Assert.Equal(Tip("The_printer_has_unbound"), InitApp.LogReTipLabel);
        Assert.Equal(1, InitApp.Printer_Number);
        Assert.Equal("", InitApp.Current_BindingPrinter_Id);
        Assert.False(InitApp.IsConnect || detail.activeSelf);
        Assert.Null(PrinterTable.Get("PH3D0001").BoundUid);

        AndroidBack.BackScene();
        // With PH3D0005 still bound, binding these four gives five rows, PH3D0001 to PH3D0005.
        foreach (var sn in new[] { "PH3D0001", "PH3D0002", "PH3D0003", "PH3D0004" }) PrinterTable.Bind(sn, "1");
        AndroidBack.nextScene(Panel("sjs_Manual_Input_BindPrint_Panel"));        // bound on the bind screen: back on the list, five scroll
        AndroidBack.BackScene();
        Assert.True(EngineLoop.RunUntil(() => grid.transform.childCount == 5, 10));
        Assert.True(gpl.GO[2].GetComponent<UIScrollView>().enabled);
    }

    [Fact]
    public void PrinterUnboundElsewhereShowsTheNotice()
    {
        Printers();
        LogIn("PH3D0005");
        // Set to -1 so the wait below needs the count to be refreshed to 0 after the server drops
        // the binding.
        InitApp.Printer_Number = -1;
        // Done in the stub's table while the app is connected to this printer, so the app learns
        // of it only from the server.
        PrinterTable.Unbind("PH3D0005");                                         // from another phone
        Assert.True(EngineLoop.RunUntil(() => Top == InitApp.static_GameOb[1] && InitApp.Printer_Number == 0, 10));
        // The notice is the "3D_Printer" tip, then ":" and the serial, then the
        // "The_printer_has_unbound" tip.
        Assert.Equal(Tip("3D_Printer") + ":PH3D0005" + Tip("The_printer_has_unbound"), InitApp.LogReTipLabel);
        Assert.False(InitApp.IsConnect);
        Assert.Equal("", InitApp.Current_BindingPrinter_Id);
    }
}
