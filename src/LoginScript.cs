/*
 * Drives the game's start screen. On start it derives two session keys from a bundled byte asset,
 * restores the last chosen server from a local file, and starts one coroutine that checks the game
 * version and another that fetches the server list. SendLoginMsg is the single HTTP path for
 * version checks, registration, password or SDK login and server lists, and it branches on its
 * type string. A successful login decrypts the reply, records the login id and clock offset, and
 * calls ConnectToGameServer; Update then polls that client every frame and sends the first service
 * call once connected. Credentials, the chosen server and payment values live in PlayerPrefs under
 * keys ending in _gj, which the static getters read back.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Net;
using Client;
using System.Linq;
using GameServer.ShareModel;
using System.Collections.Generic;
using GameLib.Zip;
using GameLib.BetterSerialize;
using System.Text;
using System.Security.Cryptography;
using GameLib.GameService;
using GameServer.IService;
using GameLib.Enc;
using System;

/// <summary>
/// MonoBehaviour placed on the login scene. Most of its state is static so that the static SDK
/// entry points (DirectLogin, ConnectToGameServer, the getters) can share it with the instance
/// methods.
/// </summary>
public class LoginScript : MonoBehaviour
{
    #region Static
    /// <summary>
    /// 已经登录通知,如果是重连一类的只发送该通知
    /// </summary>
    public static event System.EventHandler OpenSDKLoginPressed;
    /// <summary>
    /// 直接登陆游戏,这里是当VIVO,OPPO,XIAOMI这类只有一次SDK登陆的地方
    /// </summary>
    public static event System.EventHandler SDKDirectLogin;

    /// <summary>
    /// -1 means a fresh start, and Start then runs the version check. Any other value makes Start
    /// skip straight to the main panel and set it back to -1.
    /// </summary>
    public static int isReconnect = -1;
    /// <summary>
    /// 显示APP游戏支付界面
    /// </summary>
    public static event System.EventHandler SDKPayPage;

    /// <summary>
    /// 是否已封号
    /// </summary>
    public static bool isBan = false;
    /// <summary>
    /// Values for the type argument of SendLoginMsg. Each is placed into the first slot of
    /// URLHelper.LoginURL, and the coroutine compares against the same constants to pick how it
    /// reads the reply.
    /// </summary>
    public const string TYPE_GETGAMEVERSION = "getgameversion";
    public const string TYPE_REGIST = "regist";
    public const string TYPE_LOGIN = "login";
    public const string TYPE_GETSERVERLIST = "getserverlist";
    public const string TYPE_TRYPLAY = "";
    public const string TYPE_SDK_LOGIN = "sdklogin";
    public const string TYPE_SDK_TRYPLAY = "sdktryplay";

    /// <summary>
    /// Progress text that SendLoginMsg updates while checking the version and loading base data.
    /// </summary>
    public UILabel LoadTip;                        //加载显示内容
    public GameObject LoadingPanel;                //更新显示面板
    public GameObject MainPanel;                   //登陆主菜单
    public GameObject LoginPanel;                  //登陆界面
    public GameObject RegistPanel;                 //注册界面
    public GameObject ServerListPanel;             //服务器界面
    public GameObject CreateRolePanel;	           //创建人物面板
    public GameObject PopUp;

    public UIInput loginName;                      //用户名输入框
    public UIInput loginPwd;                       //密码输入框
    public UIInput registName;                     //注册用户名输入框
    public UIInput registPwd1;                     //密码输入框
    public UIInput registPwd2;                     //重复密码输入框
    public UILabel UserName;			           //用户名文本
    public GameObject ServerObj;                   //服务器对象    

    /// <summary>
    /// 上次登陆服务器对像
    /// </summary>
    public static ServerModel lastServer = null;

    public UILabel lastServerName;                 //上次登陆服务器名称
    public UILabel GameVersion;                     //版本号

    /// <summary>
    /// Shows short toast messages for validation errors, login results and network failures.
    /// </summary>
    public ShowMessage showMessage;        //提示框对象
    /// <summary>
    /// Server being entered. It is set only on the password-login path in SendLoginMsg, just before
    /// ConnectToGameServer.
    /// </summary>
    public static ServerModel serverObject;        //当前服务器对像
    #endregion

    #region Main

    /// <summary>
    /// Makes sure a connection-failure or verify-failure popup opens only once. A later
    /// ConnectingServer status sets it back to false.
    /// </summary>
    private bool isShow = false;
    /// <summary>
    /// Makes sure role registration and the first service call run only once after ConnectedServer.
    /// Nothing in this class sets it back to false.
    /// </summary>
    private bool isSend = false;
    /// <summary>
    /// Bundled asset whose raw bytes seed both session keys in Start.
    /// </summary>
    public TextAsset KPlan;

    /// <summary>
    /// 战斗场景加载数据收集进度
    /// 0->用户登陆验验
    /// 1->加载地图加载怪物
    /// 2->加载数据
    /// 3->进入战斗
    /// </summary>
    public static int progressInt = 0;
    /// <summary>
    /// 完成登陆
    /// </summary>
    public static bool isFinishLogin = false;


    public static System.Action<string> OnChongQian;

    /// <summary>
    /// Reads the whole saved server file into memory, or returns null when the file is absent. The
    /// file holds the serialized ServerModel that ConnectToGameServer and the server-list branch
    /// write, so it can be given straight to Serialization.DeserializeFrom&lt;ServerModel&gt;.
    /// </summary>
    public static byte[] LastServerInfo()
    {
        string filepath = Application.persistentDataPath + "/LastServerInfo_GJ.txt";
        if (File.Exists(filepath))
        {
            using (FileStream fs = new FileStream(filepath, FileMode.OpenOrCreate, FileAccess.Read))
            {
                int len = (int)fs.Length;
                byte[] bytes = new byte[len];
                fs.Read(bytes, 0, len);
                return bytes;
            }
        }
        return null;
    }

    void Start()
    {
        // The SDK is set up before URLHelper.Setup, and only when the running package name matches
        // URLHelper.UCPkgName.
        string pkgName = AndroidJavaUtil.CurrentPkgName;
        if (pkgName == URLHelper.UCPkgName)
        {
            //UC初始化
            UCGameSdk.setLogLevel(UCConfig.logLevel);
            UCGameSdk.setOrientation(UCConfig.orientation);
            UCGameSdk.setLoginUISwitch(UCConfig.loginUISwitch);
            URLHelper.labelText += "\n UCGameSdk.initSDK ";
            UCGameSdk.initSDK(UCConfig.debugMode, UCConfig.logLevel, UCConfig.cpid, UCConfig.gameid, UCConfig.serverid, UCConfig.servername, UCConfig.enablePayHistory, UCConfig.enableLogout);
        }

        
        //初始化URL
        URLHelper.Setup();

        // Key derivation. Each slot starts at zero, except that the asset length seeds game slot 0
        // and login slot 5. Byte x feeds slot x mod 6. For example, a byte of 3 at index 0 adds
        // 6<<3 = 48 to game slot 0 and subtracts 6<<1 = 12 from login slot 0, and the byte at
        // index 6 lands in slot 0 again. Ulong arithmetic wraps instead of failing.
        byte[] ps = KPlan.bytes;
        Env.KeyWithGameServer = new ulong[6];
        Env.KeyWithLoginServer = new ulong[6];
        Env.KeyWithGameServer[0] = (ulong)ps.Length;
        Env.KeyWithLoginServer[5] = (ulong)ps.Length;
        int i = 0;
        for (int x = 0; x < ps.Length; x++)
        {
            // The & 0x3F keeps the shift count within 0 to 63, and the doubled byte value is what
            // gets shifted.
            Env.KeyWithGameServer[i] += ((ulong)ps[x] + (ulong)ps[x]) << (ps[x] & 0x3F);
            Env.KeyWithLoginServer[i] -= ((ulong)ps[x] + (ulong)ps[x]) << ((ps[x] >> 1) & 0x3F);
            i++;
            if (i == 6)
            {
                i = 0;
            }
        }
        // Fixed offsets are added after the byte loop, so both the asset contents and these
        // constants decide the final keys.
        Env.KeyWithGameServer[0] += 719097311121485176;
        Env.KeyWithGameServer[1] += 741597210361639995;
        Env.KeyWithGameServer[2] += 7877683406932259632;
        Env.KeyWithGameServer[3] += 18439976327183255877;
        Env.KeyWithGameServer[4] += 705186657847486930;
        Env.KeyWithGameServer[5] += 3015336316486331655;

        Env.KeyWithLoginServer[0] += 8287578827515012615;
        Env.KeyWithLoginServer[1] += 10829955325681438900;
        Env.KeyWithLoginServer[2] += 5381044323242901120;
        Env.KeyWithLoginServer[3] += 8181505529773210688;
        Env.KeyWithLoginServer[4] += 15871379913527337608;
        Env.KeyWithLoginServer[5] += 2366161271407338685;

        // The login-server cipher must exist before any login reply comes in, because the 48-byte
        // branch of SendLoginMsg decrypts with it.
        Env.EncWithLoginServer = new FastEncrypt(Env.KeyWithLoginServer);
        int LastReadLen = 0;
        // Restores the server picked last time. lastServer stays null on first launch, and
        // OnEnterGame then opens the server list instead of logging in.
        byte[] bytes = LastServerInfo();
        if (bytes != null)
        {
            lastServer = Serialization.DeserializeFrom<ServerModel>(bytes, 0, out LastReadLen);
        }
        else
        {
            lastServer = null;
        }

        // A fresh start goes through the version check, which moves the loading panel forward. A
        // reconnect hides the loading panel at once.
        if (isReconnect == -1)
        {
            StartCoroutine(SendLoginMsg(TYPE_GETGAMEVERSION, string.Empty, string.Empty));
        }
        else
        {
            LoadingPanel.SetActive(false);
            OpenMainPanel();
            isReconnect = -1;
        }

        //获取服务器列表
        StartCoroutine(SendLoginMsg(TYPE_GETSERVERLIST, string.Empty, string.Empty));

        //判断用户是否保存用户名，如果保存则直接填充
        string str = PlayerPrefs.GetString("username_gj");
        // A saved name that fails UserName_Reg is not put into the login field.
        if (!string.IsNullOrEmpty(str) && UserName_Reg(str))
        {
            loginName.value = str;
        }
    }


    /// <summary>
    /// Run advances the game client once per frame, and the status it returns drives the loading
    /// indicator and popups.
    /// </summary>
    void Update()
    {
        if (Client.Env.TheU3DClient != null)
        {
            ClientStatus st = Env.TheU3DClient.Run();
            switch (st)
            {
                case ClientStatus.InitedNull:
                    break;
                case ClientStatus.ConnectingServer:
                    {
                        LoadingController.WaitData(true);
                        isShow = false;
                    }
                    break;
                // Both failure popups return to the main panel when closed. isShow stops them
                // reopening every frame while the status stays the same.
                case ClientStatus.CantConnectServer:
                    {
                        if (!isShow)
                        {
                            PopUp.GetComponent<PopUpController>().Open("服务器拥堵，请稍后再尝试", OpenMainPanel, true);
                            LoadingController.WaitData(false);
                            isShow = true;
                        }
                    }
                    break;
                case ClientStatus.VerifyFailed:
                    {
                        if (!isShow)
                        {
                            PopUp.GetComponent<PopUpController>().Open("登录验证信息错误", OpenMainPanel, true);
                            LoadingController.WaitData(false);
                            isShow = true;
                        }
                    }
                    break;
                // Runs once: the role data is registered before the first service call, so replies
                // to that call find it in place.
                case ClientStatus.ConnectedServer:
                    {
                        if (!isSend)
                        {
                            isSend = true;
                            LoadingController.WaitData(false);
                            //生成角色静态类数据
                            GameRoleData.RoleData.Register();

                            //数据都自动登陆情况下发送验证信息
                            Env.TheU3DClient.BeginInvokeServiceService(0);
                        }
                    }
                    break;
            }
        }
        // Refreshes the main panel labels each frame while it is visible.
        if (MainPanel.activeInHierarchy)
        {
            //更新上次登陆服务器
            if (lastServer != null)
            {
                // A server name with two comma-separated parts is shown as "first[second]", for
                // example "Alpha,S1" becomes "Alpha[S1]". A name with no comma gets the
                // maintenance marker added when the status is Weihu.
                string[] mingzi = lastServer.ServerName.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (mingzi.Length >= 2)
                {
                    lastServerName.text = mingzi[0] + "[" + mingzi[1] + "]";
                }
                else
                {
                    lastServerName.text = lastServer.ServerName + (lastServer.ServerStatus == ServerStateType.Weihu ? "(维护)" : string.Empty);
                }
            }

            //更新用户列表
            if (UserName_Reg(PlayerPrefs.GetString("username_gj")))
            {
                UserName.text = PlayerPrefs.GetString("username_gj");
            }
            else
            {
                if (PlayerPrefs.HasKey("userid_gj"))
                {
                    UserName.text = "游客" + PlayerPrefs.GetString("userid_gj");
                }
                else
                {
                    UserName.text = "没有登录";
                }
            }
        }

        GameVersion.text = PlayerPrefs.GetString("gameversion_gj");

        // The version branch of SendLoginMsg raises progressInt. When it goes past 1 the loading
        // screen is swapped for the main panel and the counter is set back to 0.
        if (progressInt > 1)
        {
            URLHelper.labelText += "\n finish";
            ShowMainPanel();
            progressInt = 0;
        }
        
    }



    /// <summary>
    /// Closes the game client and clears the static field, so a later ConnectToGameServer builds a
    /// new one.
    /// </summary>
    void OnApplicationQuit()
    {
        if (Env.TheU3DClient != null)
        {
            Env.TheU3DClient.Close();
            Env.TheU3DClient = null;
        }
    }
    #endregion

    #region 发送登陆和注册请求
    /// <summary>
    /// Sends one request to the login service and handles its reply according to type. isEnterGame
    /// makes a login go on to connect, and makes a server-list request show the picker. serverid
    /// fills the fourth URL slot.
    /// </summary>
    public IEnumerator SendLoginMsg(string type, string userName, string userPwd, bool isEnterGame = false, int serverid = 0)
    {
        string publicid = "0";
        // The name and password are percent-escaped, and a new GUID is appended so that no two
        // request URLs are the same.
        string URL = string.Format(URLHelper.LoginURL, type, Uri.EscapeDataString(userName), Uri.EscapeDataString(userPwd), serverid, publicid) + "&guid=" + System.Guid.NewGuid();
        URL = URL.Replace("@", "%40");
        // Copy of the URL for logs, with the password replaced by asterisks and the values left
        // unescaped.
        string logURL = string.Format(URLHelper.LoginURL, type, userName, "******", serverid, publicid);
        URLHelper.labelText += "\n" + logURL;
        Debug.Log(logURL);
        if (type == TYPE_GETGAMEVERSION)
        {
            LoadTip.text = "正在检查更新...";
        }
        // Yielding on the WWW object pauses the coroutine until the response or an error arrives.
        WWW instance = new WWW(URL);
        yield return instance;
        if (instance.error == null)
        {
            #region 获取游戏版本
            if (type == TYPE_GETGAMEVERSION)
            {
                yield return new WaitForSeconds(0.1f);
                // If the version reply cannot be deserialized, the message and the raw body are
                // logged and the local version is used instead. That makes the versions equal, so
                // the bundled base data is loaded.
                GameModel gameModel = null;
                try
                {
                    int LastReadLen = 0;
                    gameModel = Serialization.DeserializeFrom<GameModel>(instance.bytes, 0, out LastReadLen);
                    LoadTip.text = "更新检查完成" + gameModel.GameVersion;
                    URLHelper.labelText += "    " + gameModel.GameVersion; 
                }
                catch (Exception e)
                {
                    URLHelper.labelText += "\n" + e.Message;
                    URLHelper.labelText += "\n" + Encoding.UTF8.GetString(instance.bytes, 0, instance.bytes.Length);
                }
                if (gameModel == null)
                {
                    gameModel = new GameModel() { GameVersion = Env.LocalGameVersion };
                }

                bool isDownLoad = false;

                //无需更新
                if (isDownLoad)
                {
                }
                else if ((Env.LocalGameVersion == gameModel.GameVersion
                    || int.Parse(Env.LocalGameVersion.Split('.')[0]) > int.Parse(gameModel.GameVersion.Split('.')[0])))
                {
                    LoadTip.text = "读取配置文件...";
                    yield return new WaitForSeconds(0.1f);
                    // The bundled file is read through WWW because the streaming-assets path may
                    // not be a plain file path on every platform.
                    string filePath = Application.streamingAssetsPath + "/TTGL_BaseData.data";

                    byte[] zipBytes = null;
                    WWW bd = new WWW(filePath);
                    yield return bd;
                    zipBytes = bd.bytes;

                    //解压BaseData.data
                    byte[] byteArray = null;
                    // The base data is stored compressed: decompress first, then deserialize into
                    // the global GameBaseData.
                    ZipHelper.Decompress(zipBytes, out byteArray);
                    int len;
                    GameBaseData.baseDatas = Serialization.DeserializeFrom<BaseData>(byteArray, 0, out len);
                    PlayerPrefs.SetString("gameversion_gj", gameModel.GameVersion);
                }
                else
                {
                    #region 更新客户端
                    bool NewVersion = false;
                    // The stored version is used when present. Its major number is raised to at
                    // least the built-in local major before comparing with the server.
                    string strVersion = PlayerPrefs.HasKey("gameversion_gj") ? PlayerPrefs.GetString("gameversion_gj") : Env.LocalGameVersion;
                    int localClientV = Convert.ToInt32(strVersion.Split('.')[0]);
                    if (localClientV < Convert.ToInt32(Env.LocalGameVersion.Split('.')[0]))
                    {
                        localClientV = Convert.ToInt32(Env.LocalGameVersion.Split('.')[0]);
                    }
                    int newClientV = Convert.ToInt32(gameModel.GameVersion.Split('.')[0]);
                    // Different major numbers stop here: a newer server major asks for a store
                    // download, and an older one asks the player to wait. For example, stored 2
                    // against server 3 asks for a new client.
                    if (localClientV < newClientV)
                    {
                        PopUp.GetComponent<PopUpController>().Open("客户端有新版本，请前往商城重新下载。" + System.Environment.NewLine + "下载前请确认商城中的版本号第一个数字为" + newClientV, GotoDownLoad, true);
                        NewVersion = true;
                    }
                    else if (localClientV > newClientV)
                    {
                        PopUp.GetComponent<PopUpController>().Open("客户端已是最新版,请等待服务器重启,稍后再登录游戏", GotoNull, true);
                        NewVersion = true;
                    }
                    if (NewVersion)
                    {
                        yield break;
                    }
                    #endregion

                    Env.BaseDataFilePath = Application.persistentDataPath + "/TTGL_BaseData.data";
                    FileInfo fileDown = new FileInfo(Env.BaseDataFilePath);
                    bool isLoaded = false;
                    // Same major but a different version, such as local "2.1" against server
                    // "2.3": the data file is downloaded again when the server version differs
                    // from the stored one or the file is missing.
                    if (isDownLoad || gameModel.GameVersion != strVersion || !fileDown.Exists)
                    {
                        LoadTip.text = "正在更新文件...";
                        yield return new WaitForSeconds(0.1f);
                        {
                            URLHelper.labelText += "\n start down basedata," + progressInt;
                            WWW download = new WWW(gameModel.FtpAddress);
                            yield return download;
                            LoadTip.text = "下载完成...";
                            URLHelper.labelText += "\n finish down basedata," + progressInt;
                            if (download.error == null)
                            {
                                byte[] downloadBytes = download.bytes;
                                Debug.Log(fileDown.FullName);
                                // FileMode.Create overwrites any earlier copy, so the persistent
                                // file always holds the last downloaded data.
                                using (FileStream fs = new FileStream(fileDown.FullName, FileMode.Create))
                                {
                                    fs.Write(downloadBytes, 0, downloadBytes.Length);
                                    fs.Close();
                                }
                                //解压BaseData.data
                                byte[] byteArray = null;
                                ZipHelper.Decompress(downloadBytes, out byteArray);
                                int len;
                                GameBaseData.baseDatas = Serialization.DeserializeFrom<BaseData>(byteArray, 0, out len);
                                URLHelper.labelText += "\n basedata serialization," + progressInt;
                                // The new version is stored only after a successful download, so a
                                // failed download triggers another download on the next launch.
                                PlayerPrefs.SetString("gameversion_gj", gameModel.GameVersion);
                                isLoaded = true;

                            }
                            else
                            {
                                showMessage.Show("更新失败!");
                            }
                        }
                    }

                    // Falls back to the copy already on disk when nothing was downloaded and no
                    // base data is loaded. A missing file ends the coroutine with the failure
                    // text.
                    if (!isLoaded && GameBaseData.BaseDatas == null)
                    {
                        LoadTip.text = "读取配置文件...";
                        yield return new WaitForSeconds(0.1f);
                        byte[] bytes = SaveAndLoad.LoadData(Env.BaseDataFilePath);
                        if (bytes != null)
                        {
                            //如果文件已压缩 解压BaseData.data
                            byte[] byteArray = null;
                            ZipHelper.Decompress(bytes, out byteArray);
                            int len;
                            GameBaseData.baseDatas = Serialization.DeserializeFrom<BaseData>(byteArray, 0, out len);
                        }
                        else
                        {
                            LoadTip.text = "更新失败!";
                            yield break;
                        }
                    }
                }
                LoadTip.text = "进入游戏...";
                yield return new WaitForSeconds(1.0f); //等待时间过长,暂时改为1秒
                URLHelper.labelText += "\n BaseDataDone," + progressInt;
                // A package matching URLHelper.HUAWEIPkgName jumps straight to 2, so Update shows
                // the main panel on the next frame. Other packages add one, so they reach the
                // threshold only once progressInt is raised again.
                string pkgName = AndroidJavaUtil.CurrentPkgName;
                if (pkgName == URLHelper.HUAWEIPkgName)
                {
                    progressInt = 2;
                }
                else if (pkgName == URLHelper.UCPkgName)
                {
                    progressInt++;
                }
                else
                {
                    progressInt++;
                }
            }
            #endregion
            #region  验证登陆
            else if (type == TYPE_LOGIN || type == TYPE_SDK_LOGIN)
            {
                byte[] loginResult = instance.bytes;
                // The reply's length picks the outcome: 4 bytes means a plain login success, 48
                // bytes is an encrypted ticket, and anything else is shown as an error message.
                if (loginResult != null && loginResult.Length == 4)
                {
                    //设置今天登陆的用户名
                    PlayerPrefs.SetString("uid_gj", userName);
                    PlayerPrefs.SetString("username_gj", userName);
                    PlayerPrefs.SetString("password_gj", userPwd);
                    showMessage.Show("登陆成功");
                    OpenMainPanel();
                }
                else if (loginResult != null && loginResult.Length == 48)
                {
                    //检查返回的数据是否合法
                    Env.EncWithLoginServer.Decrypt(loginResult, 0, 48, Env.KeyWithLoginServer[0]);
                    Env.LoginMessage = loginResult;
                    BytesReader br = new BytesReader(32, 1024, loginResult);
                    Env.LoginID = br.ReadInt64();
                    // The clock offset is server time minus local time, so adding it to
                    // DateTime.Now estimates the login server's clock.
                    DateTime serverNowDT = br.ReadDateTime();
                    Env.TheSubTimeWithLoginServer = serverNowDT - DateTime.Now;

                    PlayerPrefs.SetString("uid_gj", userName);
                    PlayerPrefs.SetString("username_gj", userName);
                    PlayerPrefs.SetString("password_gj", userPwd);

                    // Only an enter-game login with a known last server saves the server choice
                    // and connects. Other logins only store the credentials.
                    if (isEnterGame && lastServer != null)
                    {
                        PlayerPrefs.SetInt("serverid_gj", lastServer.ServerId);
                        PlayerPrefs.SetString("servername_gj", lastServer.ServerName);
                        serverObject = lastServer;
                        //验证通过进入游戏
                        ConnectToGameServer(lastServer);
                    }
                }
                else
                {
                    showMessage.Show(System.Text.Encoding.UTF8.GetString(instance.bytes, 0, instance.bytes.Length));
                    PopUp.SetActive(false);
                    OpenMainPanel();
                }
            }
            #endregion
            #region 注册
            else if (type == TYPE_REGIST)
            {
                // Registration succeeds only when the body equals this fixed string. Any other
                // body is shown to the player as the error text.
                if (System.Text.Encoding.UTF8.GetString(instance.bytes, 0, instance.bytes.Length) == "123456")
                {
                    // Copies the new account into the login form, so the login panel opens already
                    // filled in.
                    loginName.value = registName.value;
                    loginPwd.value = registPwd1.value;
                    loginName.value = registName.value;
                    loginPwd.value = registPwd1.value;
                    showMessage.Show("注册成功");
                    ShowLoginPanel();
                }
                else
                {
                    showMessage.Show(System.Text.Encoding.UTF8.GetString(instance.bytes, 0, instance.bytes.Length));
                }
            }
            #endregion
            #region 取服务器列表
            else if (type == TYPE_GETSERVERLIST)
            {
                List<ServerModel> ServerList = null;
                int LastReadLen = 0;
                ServerList = Serialization.DeserializeFrom<List<ServerModel>>(instance.bytes, 0, out LastReadLen);
                
                // Sorts by ServerOrder. OrderBy is stable, so servers with the same order keep the
                // order they had in the reply.
                ServerList = ServerList.OrderBy(c => c.ServerOrder).ToList();
                if (isEnterGame)
                {
                    #region 显示服务器面板
                    // Picker mode: Disable servers are skipped, and every other entry gets a list
                    // row. The NewServer slot ends up showing the last New server in sort order.
                    OpenServerPanel();
                    if (ServerList.Count > 0)
                    {
                        if (lastServer != null)
                        {
                            ServerListPanel.transform.FindChild("MyServers/LastServer").GetComponent<ServerPrefab>().ServerInfo = lastServer;
                        }
                        for (int i = 0; i < ServerList.Count; i++)
                        {
                            if (ServerList[i].ServerStatus == ServerStateType.Disable)
                            {
                                continue;
                            }
                            CreateServerObj(ServerList[i], ServerListPanel.transform.FindChild("ServerList"));
                            if (ServerList[i].ServerStatus == ServerStateType.New)
                            {
                                ServerListPanel.transform.FindChild("MyServers/NewServer").GetComponent<ServerPrefab>().ServerInfo = ServerList[i];
                            }
                        }
                    }
                    #endregion
                }
                else    //后台获取服务器列表
                {
                    // Background mode. With no saved server, the first Tuijian server becomes the
                    // default and is written to the save file. If there is none, lastServer stays
                    // null.
                    if (lastServer == null)
                    {
                        //服务器列表为空时间候首次登陆，默认选择推荐服务器
                        byte[] responseBytes = null;
                        lastServer = ServerList.Find(c => c.ServerStatus == ServerStateType.Tuijian);
                        if (lastServer != null)
                        {
                            Serialization.SerializeTo(lastServer, ref responseBytes, 0);
                            using (FileStream fs = new FileStream(Application.persistentDataPath + "/LastServerInfo_GJ.txt", FileMode.Create))
                            {
                                fs.Write(responseBytes, 0, responseBytes.Length);
                                fs.Close();
                            }
                        }
                    }
                    else
                    {
                        // The lambda reads lastServer while Find is still running, before the
                        // field is reassigned, so it compares against the old id. If that server
                        // is gone, the first Tuijian server replaces it in memory only.
                        lastServer = ServerList.Find(c => c.ServerId == lastServer.ServerId);
                        //如果该服务器被删除，默认选择推荐服务器
                        if (lastServer == null)
                        {
                            lastServer = ServerList.Find(c => c.ServerStatus == ServerStateType.Tuijian);
                        }
                    }
                }
            }
            #endregion
        }
        else
        {
            showMessage.Show("网络连接失败!");
        }
    }
    void GotoDownLoad()
    {
    }
    void GotoNull()
    {
    }
    #endregion

    #region UI 操作
    /// <summary>
    /// Adds one row for a server under ParentPanel. Nothing is added if a row with the same
    /// ServerId already exists, so repeated list requests do not create duplicates.
    /// </summary>
    void CreateServerObj(ServerModel serverInfo, Transform ParentPanel, bool isLastServer = false)
    {
        ServerPrefab[] childs = ParentPanel.GetComponentsInChildren<ServerPrefab>();
        if (childs.FirstOrDefault(c => c.ServerInfo.ServerId == serverInfo.ServerId) != null)
        {
            return;
        }
        GameObject obj = Instantiate(ServerObj, new Vector3(1, 1, 1), Quaternion.identity) as GameObject;
        obj.GetComponent<ServerPrefab>().ServerInfo = serverInfo;
        obj.GetComponent<ServerPrefab>().lastServer = isLastServer;
        obj.GetComponent<ServerPrefab>().loginScript = this;
        // The name is ServerOrder padded to five digits, for example 12 becomes "00012". Text
        // order then matches numeric order for orders from 0 to 99999.
        obj.name = serverInfo.ServerOrder.ToString().PadLeft(5, '0');
        // After parenting, scale is reset to 1 and z set to -5 in local space, and the grid is
        // repositioned to lay out the new row.
        obj.transform.parent = ParentPanel;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, -5.0f);
        ParentPanel.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// 显示新人物创建人物界面
    /// </summary>
    public void OpenCreateRole()
    {
        CreateRolePanel.SetActive(true);
        MainPanel.SetActive(false);
        LoginPanel.SetActive(false);
        RegistPanel.SetActive(false);
        ServerListPanel.SetActive(false);
        LoadingPanel.SetActive(false);
    }

    /// <summary>
    /// 显示登陆主界面
    /// </summary>
    void OpenMainPanel()
    {
        MainPanel.SetActive(true);
        LoginPanel.SetActive(false);
        RegistPanel.SetActive(false);
        ServerListPanel.SetActive(false);
        LoadingPanel.SetActive(false);
    }

    /// <summary>
    /// Only a package matching URLHelper.HUAWEIPkgName uses the built-in login form. A
    /// URLHelper.UCPkgName package opens the SDK login and its floating button instead.
    /// </summary>
    void OpenLoginPanel()
    {
        string pkgName = AndroidJavaUtil.CurrentPkgName;
        if (pkgName == URLHelper.HUAWEIPkgName)
        {
            ShowLoginPanel();
        }
        else if (pkgName == URLHelper.UCPkgName)
        {
            UCGameSdk.login(false, string.Empty);
            UCGameSdk.createFloatButton();
        }
        else
        {
        }      

    }

    /// <summary>
    /// 打开注册界面
    /// </summary>
    void OpenRegistPanel()
    {
        MainPanel.SetActive(false);
        LoginPanel.SetActive(false);
        RegistPanel.SetActive(true);
        ServerListPanel.SetActive(false);
        LoadingPanel.SetActive(false);
    }

    /// <summary>
    /// 打开服务器列表界面
    /// </summary>
    void OpenServerPanel()
    {
        MainPanel.SetActive(false);
        MainPanel.SetActive(false);
        LoginPanel.SetActive(false);
        RegistPanel.SetActive(false);
        ServerListPanel.SetActive(true);
        LoadingPanel.SetActive(false);
    }


    /// <summary>
    /// 点击登陆游戏
    /// </summary>
    void OnClickLogin()
    {
        if (!UserName_Reg(loginName.value))
        {
            showMessage.Show("账号为4-20位数字与字母的组合.");
            return;
        }
        if (loginPwd.value == string.Empty)
        {
            showMessage.Show("请输入密码!");
            return;
        }
        // The saved credentials are written only when the reply reports success, in SendLoginMsg.
        StartCoroutine(SendLoginMsg(TYPE_LOGIN, loginName.value, loginPwd.value));

    }
    /// <summary>
    /// 点击新用户注册
    /// </summary>
    void OnClickRegist()
    {
        // The checks run in order (name rule, password rule, then match), and the first failure
        // shows its message and stops.
        if (!UserName_Reg(registName.value))
        {
            showMessage.Show("账号为4-20位数字与字母的组合!");
            return;
        }
        if (!UserPwd_Reg(registPwd1.value))
        {
            showMessage.Show("密码必须为6-20位数字与字母的组合!");
            return;
        }
        if (registPwd1.value != registPwd2.value)
        {
            showMessage.Show("两次密码不正确,请重新输入!");
            return;
        }

        StartCoroutine(SendLoginMsg(TYPE_REGIST, registName.value, registPwd1.value));
    }
    /// <summary>
    /// 请求服务器列表
    /// </summary>
    void ServerListRequest()
    {

        // Passing true opens the server picker when the list arrives. progressInt is cleared so
        // that the version-progress check in Update does not switch panels at the same time.
        StartCoroutine(SendLoginMsg(TYPE_GETSERVERLIST, string.Empty, string.Empty, true));

        progressInt = 0;
    }
    /// <summary>
    /// 开游戏
    /// </summary>
    public void OnEnterGame()
    {
        //未登陆用户则打开登陆界面
        if ((!PlayerPrefs.HasKey("username_gj") || !PlayerPrefs.HasKey("password_gj"))
            && (PlayerPrefs.GetString("username_gj") == string.Empty || PlayerPrefs.GetString("password_gj") == string.Empty))
        {
            showMessage.Show("请先登录!");
            string pkgName = AndroidJavaUtil.CurrentPkgName;
            if (pkgName == URLHelper.UCPkgName)
            {
                UCGameSdk.login(false, string.Empty);
                UCGameSdk.createFloatButton();
            }
            else
            {
                ShowLoginPanel();
            }
            return;
        }
        //没有选择上次服务器，弹出服务器列表进行登陆
        if (lastServer == null)
        {
            ServerListRequest();
            return;
        }
        LoadingPanel.SetActive(true);
        LoadTip.text = "正在登陆...";
        MainPanel.SetActive(false);
        string pkgName2 = AndroidJavaUtil.CurrentPkgName;
        //暂时对华为保持登陆不变
        if (pkgName2 == URLHelper.HUAWEIPkgName)
        {
            StartCoroutine(SendLoginMsg(TYPE_LOGIN, PlayerPrefs.GetString("username_gj"), PlayerPrefs.GetString("password_gj"), true, lastServer.ServerId));
        }
        else
        {
            DirectLogin(lastServer);
        }
    }



    /// <summary>
    /// 显示登陆界面
    /// </summary>	
    void ShowLoginPanel()
    {
        MainPanel.SetActive(false);
        LoginPanel.SetActive(true);
        RegistPanel.SetActive(false);
        ServerListPanel.SetActive(false);
        LoadingPanel.SetActive(false);
    }

    /// <summary>
    /// 显示登陆主界面
    /// </summary>
    void ShowMainPanel()
    {
        MainPanel.SetActive(true);
        LoginPanel.SetActive(false);
        RegistPanel.SetActive(false);
        ServerListPanel.SetActive(false);
        LoadingPanel.SetActive(false);
    }

    /// <summary>
    /// 检查用户名
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    static public bool UserName_Reg(string str)
    {
        // Only length and spaces are tested. For example, "abc" fails on length, "ab cd" fails on
        // the space, and "abcd" passes.
        if (str.IndexOf(" ") > 0 || str == string.Empty || str.Length < 4 || str.Length > 20 || str.IndexOf(" ") >= 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 检查密码是否合法
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    static public bool UserPwd_Reg(string str)
    {
        // Same rule as UserName_Reg, with a minimum length of 6. For example, "abc12" fails and
        // "abc123" passes.
        if (str.IndexOf(" ") > 0 || str == string.Empty || str.Length < 6 || str.Length > 20 || str.IndexOf(" ") >= 0)
        {
            return false;
        }
        return true;
    }

    #endregion

    /// <summary>
    /// Starts a fresh GameRoleData and connects the shared game client to the server's TCP address.
    /// The client is created with the game-server key only when none exists, and Env.ServerID is
    /// set only then. Afterwards the server is saved as the last one for the next Start.
    /// </summary>
    public static void ConnectToGameServer(ServerModel serverInfo)
    {
        GameRoleData.roleData = new GameRoleData();

        if (Env.TheU3DClient == null)
        {
            Env.TheU3DClient = new GameLib.GameService.Client<IServerService, Client.IClientService>(307200, 2048, 10000, 4096, Env.KeyWithGameServer, true);
            Env.ServerID = serverInfo.ServerId;
        }
        {
            // The same endpoint is passed twice. IPAddress.Parse and int.Parse throw if the server
            // entry has a malformed IP or port.
            Env.TheU3DClient.ConnectTo(new IPEndPoint(IPAddress.Parse(serverInfo.tcp_server_ip), int.Parse(serverInfo.tcp_server_port)),
               new IPEndPoint(IPAddress.Parse(serverInfo.tcp_server_ip), int.Parse(serverInfo.tcp_server_port)),
               Env.OnSendLoginInfo,
               Env.OnReportInfo);
        }

        byte[] responseBytes = null;
        // Writes the same serialized form that LastServerInfo reads back.
        Serialization.SerializeTo(serverInfo, ref responseBytes, 0);
        using (FileStream fs = new FileStream(Application.persistentDataPath + "/LastServerInfo_GJ.txt", FileMode.Create))
        {
            fs.Write(responseBytes, 0, responseBytes.Length);
            fs.Close();
        }
    }

    /// <summary>
    /// 存储SDK登陆返回的数据
    /// </summary>
    public static void SDKLoginGame(string uid, string password, string token, string isTry)
    {
        PlayerPrefs.SetString("token_gj", token);
        PlayerPrefs.SetString("uid_gj", uid);
        PlayerPrefs.SetString("username_gj", uid);
        PlayerPrefs.SetString("password_gj", password);
        PlayerPrefs.SetString("try_gj", isTry);
    }

    public static void SDKShowUserName(string username)
    {
        // An empty name sets the try-play flag. A non-empty name is written to password_gj, which
        // LoginToGame later sends as the password.
        if (string.IsNullOrEmpty(username))
        {
            PlayerPrefs.SetString("try_gj", "1"); //设成试玩状态
        }
        else
        {
            //非试玩状态下 游戏角色名
            PlayerPrefs.SetString("password_gj", username);
        }
    }

    /// <summary>
    /// Static entry point: saves the chosen server to PlayerPrefs, then finds the LoginScript in
    /// the scene to start the coroutine, since a static method cannot start one itself.
    /// </summary>
    public static void DirectLogin(ServerModel serverInfo)
    {
        ShowJuHua();
        PlayerPrefs.SetInt("serverid_gj", serverInfo.ServerId);
        PlayerPrefs.SetString("servername_gj", serverInfo.ServerName);
        LoginScript script = GameObject.FindObjectOfType(typeof(LoginScript)) as LoginScript;
        script.LoginToGame();
    }

    /// <summary>
    /// With a stored server id it sends an SDK login that goes on into the game. Without one it
    /// opens the server picker.
    /// </summary>
    public void LoginToGame()
    {
        EndJuHua();
        if (PlayerPrefs.HasKey("serverid_gj"))
        {
            StartCoroutine(SendLoginMsg(TYPE_SDK_LOGIN, PlayerPrefs.GetString("uid_gj"), PlayerPrefs.GetString("password_gj"), true, PlayerPrefs.GetInt("serverid_gj")));
        }
        else
        {
            ServerListRequest();
        }
    }

    /**************************************SDK回调方法***********************************************/

    /// <summary>
    ///服务器ID
    /// </summary>
    /// <returns></returns>
    public static int GetServerID()
    {
        // GetInt returns 0 when the key was never set, as happens before any server has been
        // chosen.
        return PlayerPrefs.GetInt("serverid_gj");
    }

    /// <summary>
    /// SDK返回的服务器名称
    /// </summary>
    /// <returns></returns>
    public static string GetServerName()
    {
        return PlayerPrefs.GetString("servername_gj");
    }

    /// <summary>
    /// SDK返回的令牌
    /// </summary>
    /// <returns></returns>
    public static string GetToken()
    {
        return PlayerPrefs.GetString("token_gj");
    }

    /// <summary>
    ///SDK返回的游戏帐户ID
    /// </summary>
    /// <returns></returns>
    public static string GetUid()
    {
        return PlayerPrefs.GetString("uid_gj");
    }

    /// <summary>
    ///SDK返回的游戏帐户ID
    /// </summary>
    /// <returns></returns>
    public static string GetUsername()
    {
        return PlayerPrefs.GetString("username_gj");
    }

    /// <summary>
    /// 玩家选定了充值金额,SDK返回到这个接口.
    /// 此接口会弹出支付界面, 玩家输入另外信息后, 直接充值. 支付成功后，客用户端就能收到充值道具.
    /// </summary>
    public static int GetPrice()
    {
        return PlayerPrefs.GetInt("chongzhi_price_gj");
    }

    /// <summary>
    /// 商品列表中的ID
    /// </summary>
    /// <returns></returns>
    public static int GetStoreItemID()
    {
        return PlayerPrefs.GetInt("chongzhi_store_item_id_gj");
    }

    /// <summary>
    /// 当前登陆返回的用户ID
    /// </summary>
    /// <returns></returns>
    public static string GetLoginID()
    {
        // Needs role data that is already loaded. It throws if RoleData, roleInfo or Sys_User is
        // still null.
        return GameRoleData.RoleData.roleInfo.Sys_User.su_user_id.ToString();
    }

    /// <summary>
    /// 这里编写支付流程
    /// </summary>
    public static void ShowSDKPayPage()
    {
        // The payment flow depends on the package name. The price and item id come from
        // PlayerPrefs keys that must be set before this is called.
        string pkgName = AndroidJavaUtil.CurrentPkgName;
        
        if (pkgName == URLHelper.HUAWEIPkgName)
        {
            long userLoginID = Client.GameRoleData.RoleData.roleInfo.Sys_User.su_user_id;
            PayService.PayOrderInfo orderInfo = new PayService.PayOrderInfo()
            {
                UnitPrice = PlayerPrefs.GetInt("chongzhi_price_gj"),
                OrderQuantity = 1,
                ProductID = PlayerPrefs.GetInt("chongzhi_store_item_id_gj"),
                ProductName = "宝石",
                ServerID = PlayerPrefs.GetInt("serverid_gj"),
                UserLoginID = userLoginID,
                Platform = Application.platform.ToString()
            };
            // The order bytes are Base64-encoded and every '+' is escaped as %2B, because a bare
            // '+' in a query string is read as a space.
            string encodestr = System.Convert.ToBase64String(orderInfo.InstanceBytes, 0, orderInfo.InstanceBytes.Length);
            Application.OpenURL(URLHelper.AlipayURL + encodestr.Replace("+", "%2B"));
        }
        else if (pkgName == URLHelper.UCPkgName)
        {
             // The integer price is widened to float for the SDK call.
             float price = PlayerPrefs.GetInt("chongzhi_price_gj");  //商品价格
	         int cpInfo = 0;             //只需 SDK 透传. 不得为空
	         string accountId = GameRoleData.RoleData.roleInfo.Sys_User.su_user_id.ToString(); //游戏角色 id
             string accountName = GameRoleData.RoleData.roleInfo.Sys_User.su_name; //游戏角色名
             string accountLevel = GameRoleData.RoleData.roleInfo.Sys_User.su_level.ToString(); //游戏角色游戏
             int storetypId = PlayerPrefs.GetInt("chongzhi_store_item_id_gj");
             int itemNumber = PlayerPrefs.GetInt("chongzhi_item_number_gj");
             int serverId = PlayerPrefs.GetInt("serverid_gj");
             // Joins store item, server, account and quantity with '|'. For example, 5, 3, 1001
             // and 2 give "5|3|1001|2".
             string roleInfo =  storetypId + "|" + serverId + "|" + accountId + "|" + itemNumber;
	         UCGameSdk.pay(true, price, cpInfo, accountId, accountName, accountLevel, roleInfo, URLHelper.UCSDKPayURL);
            
        }
        else 
        {
            int price = PlayerPrefs.GetInt("chongzhi_price_gj");
            int storetypId = PlayerPrefs.GetInt("chongzhi_store_item_id_gj");
            int itemNumber = PlayerPrefs.GetInt("chongzhi_item_number_gj");
            int serverId = PlayerPrefs.GetInt("serverid_gj");
            string username = PlayerPrefs.GetString("uid_gj");
            string payload =  serverId + "," + storetypId + "," + username;

        }
    }
    /// <summary>
    /// 时间戳
    /// </summary>
    /// <returns></returns>
    public static string getTimeStamp()
    {
        // Local time as 14 digits: year, month, day, hour, minute and second, each zero-padded,
        // with no separators.
        return System.DateTime.Now.ToString("yyyyMMddHHmmss");
    }
    /// <summary>
    /// 获取游戏角色名称
    /// </summary>
    /// <returns></returns>
    public static string GetUserGameName()
    {
        // Returns an empty string before the user record is loaded, but it still needs RoleData
        // and roleInfo to be non-null.
        return GameRoleData.RoleData.roleInfo.Sys_User == null ? string.Empty : GameRoleData.RoleData.roleInfo.Sys_User.su_name;
    }

    public static void ShowJuHua()
    {
    }
    public static void EndJuHua()
    {
    }
}
