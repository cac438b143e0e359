/*
 * One entry in the server list: assigning ServerInfo redraws its name and status background, and a
 * null server hides the entry. Awake finds the label and background children when they are not
 * assigned in the inspector. A click stores the chosen server id and name in PlayerPrefs and
 * starts the login coroutine with the saved credentials.
 */
using System;
using System.Text;
using UnityEngine;
using GameServer.ShareModel;

/// <summary>
/// 服务器列表条目
/// </summary>
public class ServerPrefab : MonoBehaviour
{
    /// <summary>
    /// Must be assigned, since OnClick starts the login coroutine on it.
    /// </summary>
    public LoginScript loginScript;
    //服务器模型
    private ServerModel serverInfo;
    /// <summary>
    /// 服务器模型
    /// </summary>
    public ServerModel ServerInfo
    {
        get { return serverInfo; }
        set
        {
            // Setting the server redraws the entry at once, so no separate refresh call is needed.
            serverInfo = value;
            UpdateInfo();
        }
    }
    /// <summary>
    /// 游戏区名字
    /// </summary>
    public UILabel ServerName;
    /// <summary>
    /// 背景
    /// </summary>
    public UISprite background;
    /// <summary>
    /// 是否玩过的服务器
    /// </summary>
    public bool lastServer;

    /// <summary>
    /// Inspector assignments take precedence, and FindChild is only a fallback.
    /// </summary>
    void Awake()
    {
        if (ServerName == null)
        {
            ServerName = transform.FindChild("Label").GetComponent<UILabel>();
        }
        if (background == null)
        {
            background = transform.FindChild("Background").GetComponent<UISprite>();
        }
    }
    void Start()
    {
        UpdateInfo();
    }
    /// <summary>
    /// 更新信息
    /// </summary>
    private void UpdateInfo()
    {
        // A null server hides the entry, and a later assignment shows it again.
        if (ServerInfo == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        if (ServerName != null)
        {
            // Empty parts are dropped, so "A,B" and "A,,B" both display as A[B], while a name
            // without a comma is shown unchanged.
            string[] NameSplit = ServerInfo.ServerName.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (NameSplit.Length >= 2)
            {
                ServerName.text = NameSplit[0] + "[" + NameSplit[1] + "]";
            }
            else
            {
                ServerName.text = ServerInfo.ServerName;
            }
        }
        //增加状态图片
        if (background != null)
        {
            //新区一个图片 火区一个图片 维护一个图片 推荐一个图片
            if (ServerInfo.ServerStatus == ServerStateType.Normal)
            {
                // Normal, Weihu and New each get their own sprite; Tuijian, Baoman and Hot share
                // one; Disable matches no branch and keeps the previous sprite.
                background.spriteName = "ui14_09";
            }
            else if (ServerInfo.ServerStatus == ServerStateType.Weihu)
            {
                background.spriteName = "ui14_11";
            }
            else if (ServerInfo.ServerStatus == ServerStateType.Tuijian)
            {
                background.spriteName = "ui14_12";
            }
            else if (ServerInfo.ServerStatus == ServerStateType.Baoman)
            {
                background.spriteName = "ui14_12";
            }
            else if (ServerInfo.ServerStatus == ServerStateType.New)
            {
                background.spriteName = "ui14_10";
            }
            else if (ServerInfo.ServerStatus == ServerStateType.Hot)
            {
                background.spriteName = "ui14_12";
            }
        }
    }


    void OnClick()
    {
        // The chosen server is saved both in LoginScript and in PlayerPrefs.
        LoginScript.lastServer = ServerInfo;
        PlayerPrefs.SetInt("serverid_gj", ServerInfo.ServerId);
        PlayerPrefs.SetString("servername_gj", ServerInfo.ServerName);
        string loginOpt = "login";
        string currentPkg = AndroidJavaUtil.CurrentPkgName;
        // Any package other than the one compared here logs in with "sdklogin" instead of "login".
        if (currentPkg != "com.jalrivo.hzw.mb")
        {
            loginOpt = "sdklogin";
        }
        // Sends the username and password saved in PlayerPrefs together with this entry's server
        // id.
        StartCoroutine(loginScript.SendLoginMsg(loginOpt, PlayerPrefs.GetString("username_gj"), PlayerPrefs.GetString("password_gj"), true, ServerInfo.ServerId));
    }
}

/// <summary>
/// 服务器状态
/// </summary>
public class ServerStateType
{
    /// <summary>
    /// 禁用
    /// </summary>
    public static readonly int Disable = 0;
    /// <summary>
    /// 正常
    /// </summary>
    public static readonly int Normal = 1;
    /// <summary>
    /// 推荐
    /// </summary>
    public static readonly int Tuijian = 2;
    /// <summary>
    /// 爆满
    /// </summary>
    public static readonly int Baoman = 3;
    /// <summary>
    /// 维护
    /// </summary>
    public static readonly int Weihu = 4;
    /// <summary>
    /// 新
    /// </summary>
    public static readonly int New = 5;
    /// <summary>
    /// 火
    /// </summary>
    public static readonly int Hot = 6;
}
