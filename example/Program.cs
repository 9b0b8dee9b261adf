// The start of the program (what Unity does when it loads the scene): applies the settings,
// builds the scene objects, adds the start classes and runs frames, printing the log and the
// panels that are open.
//   dotnet run --project example -- [--data DIR] [--proxy http://127.0.0.1:PORT]
//                                   [--host 127.0.0.1 --port PORT] [--frames N]
//                                   [--user PHONE_OR_EMAIL --password PASSWORD]
// --user / --password store a user in PlayerPrefs as an earlier log-in would (the start then logs in).
using System;
using System.Net;
using System.Net.Http;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int frames = 300;
        string user = null, password = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--data": Application.persistentDataPath = args[i + 1]; break;
                case "--proxy": HttpClient.DefaultProxy = new WebProxy(args[i + 1]); break;
                case "--host": InitApp.host = args[i + 1]; break;
                case "--port": InitApp.port_old = int.Parse(args[i + 1]); break;
                case "--frames": frames = int.Parse(args[i + 1]); break;
                case "--user": user = args[i + 1]; break;
                case "--password": password = args[i + 1]; break;
            }
        }
        if (user != null) PlayerPrefs.SetString("User_name", user);
        if (password != null) PlayerPrefs.SetString("User_password", password);
        Scene.Start("2.0.0");
        string open = null;
        for (int f = 0; f < frames; f++)
        {
            EngineLoop.Frame();
            System.Threading.Thread.Sleep(1000 / 30); // frames at the device's pace, so replies arrive in between
            string top = AndroidBack.Stack.Count > 0 ? AndroidBack.Stack[AndroidBack.Stack.Count - 1].name : "(none)";
            if (top != open) Console.WriteLine("[" + Time.time.ToString("0.00") + " s] open panel: " + (open = top));
        }
        Console.WriteLine("language: " + LanralorPublic.languageFlag + " " + LanralorPublic.SysLanguage);
        Console.WriteLine("user: " + (InitApp.User_isLogin ? InitApp.User_name + " (uid " + InitApp.User_ID + ")" : "not logged in")
            + ", socket " + (InitApp._Server ? "verified" : "not connected"));
        Console.WriteLine("open panel: " + open);
        return 0;
    }
}
