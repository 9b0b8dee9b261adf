using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts from an empty engine, an empty screen stack and its own data folder.
public abstract class AppTest : IDisposable
{
    protected readonly string DataPath;

    protected AppTest()
    {
        EngineLoop.Reset();
        AndroidBack.clean();
        DataPath = Path.Combine(Path.GetTempPath(), "app-test-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = DataPath;
    }

    public virtual void Dispose()
    {
        EngineLoop.Reset();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
