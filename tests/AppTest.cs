using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts from an empty engine, an empty screen stack, the app's start values and its own data folder.
public abstract class AppTest : IDisposable
{
    protected readonly string DataPath;

    /// The app's static state as a fresh start has it (a test may leave a screen's flag cleared).
    static readonly (FieldInfo, object)[] StartValues = new[] { typeof(InitApp), typeof(LanralorPublic) }
        .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    protected AppTest()
    {
        EngineLoop.Reset();
        AndroidBack.clean();
        foreach (var (field, value) in StartValues) field.SetValue(null, value);
        DataPath = Path.Combine(Path.GetTempPath(), "app-test-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = DataPath;
    }

    public virtual void Dispose()
    {
        EngineLoop.Reset();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}

/// The stand-in servers, started once for the whole run on free ports; the app reaches the web
/// stand-in through the standard proxy setting and the connection server through InitApp.host / port_old.
public static class Servers
{
    public static int WebPort, ConnectPort;

    /// Starts them afresh (seed data, printer table) on free ports for the calling test.
    public static void Start()
    {
        (WebPort, ConnectPort) = StubServer.StubHost.Start();
        System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy("http://127.0.0.1:" + WebPort);
        InitApp.host = "127.0.0.1";
        InitApp.port_old = ConnectPort;
    }
}
