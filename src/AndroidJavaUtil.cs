using UnityEngine;

/// <summary>
/// The package name of the running app, which tells the sales channel.
/// </summary>
public class AndroidJavaUtil
{
    public static string CurrentPkgName
    {
        get
        {
            AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            return activity.Call<string>("getPackageName");
        }
    }
}
