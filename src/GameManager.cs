/*
 * Runs the main screen: it builds the user model, registers server push handlers, and calls the
 * client's Run every frame to react to connection states and reconnect. It also fills the header
 * labels for avatar, money, level, experience, VIP and FC, with FC counting up in a coroutine. Six
 * static multicast delegates let other screens subscribe to money, VIP, experience, item, baby and
 * equipment changes; each Update method refreshes its labels and then fires its delegate. Button
 * handlers read the target window type from the leading number in the clicked button's name, and a
 * guide-arrow handler chains new-player guide steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Client;
using GameServer.ShareModel;
using GameServer.Service.Fight;
using GameServer.Service.Fight.RoleDatas;
using System.Net;
using GameLib.GameService;
using GameServer.IService;
using GameServer.BaseModel;
using LitJson;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set only while this component is enabled, so static callers see null once it is disabled.
    /// </summary>
    public static GameManager mInstance;
    /// <summary>
    /// 第一次进入游戏
    /// </summary>
    public bool isFirstEnterGame = true;
    /// <summary>
    /// 选区Logo
    /// </summary>
    public GameObject LOGO;
    /// <summary>
    /// 玩家头像
    /// </summary>
    public UISprite PlayerAvatar;
    /// <summary>
    /// 玩家头像背景
    /// </summary>
    public UISprite AvatarBG;
    /// <summary>
    /// 玩家名称
    /// </summary>
    public UILabel PlayerName;
    /// <summary>
    /// 玩家铜板
    /// </summary>
    public UILabel PlayerMoney;
    /// <summary>
    /// 玩家元宝
    /// </summary>
    public UILabel PlayerIngot;
    /// <summary>
    /// 玩家等级
    /// </summary>
    public UILabel PlayerLevel;
    /// <summary>
    /// 玩家经验值
    /// </summary>
    public UILabel PlayerExp;
    /// <summary>
    /// 战斗力
    /// </summary>
    public UILabel PlayerFC;
    /// <summary>
    /// 战斗力数字调整变量
    /// </summary>
    private int tempFC;
    /// <summary>
    /// 第一次进入游戏要自动打开的窗口
    /// </summary>
    private List<int> FirstEnterOpenWindows = new List<int> { (int)WindowsType.Reward, (int)WindowsType.Activity, (int)WindowsType.OutLineFightInfo };
    /// <summary>
    /// 玩家经验图标
    /// </summary>
    public UISprite ExpProgress;
    public List<FighterGroup> fighterGroup;
    /// <summary>
    /// 战斗数据
    /// </summary>
    public List<FightData> fightData;
    public List<ItemValue> fightItemValue;
    /// <summary>
    /// 战斗结果
    /// </summary>
    public FightResult fightResult;
    /// <summary>
    /// 战斗关卡ID
    /// </summary>
    public int fightID;
    public int fightIDInBattle;
    /// <summary>
    /// 用户模型
    /// </summary>
    public static UserData mUD;

    /// <summary>
    /// 掉线重连次数
    /// </summary>
    private int ReconnectCount = 0;
    /// <summary>
    /// 金钱数量改变时的委托
    /// </summary>
    protected static NoParameterDelegate moneyDelegate;
    /// <summary>
    /// 用来添加,移除金钱数量改变时的委托
    /// </summary>
    /// <param name="mDelegate">加载的委托</param>
    /// <param name="Add">true为添加,false为移除</param>
    public static void AddMoneyDelegate(NoParameterDelegate mDelegate, bool Add = true)
    {
        // The delegates are static, so subscribers outlive any single GameManager; a caller that
        // adds must remove again or call ClearDelegate, or it keeps being invoked.
        if (Add) moneyDelegate += mDelegate;
        else moneyDelegate -= mDelegate;
    }
    /// <summary>
    /// vip改变时的委托
    /// </summary>
    protected static NoParameterDelegate vipDelegate;
    /// <summary>
    /// 用来添加,移除vip改变时的委托
    /// </summary>
    /// <param name="mDelegate">加载的委托</param>
    /// <param name="Add">true为添加,false为移除</param>
    public static void AddVipDelegate(NoParameterDelegate mDelegate, bool Add = true)
    {
        if (Add) vipDelegate += mDelegate;
        else vipDelegate -= mDelegate;
    }
    /// <summary>
    /// 用来添加,移除经验改变时的委托
    /// </summary>
    /// <param name="mDelegate">加载的委托</param>
    /// <param name="Add">true为添加,false为移除</param>
    public static void AddExpDelegate(NoParameterDelegate mDelegate, bool Add = true)
    {
        if (Add) expDelegate += mDelegate;
        else expDelegate -= mDelegate;
    }
    /// <summary>
    /// 经验值改变时的委托
    /// </summary>
    protected static NoParameterDelegate expDelegate;
    /// <summary>
    /// 用来添加,移除物品改变时的委托
    /// </summary>
    /// <param name="mDelegate">加载的委托</param>
    /// <param name="Add">true为添加,false为移除</param>
    public static void AddItemDelegate(NoParameterDelegate mDelegate, bool Add = true)
    {
        if (Add) itemDelegate += mDelegate;
        else itemDelegate -= mDelegate;
    }
    /// <summary>
    /// 物品改变时的委托
    /// </summary>
    protected static NoParameterDelegate itemDelegate;
    /// <summary>
    /// 用来添加,移除宝物改变时的委托
    /// </summary>
    /// <param name="mDelegate">加载的委托</param>
    /// <param name="Add">true为添加,false为移除</param>
    public static void AddBabyDelegate(NoParameterDelegate mDelegate, bool Add = true)
    {
        if (Add) babyDelegate += mDelegate;
        else babyDelegate -= mDelegate;
    }
    /// <summary>
    /// 宝物改变时的委托
    /// </summary>
    protected static NoParameterDelegate babyDelegate;
    /// <summary>
    /// 用来添加,移除装备改变时的委托
    /// </summary>
    /// <param name="mDelegate">加载的委托</param>
    /// <param name="Add">true为添加,false为移除</param>
    public static void AddEquipmentDelegate(NoParameterDelegate mDelegate, bool Add = true)
    {
        if (Add) equipmentDelegate += mDelegate;
        else equipmentDelegate -= mDelegate;
    }
    /// <summary>
    /// 装备改变时的委托
    /// </summary>
    protected static NoParameterDelegate equipmentDelegate;

    /// <summary>
    /// Signature used by all six change notifications.
    /// </summary>
    public delegate void NoParameterDelegate();

    /// <summary>
    /// 清空委托
    /// </summary>
    public static void ClearDelegate()
    {
        // Drops every subscriber to all six notifications at once.
        moneyDelegate = null;
        vipDelegate = null;
        expDelegate = null;
        itemDelegate = null;
        babyDelegate = null;
        equipmentDelegate = null;
    }

    /// <summary>
    /// The user model is built here from the role data, before Start and the update methods read
    /// mUD.
    /// </summary>
    private void Awake()
    {
        //生成用户模型
        mUD = new UserData(GameRoleData.RoleData.roleInfo);

        //注册函数用于接受推送
        Env.TheU3DClient.RegisterInvokeInstance(null, this, "ShowMessage", typeof(string));
        // Handlers are bound by method name and parameter type, so these strings must keep
        // matching the public methods below.
        Env.TheU3DClient.RegisterInvokeInstance(null, this, "ShowItemList", typeof(List<ItemValue>));
        Env.TheU3DClient.RegisterInvokeInstance(null, this, "UserView", typeof(RoleData));
    }
    /// <summary>
    /// 接受飘字函数推送
    /// </summary>
    /// <param name="str">飘字内容</param>
    [MethodType(MethodTypeEnum.Push)]
    [CommandID(500)]
    public void ShowMessage(string str)
    {
        WindowsManager.ShowMessage.Show(str);
    }
    /// <summary>
    /// 飘字函数
    /// </summary>
    /// <param name="mItemValues">获得物品的信息</param>
    [MethodType(MethodTypeEnum.Push)]
    [CommandID(501)]
    public void ShowItemList(List<ItemValue> mItemValues)
    {
        WindowsManager.ShowMessage.ShowItemList(mItemValues);
    }
    /// <summary>
    /// 接收查看用户信息函数
    /// </summary>
    /// <param name="mRoleData">查看用户的信息</param>
    [MethodType(MethodTypeEnum.Request)]
    [CommandID(71)]
    public void UserView(RoleData mRoleData)
    {
        //进入查看的宝宝数据
        MyBabyController.OtherPlayerInfo = mRoleData;
        // The viewed player's data must be stored before the MyBaby window opens so that the window can
        // read it.
        WindowsManager.SetWindow((int)WindowsType.MyBaby, true);
    }

    /// <summary>
    /// The Home window type is set before the header is filled, because the item, baby and
    /// equipment updates only write the FC label while Home is the current type.
    /// </summary>
    void Start()
    {
        //第一次进入游戏
        WindowsManager.WindowsType = WindowsType.Home;
        UpdatePlayerInfo();
        //当需要进入界面教学时这么做
        FirstEnterGame();
        // Only when the running package matches the stored package name does it send role id,
        // name, level and zone to the SDK as a JSON string under "intoGame".
        string pkg = AndroidJavaUtil.CurrentPkgName;
        if (pkg == URLHelper.UCPkgName)
        {
            JsonData gameRoleInfo = new JsonData();
            gameRoleInfo["roleId"] = GameRoleData.RoleData.roleInfo.Sys_User.su_user_id;
            gameRoleInfo["roleName"] = GameRoleData.RoleData.roleInfo.Sys_User.su_name;
            gameRoleInfo["roleLevel"] = GameRoleData.RoleData.roleInfo.Sys_User.su_level;
            gameRoleInfo["zoneId"] = LoginScript.GetServerID();
            gameRoleInfo["zoneName"] = LoginScript.GetServerName();
            string jsonStr = gameRoleInfo.ToJson();
            UCGameSdk.submitExtendData("intoGame", jsonStr);
        }
    }

    /// <summary>
    /// 第一次进入游戏
    /// </summary>
    public void FirstEnterGame()
    {
        // Each call opens the next queued window (Reward, then Activity, then OutLineFightInfo); the call after the
        // queue empties closes the Venture window and ends first-entry mode.
        if (isFirstEnterGame)
        {
            // Each call consumes one queued window, so the queue of three takes three calls before
            // the next call closes Venture.
            if (FirstEnterOpenWindows.Count > 0)
            {
                WindowsManager.SetWindow(FirstEnterOpenWindows[0], true);
                FirstEnterOpenWindows.RemoveAt(0);
            }
            else
            {
                WindowsManager.SetWindow((int)WindowsType.Venture, false);
                isFirstEnterGame = false;
            }
        }
    }

    /// <summary>
    /// 与服务器维持通讯
    /// </summary>
    void Update()
    {
        //与服务器维持通讯
        if (Env.TheU3DClient != null)
        {
            // Run is polled once per frame, and the returned status decides what this frame does.
            ClientStatus status = Env.TheU3DClient.Run();
            switch (status)
            {
                case ClientStatus.Connection://连接
                    {
                        break;
                    }
                case ClientStatus.Login://登录
                    break;
                case ClientStatus.ConnectionBreak://断线了
                    {
                        // Shows the waiting state while the connection is down; it is cleared
                        // again on Fail or Success.
                        LoadingController.WaitData(true);
                        if (LoginScript.isReconnect == 0)
                        {
                            // Marks a break seen while no reconnect was in progress, which lets
                            // the ReadySocket case start a reconnect.
                            LoginScript.isReconnect = 1;
                        }
                        break;
                    }
                case ClientStatus.ReadySocket://准备重连
                    {
                        // Counts ReadySocket frames; on the 1000th the counter resets and
                        // isReconnect becomes -1, which also lets a reconnect start.
                        ReconnectCount++;
                        if(ReconnectCount>=1000)
                        {
                            LoginScript.isReconnect = -1;
                            ReconnectCount = 0;
                        }
                        // A reconnect is attempted only when isReconnect is nonzero, and it is set
                        // back to 0 first so the next ReadySocket frame does not connect again.
                        if (LoginScript.isReconnect != 0)
                        {
                            LoginScript.isReconnect = 0;
                            // Both endpoints use the same stored TCP address and port; int.Parse
                            // throws if the stored port is not numeric.
                            Env.TheU3DClient.ConnectTo(new IPEndPoint(IPAddress.Parse(LoginScript.serverObject.tcp_server_ip), int.Parse(LoginScript.serverObject.tcp_server_port)), 
                                new IPEndPoint(IPAddress.Parse(LoginScript.serverObject.tcp_server_ip), int.Parse(LoginScript.serverObject.tcp_server_port)), 
                                new SendLoginInfo(Env.OnSendLoginInfo), 
                                new ReportInvokeInfo(Env.OnReportInfo));
                            WindowsManager.ShowMessage.Show("连接失败，正在尝试重新连接");
                        }
                        break;
                    }
                case ClientStatus.Fail://失败
                    {
                        if (LoginScript.isReconnect != 0)
                        {
                            LoginScript.isReconnect = 0;
                        }
                        LoadingController.WaitData(false);
                        // Any failure returns the player to the Login scene.
                        Application.LoadLevel("Login");
                    }
                    break;
                case ClientStatus.Success://成功
                    {
                        LoadingController.WaitData(false);
                        // Only a success with isReconnect at 1 sends Login again and moves the
                        // flag to 2; with any other value the success only clears the waiting
                        // state.
                        if (LoginScript.isReconnect ==1)
                        {
                            CommonMethod.SendMsg(ServerCommand.Login, new object[0]);
                            LoginScript.isReconnect = 2;
                            //断线不用再教学了
                            isFirstEnterGame = false;
                        }
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// 关闭时关掉客户端
    /// </summary>
    void OnApplicationQuit()
    {
        // The client is closed and the static reference cleared, so the Update loop stops polling
        // it.
        if (Env.TheU3DClient != null)
        {
            Env.TheU3DClient.Close();
            Env.TheU3DClient = null;
        }
    }

    void OnEnable()
    {
        mInstance = this;
    }

    void OnDisable()
    {
        mInstance = null;
    }
    /// <summary>
    /// 战斗力数字变化
    /// </summary>
    IEnumerator FCAnimation()
    {
        // Waits one frame before reading the FC values.
        yield return 0;
        tempFC = mUD.sys_user.su_FC;
        // The label's current text is the starting point, so it must hold an integer.
        int currFC = int.Parse(PlayerFC.text);
        int delta = tempFC - currFC;
        // A first display (label 0 or less) or a drop in FC is written at once without counting.
        if (currFC <= 0 || delta <= 0)
        {
            PlayerFC.text = mUD.sys_user.su_FC.ToString();
        }
        else
        {
            while (int.Parse(PlayerFC.text) != tempFC)
            {
                int FC = int.Parse(PlayerFC.text);
                // Integer division sets a fixed step: from 1000 to 2000 the delta is 1000, giving
                // 1000/50*5 = 100, so ten steps of 0.05 seconds; a delta of 30 gives 0, which
                // becomes a step of 2.
                int add = delta / 50 * 5;
                if (add <= 0)
                {
                    add = 2;
                }
                FC += add;

                // Clamping the last step makes the label land exactly on the target, which ends
                // the loop.
                if (FC > tempFC)
                {
                    FC = tempFC;
                }
                PlayerFC.text = FC.ToString();
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    /// <summary>
    /// 更新玩家信息
    /// </summary>
    public void UpdatePlayerInfo()
    {
        CommonMethod.SetMyAvatar(PlayerAvatar, AvatarBG);
        // The FC animation runs as a coroutine, so it finishes after this method returns.
        StartCoroutine(FCAnimation());
        UpdatePlayerMoney();
        UpdatePlayerLevel();
        UpdatePlayerVip();
    }
    /// <summary>
    /// 更新玩家金钱道具
    /// </summary>
    public void UpdatePlayerMoney()
    {
        // Both amounts are formatted through SwapNum before the money subscribers are notified.
        PlayerMoney.text = CommonMethod.SwapNum(GameRoleData.RoleData.PlayerMoney);
        PlayerIngot.text = CommonMethod.SwapNum(GameRoleData.RoleData.PlayerIngot);
        if (moneyDelegate != null)
        {
            moneyDelegate();
        }
    }
    /// <summary>
    /// 更新玩家等级经验
    /// </summary>
    public void UpdatePlayerLevel()
    {
        PlayerLevel.text = "等级:" + GameRoleData.RoleData.PlayerLevel;
        // The experience needed is looked up by the player's current level in the base level-up
        // table.
        Base_User_Level_Up mBase_User_Level_up = GameBaseData.BaseDatas.Base_User_Level_Ups.FirstOrDefault((c) => c.bulu_level == GameRoleData.RoleData.PlayerLevel);
        // With no row for the level the bar is shown full and only the raw experience is printed.
        if (mBase_User_Level_up == null)
        {
            PlayerExp.text = GameRoleData.RoleData.roleInfo.Sys_User.su_exp.ToString();
            ExpProgress.fillAmount = 1;
        }
        else
        {
            PlayerExp.text = GameRoleData.RoleData.roleInfo.Sys_User.su_exp + "/" + mBase_User_Level_up.bulu_level_up_exp;
            // The bar is experience over experience needed, for example 150/300 gives 0.5.
            ExpProgress.fillAmount = ((float)GameRoleData.RoleData.roleInfo.Sys_User.su_exp) / ((float)mBase_User_Level_up.bulu_level_up_exp);
        }
        if (expDelegate != null)
        {
            expDelegate();
        }
    }
    /// <summary>
    /// 更新玩家VIP
    /// </summary>
    public void UpdatePlayerVip()
    {
        // A VIP level above 0 is put in front of the name, for example VIP3 followed by two spaces
        // and the name.
        if (GameRoleData.RoleData.PlayerVIP > 0)
        {
            PlayerName.text = "VIP" + GameRoleData.RoleData.PlayerVIP + "  " + GameRoleData.RoleData.PlayerName;
        }
        else
        {
            PlayerName.text = GameRoleData.RoleData.PlayerName;
        }
        if (vipDelegate != null)
        {
            vipDelegate();
        }
    }
    /// <summary>
    /// 更新道具信息
    /// </summary>
    public void UpdateItem()
    {
        // The user model is rebuilt from the role data so the FC read next reflects the change.
        mUD = new UserData(GameRoleData.RoleData.roleInfo);
        // FC is written directly, without the animation, and only while the Home window is the
        // current type.
        if (WindowsManager.WindowsType == WindowsType.Home)
        {
            PlayerFC.text = mUD.sys_user.su_FC.ToString();
        }
        // Subscribers are notified after the model is rebuilt, so they read the new mUD.
        if (itemDelegate != null)
        {
            itemDelegate();
        }
    }
    /// <summary>
    /// 更新宝宝信息
    /// </summary>
    public void UpdateBaby()
    {
        mUD = new UserData(GameRoleData.RoleData.roleInfo);
        if (WindowsManager.WindowsType == WindowsType.Home)
        {
            PlayerFC.text = mUD.sys_user.su_FC.ToString();
        }
        if (babyDelegate != null)
        {
            babyDelegate();
        }
    }
    /// <summary>
    /// 更新装备信息
    /// </summary>
    public void UpdateEquipment()
    {
        mUD = new UserData(GameRoleData.RoleData.roleInfo);
        if (WindowsManager.WindowsType == WindowsType.Home)
        {
            PlayerFC.text = mUD.sys_user.su_FC.ToString();
        }
        if (equipmentDelegate != null)
        {
            equipmentDelegate();
        }
    }
    /// <summary>
    /// 点击中间按钮
    /// </summary>
    public void OnClickCenterButtons()
    {
        // The window type comes from the clicked button's name; see GetCurrButtonWindowType.
        int currWindowType = GetCurrButtonWindowType();
        // Help, Reward and Activity open through SetWindow; all the others go through OpenWindow.
        if (currWindowType != (int)WindowsType.Help && currWindowType != (int)WindowsType.Reward && currWindowType != (int)WindowsType.Activity)
        {
            WindowsManager.OpenWindow(currWindowType);
        }
        else
        {
            WindowsManager.SetWindow(currWindowType, true);
        }
    }
    /// <summary>
    /// 长按中间按钮
    /// </summary>
    public void OnPressCenterButtons()
    {
        // Looks for a child named "background" on the pressed button; buttons without one get no
        // animation.
        var animateGo = UIEventTrigger.current.transform.FindChild("background");

        if (animateGo != null)
        {
            // Starts a 0.8 second rotation tween on that child while the button is held.
            UITweener.Begin<TweenRotation>(animateGo.gameObject, 0.8f);
        }
    }
    /// <summary>
    /// 释放中间按钮
    /// </summary>
    public void OnRelaseCenterButtons()
    {
        var animateGo = UIEventTrigger.current.transform.FindChild("background");

        if (animateGo != null)
        {
            // Releasing stops the tween and resets the rotation to zero so the next press starts
            // upright.
            animateGo.GetComponent<TweenRotation>().enabled = false;
            animateGo.rotation = Quaternion.Euler(0, 0, 0);
        }
    }
    /// <summary>
    /// 点击底部按钮
    /// </summary>
    public void OnClickButtomButtons()
    {
        int currWindowType = GetCurrButtonWindowType();
        WindowsManager.OpenWindow(currWindowType);
    }

    /// <summary>
    /// 玩家行为引导,先获取有几个ArrowPrefab,再决定打开第几个窗口 记录已经看过的子窗口
    /// </summary>
    public void OnClickPlayerGuideButton()
    {
        int guideKey = 0;
        string child_Win = string.Empty; 
        Transform currButton = UIButton.current.transform;

        // Only the first child whose name contains "GuideArrow_" is used; with none, guideKey
        // stays 0 and no next step is triggered.
        for (int i = 0; i < currButton.childCount; i++)
        {
            Transform child = currButton.GetChild(i);
            if (child.name.IndexOf("GuideArrow_") >= 0)
            {
                // The number after the prefix is the guide key, for example GuideArrow_12 gives
                // 12; the arrow is destroyed once read.
                guideKey = int.Parse(child.name.Replace("GuideArrow_",string.Empty));
                child_Win = WindowsManager.GetPlayerGuideString(guideKey);
                GameObject.Destroy(child.gameObject);
                break;
            }
        }

        //清除委托
       var handler =  UIButton.current.onClick.Find(c =>
        {
            MonoBehaviour mono = GameManager.mInstance;
            c.target = mono;
            return mono;
        });

        if (handler != null) UIButton.current.onClick.Remove(handler);

        // The guide's window key is marked "Finish" in PlayerPrefs.
        if (!string.IsNullOrEmpty(child_Win))
        {
              PlayerPrefs.SetString(child_Win, "Finish");
        }

        // A step whose NextKey is above 0 starts the next guide step at once.
        if (WindowsManager.NewPlayerGuide.ContainsKey(guideKey) && WindowsManager.NewPlayerGuide[guideKey].NextKey > 0)
        {
            //放在playerprefs里，不然每个界面打开都要检索
            WindowsManager.CheckNewPlayerGuide(WindowsManager.NewPlayerGuide[guideKey].NextKey);
        }
    }

    /// <summary>
    /// 获取当前按钮所绑定的窗口类型
    /// </summary>
    /// <returns></returns>
    public static int GetCurrButtonWindowType(GameObject Btn = null)
    {
        // Without an argument the button comes from the current UI event trigger, so the
        // no-argument form only works inside an event callback.
        GameObject button = Btn == null ? UIEventTrigger.current.gameObject : Btn;
        string btnName = button.name;
        // The name must start with the number and an underscore, for example "12_Shop" gives 12; a
        // name with no underscore makes IndexOf return -1, and Substring then throws.
        string windowTypeStr = btnName.Substring(0, btnName.IndexOf("_"));
        var windowType = int.Parse(windowTypeStr);
        return windowType;
    }
}
