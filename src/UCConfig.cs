/// <summary>
/// The game's settings for the UC channel SDK (UCGameSdk).
/// </summary>
public class UCConfig
{
    public static bool debugMode = false;
    public static int logLevel = 2;
    public static int cpid = 0;
    public static int gameid = 0;
    public static int serverid = 0;
    public static string servername = string.Empty;
    public static bool enablePayHistory = true;
    public static bool enableLogout = true;
    public static int orientation = 1;
    public static int loginUISwitch = 0;
}
