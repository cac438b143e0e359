// Stand-in for UCGameSdk, the UC channel SDK's wrapper class, written from its callers in src/.
// Sign-in and billing are not rebuilt: each call prints what it was asked and does nothing else,
// so a purchase stays unpaid.
using UnityEngine;

public class UCGameSdk
{
    public static void setLogLevel(int logLevel)
    {
        Debug.Log("UCGameSdk.setLogLevel " + logLevel);
    }

    public static void setOrientation(int orientation)
    {
        Debug.Log("UCGameSdk.setOrientation " + orientation);
    }

    public static void setLoginUISwitch(int loginUISwitch)
    {
        Debug.Log("UCGameSdk.setLoginUISwitch " + loginUISwitch);
    }

    public static void initSDK(bool debugMode, int logLevel, int cpid, int gameid, int serverid, string servername, bool enablePayHistory, bool enableLogout)
    {
        Debug.Log("UCGameSdk.initSDK " + cpid + " " + gameid + " " + serverid + " " + servername);
    }

    public static void login(bool enableGameAccount, string gameAccountTitle)
    {
        Debug.Log("UCGameSdk.login");
    }

    public static void createFloatButton()
    {
        Debug.Log("UCGameSdk.createFloatButton");
    }

    public static void pay(bool allowContinuousPay, float amount, int cpInfo, string accountId, string accountName, string accountLevel, string roleInfo, string notifyUrl)
    {
        Debug.Log("UCGameSdk.pay " + amount + " " + accountId + " " + roleInfo + " (not paid)");
    }

    public static void submitExtendData(string type, string data)
    {
        Debug.Log("UCGameSdk.submitExtendData " + type + " " + data);
    }
}
