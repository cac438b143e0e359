// Stand-in for the Unity engine (Application, Time, Screen, Input, Debug), written from the game's callers.
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        DontRequireReceiver = 1
    }

    public enum RuntimePlatform
    {
        Android
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        LandscapeLeft = 3
    }

    public static class Application
    {
        internal static string level = "";
        private static string persistent = System.IO.Path.Combine(Environment.CurrentDirectory, "PersistentData");

        public static RuntimePlatform platform => RuntimePlatform.Android;

        // Settable (tests point it at a temporary folder); created on use.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(persistent); return persistent; }
            set { persistent = value; }
        }

        public static string streamingAssetsPath { get; set; } = System.IO.Path.Combine(Environment.CurrentDirectory, "StreamingAssets");

        // At the end of the frame when called inside one, else at once.
        public static void LoadLevel(string name)
        {
            Engine.LoadLevel(name, false);
        }

        // Done at the end of the current (or next) frame.
        public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadLevel(name, true);

        public static string loadedLevelName => level;

        public static void OpenURL(string url)
        {
            Engine.Print("OpenURL " + url);
        }

        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Time
    {
        internal static double now;
        internal static float delta;
        internal static int frame;
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        public static float time => (float)now;
        public static float deltaTime => delta;
        public static int frameCount => frame;
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
        public static ScreenOrientation orientation { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition => default;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print("log " + message);
        }
    }
}
