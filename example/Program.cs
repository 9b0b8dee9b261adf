// The start of the program (what Unity does when it loads the scene): applies the settings,
// builds the scene objects, adds the start classes and runs frames, printing the log and the
// panels that are open.
//   dotnet run --project example -- [--data DIR] [--proxy http://127.0.0.1:PORT]
//                                   [--host 127.0.0.1 --port PORT] [--frames N]
using System;
using System.Net;
using System.Net.Http;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int frames = 300;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--data": Application.persistentDataPath = args[i + 1]; break;
                case "--proxy": HttpClient.DefaultProxy = new WebProxy(args[i + 1]); break;
                case "--host": InitApp.host = args[i + 1]; break;
                case "--port": InitApp.port_old = int.Parse(args[i + 1]); break;
                case "--frames": frames = int.Parse(args[i + 1]); break;
            }
        }
        Scene.Build("2.0.0");
        EngineLoop.RunFrames(frames);
        Console.WriteLine("language: " + LanralorPublic.languageFlag + " " + LanralorPublic.SysLanguage);
        Console.WriteLine("open panel: " + (AndroidBack.Stack.Count > 0 ? AndroidBack.Stack[AndroidBack.Stack.Count - 1].name : "(none)"));
        return 0;
    }
}
