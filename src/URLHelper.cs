/*
 * Holds the client's service endpoints as static strings. Page templates with {0}-style
 * placeholders are joined onto a base address to form full request templates. Setup must run
 * before LoginURL, TryPlayURL, BindURL, CardURL or getNameURL are read, since those fields stay
 * empty until URLJoint fills them.
 */
using UnityEngine;

public class URLHelper
{
    public static bool isPostToOKSDKLogin = false;

    public static string labelText = string.Empty;

    private static string URL = "http://203.0.113.10:7092/";

    /// <summary>
    /// These are full templates that Setup does not rebuild, so changing the base address leaves
    /// them as they are.
    /// </summary>
    public static string LJSDKLoginURL = "http://gameproxy.xinmei365.com/game_agent/checkLogin?userId={0}&channel={1}&token={2}&productCode={3}";
    public static string LJSDKPayURL = "http://203.0.113.20:19188/LJSDKPay.ashx";

    public static string LoginURL = string.Empty;
    private static string LoginPage = "LoginService.ashx?action={0}&username={1}&password={2}&gamename=TTGL&serverid={3}";

    public static string TryPlayURL = string.Empty;
    private static string TryPlayPage = "LoginService.ashx?action=tryplay&mac={0}&gamename=TTGL";

    public static string BindURL = string.Empty;
    private static string BindPage = "LoginService.ashx?action=bind&mac={0}&oldpass={1}&newusername={2}&newpassword={3}";

    public static string CardURL = string.Empty;
    private static string CardPage = "giftcard.ashx?code={0}&loginid={1}&card={2}&serverid={3}";

    public static string getNameURL = string.Empty;
    private static string getNamePage = "LoginService.ashx?action=getrandname&sex={0}";

    public static string AlipayURL = "http://203.0.113.20:1688/default.aspx?info=";

    public static string UCSDKLoginURL = "http://203.0.113.10:10901/verifySession.aspx?sid={0}";
    public static string UCSDKPayURL = "http://203.0.113.10:10901/PayCallback.aspx";
    /// <summary>当前渠道的包名（只有UC渠道需要）</summary>
    public static string UCPkgName = "com.example.game.uc";
    public static string HUAWEIPkgName = "com.example.game.huawei";

    public static void Setup()
    {
        // The base address comes from the LOGIN_SERVER_URL environment variable when it is set,
        // and otherwise from the built-in default. It must end with a slash, because the pages are
        // appended without one.
        URL = System.Environment.GetEnvironmentVariable("LOGIN_SERVER_URL") ?? "http://203.0.113.10:7092/";
        URLJoint();
    }

    private static void URLJoint()
    {
        // Plain concatenation: the placeholders stay in the result for the caller to fill.
        // LoginURL, for example, still expects action, username, password and server id.
        LoginURL = URL + LoginPage;
        TryPlayURL = URL + TryPlayPage;
        BindURL = URL + BindPage;
        CardURL = URL + CardPage;
        getNameURL = URL + getNamePage;
    }
}
