/*
 * Two logging enums whose members each carry a System.ComponentModel Description attribute holding
 * a Chinese label, plus an explicit number. ActionType covers account actions, and Getway covers
 * the route through which something was obtained or changed.
 */
using System.ComponentModel;

namespace GameServer.ServiceLog
{
    /// <summary>
    /// 操作类型
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// ActionType numbers Register 0 and Login 1, the reverse of Getway, where Login is 0 and
        /// Register is 1. Casting a value from one enum to the other therefore swaps the meaning.
        /// </summary>
        [Description("创建角色")]
        Register = 0,
        [Description("玩家登录")]
        Login = 1
    }

    /// <summary>
    /// 获取途径
    /// </summary>
    public enum Getway
    {
        /// <summary>
        /// Getway runs from 0 through 33 with no gaps. Because every value is written out,
        /// reordering these lines keeps stored numbers stable. The Description label is only
        /// attribute metadata, read through reflection.
        /// </summary>
        [Description("登录")]
        Login = 0,
        [Description("注册角色")]
        Register = 1,
        [Description("船员商店")]
        BabyStore = 2,
        [Description("购买物品")]
        BuyItem = 3,
        [Description("刷新商店")]
        RefreshStore = 4,
        [Description("开背包格子")]
        OpenPack = 5,
        [Description("出售物品")]
        SellItem = 6,
        [Description("船员升级")]
        BabyLevelUp = 7,
        [Description("船员升星")]
        BabyLevelUpStar = 8,
        [Description("船员培养")]
        BabyCulture = 9,
        [Description("天梯赛购买挑战次数")]
        LaddersBuy = 10,
        [Description("获取内功")]
        GetInternal = 11,
        [Description("出售内功")]
        SellInternal = 12,
        [Description("拜访大师")]
        VisitMaster = 13,
        [Description("召唤大师")]
        CallMaster = 14,
        [Description("摇钱树")]
        MoneyTree = 15,
        [Description("创建联盟")]
        CreateUnion = 16,
        [Description("创建捐献")]
        UnionDonate = 17,
        [Description("联盟建设")]
        UnionIncense = 18,
        [Description("熔炼")]
        Fusion = 19,
        [Description("锻造装备")]
        ForgeEquipment = 20,
        [Description("挂机")]
        AutoHand = 21,
        [Description("任务奖励")]
        TaskReward = 22,
        [Description("挂机奖励")]
        GetOffLineFight = 23,
        [Description("装备升星")]
        LevelUpEquipmentStar = 24,
        [Description("活动奖励")]
        ActivityReward = 25,
        [Description("月卡")]
        MonthCard = 26,
        [Description("快速挑战")]
        FastFight = 27,
        [Description("计算声望")]
        CalculationReputation = 28,
        [Description("奥义升级")]
        LevelUpInternal = 29,
        [Description("邮件")]
        Email = 30,
        [Description("系统命令")]
        SysPresent = 31,
        [Description("购买BOSS挑战次数")]
        BuyBossFightCount = 32,
        [Description("活动商店购买")]
        BuyActivityStoreItem = 33
    }
}
