// Stand-in for the Unity engine's Android bridge, written from the game's callers: calls print and return defaults.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string className;

        // The package name reported when ANDROID_PACKAGE is not set (the Player sets it).
        public static string DefaultPackageName = "";

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Engine.Print("android " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a?.ToString())) + ")");
        }

        // getPackageName answers ANDROID_PACKAGE, else DefaultPackageName.
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            if (methodName == "getPackageName" && typeof(T) == typeof(string))
                return (T)(object)(Environment.GetEnvironmentVariable("ANDROID_PACKAGE") ?? DefaultPackageName);
            return default;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            return default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
