// Stand-in for the Unity engine: the frame driver (EngineLoop, not a Unity type: the example and tests call it) and
// Time on simulated frames (plain .NET replacement, members the project calls).
using System;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
    /// <summary>Runs Unity's player loop on demand: one call of Frame is one rendered frame.</summary>
    public static class EngineLoop
    {
        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            MonoBehaviour.RunStarts();
            while (Time.fixedDeltaTime > 0 && Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-9)
            {
                Time.fixedNow += Time.fixedDeltaTime;
                MonoBehaviour.CallAll("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Coroutine.Resume(2);
            }
            MonoBehaviour.CallAll("Update");
            Coroutine.Resume(0);
            MonoBehaviour.RunInvokes();
            MonoBehaviour.CallAll("LateUpdate");
            Application.WriteCaptures();
            Coroutine.Resume(1);
            Object.ProcessDestroys();
            MonoBehaviour.Sweep();
        }
        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
        /// <summary>Runs frames (about 2 ms of real time apart, so network threads progress) until done() or the time is up.</summary>
        public static bool RunUntil(Func<bool> done, double realSeconds = 30)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                if (clock.Elapsed.TotalSeconds > realSeconds) return false;
                Frame();
                Thread.Sleep(2);
            }
            return true;
        }
        /// <summary>Destroys every object and clears coroutines, invokes, time, input and the Application records.</summary>
        public static void Reset()
        {
            foreach (var g in GameObject.all.ToArray()) if (g && g.transform.parentRaw == null) g.DestroyNow();
            GameObject.all.Clear();
            MonoBehaviour.ResetAll();
            Object.ClearDestroys();
            Time.Reset();
            Input.Reset();
            lock (Application.OpenedUrls) Application.OpenedUrls.Clear();
            Application.QuitRequested = false;
        }
    }

    public static class Time
    {
        internal static double now, fixedNow;
        public static float time => (float)now;
        public static float deltaTime { get; private set; } = 1f / 30;
        public static float unscaledDeltaTime { get; private set; } = 1f / 30;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        /// <summary>Frames per simulated second (each frame advances time by 1 / captureFramerate); 30 by default.</summary>
        public static int captureFramerate { get; set; } = 30;
        internal static void Advance()
        {
            double dt = 1.0 / (captureFramerate > 0 ? captureFramerate : 30);
            unscaledDeltaTime = (float)dt;
            deltaTime = (float)(dt * timeScale);
            now += dt * timeScale;
            frameCount++;
        }
        internal static void Reset()
        {
            now = fixedNow = 0;
            frameCount = 0;
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = 1f / 30;
        }
    }
}
