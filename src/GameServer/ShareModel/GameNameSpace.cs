namespace GameServer.ShareModel
{
    /// <summary>
    /// 属性值类型(默认值1，属性限制范围10101-10200)
    /// </summary>
    public enum AttributeType
    {
        /// <summary>
        /// 血量
        /// </summary>
        HP = 10101,
        /// <summary>
        /// 攻击力
        /// </summary>
        ATC = 10102,
        /// <summary>
        /// 内力
        /// </summary>
        INP = 10103,
        /// <summary>
        /// 防御力
        /// </summary>
        DEF = 10104,
        /// <summary>
        /// 命中
        /// </summary>
        HIT = 10105,
        /// <summary>
        /// 敏捷
        /// </summary>
        AGL = 10106,
        /// <summary>
        /// 暴击
        /// </summary>
        CRI = 10107,
        /// <summary>
        /// 闪避
        /// </summary>
        TGN = 10108,

    }
    /// <summary>
    /// 数值类型(默认值1，属性限制范围10301-10500)
    /// </summary>
    public enum DataType
    {
        /// <summary>
        /// Null marks the start of the range. Real values run from 10302 to 10315, and Count
        /// (10316) is one past the last, so Null+1 up to Count covers 14 members.
        /// </summary>
        Null = 10301,
        /// <summary>
        /// 银币数量
        /// </summary>
        Coin = 10302,
        /// <summary>
        /// 金币数量
        /// </summary>
        Gold = 10303,
        /// <summary>
        /// 声望数量
        /// </summary>
        Reputation = 10304,
        /// <summary>
        /// 联盟财富
        /// </summary>
        UnionWeath = 10305,
        /// <summary>
        /// 熔炼值
        /// </summary>
        FushionValue = 10306,
        /// <summary>
        /// 邀请码页数
        /// </summary>
        ResidualPage = 10307,
        /// <summary>
        /// 蜂蜜数量
        /// </summary>
        HoneValue = 10308,
        /// <summary>
        /// 角色经验
        /// </summary>
        UserExp = 10309,
        /// <summary>
        /// 船员经验
        /// </summary>
        BabyExp = 10310,
        /// <summary>
        /// The values continue without gaps; keep it that way so the Count bound stays correct.
        /// </summary>
        LadderExp = 10311,
        VIP = 10312,
        /// <summary>
        /// boss挑战次数
        /// </summary>
        BOSSFight = 10313,
        /// <summary>
        /// 船员培养蓝色光环值
        /// </summary>
        BabyFushionBlueValue = 10314,
        /// <summary>
        /// 船员培养紫色光环值
        /// </summary>
        BabyFushionPurpleValue = 10315,
        /// <summary>
        /// Count
        /// </summary>
        Count = 10316
    }
    /// <summary>
    /// 物品类型
    /// </summary>
    public enum GameItemType
    {
        //物品
        Item = 10901,
        //装备
        Equipment = 10902,
        //船员
        Baby = 10903,
        //内功
        Internal = 10904,
        Elixir = 10905,
        SkillBookBaby = 10906
    }

    /// <summary>
    /// 品质类型（10500-10600）
    /// </summary>
    public enum Quality
    {
        /// <summary>
        /// Values rise with rank: None 10501 is lowest and Super 10506 highest, so Fourth &lt;
        /// Third &lt; Second &lt; First &lt; Super in numeric comparisons.
        /// </summary>
        None = 10501,
        Fourth = 10502,
        Third = 10503,
        Second = 10504,
        First = 10505,
        Super = 10506
    }

    /// <summary>
    /// 物品类型（10600-10700）
    /// </summary>
    public enum ItemType
    {
        /// <summary>
        /// None takes the first value of the 10600 range, not 0, so a default(ItemType) of 0
        /// matches no member.
        /// </summary>
        None = 10601,
        //经验
        ExpDan = 10602,
        //材料
        Material = 10603,
        //培养丹
        CultureDan = 10604
    }
    /// <summary>
    /// 装备类型（10800-11000）
    /// </summary>
    public enum EquipType
    {
        /// <summary>
        /// Weapons to Ornaments are worn gear (10801-10804). Internal kinds live above TypeLine.
        /// </summary>
        Weapons = 10801,
        Helmet = 10802,
        Clothes = 10803,
        Ornaments = 10804,
        //内功类型
        TypeLine = 10820,
        /// <summary>
        /// The Internal_ kinds follow AttributeType order and share its last digit: HP 10101 and
        /// Internal_HP 10821, TGN 10108 and Internal_TGN 10828.
        /// </summary>
        Internal_HP = 10821,
        Internal_ATC = 10822,
        Internal_INP = 10823,
        Internal_DEF = 10824,
        Internal_HIT = 10825,
        Internal_AGL = 10826,
        Internal_CRI = 10827,
        Internal_TGN = 10828,

    }
    /// <summary>
    /// 系列类型 （11000-11200）
    /// </summary>
    public enum SeriesType
    {
        /// <summary>
        /// Grouped in tens: 1100x weapons, 1101x clothing, 1102x ornaments, 1103x helmets, 1104x
        /// internal series.
        /// </summary>
        None = 11000,
        Sword = 11001,
        Knife = 11002,
        Stick = 11003,
        Super = 11004,

        Cloth = 11011,
        Armour = 11012,

        Ring = 11021,
        Necklace = 11022,
        Treasure = 11023,

        Helmet = 11031,

        /// <summary>
        /// Same last digit as AttributeType and the Internal_ kinds, so HP 10101, Internal_HP 10821
        /// and Series_HP 11041 line up.
        /// </summary>
        Series_HP = 11041,
        Series_ATC = 11042,
        Series_INP = 11043,
        Series_DEF = 11044,
        Series_HIT = 11045,
        Series_AGL = 11046,
        Series_CRI = 11047,
        Series_TGN = 11048
    }
    /// <summary>
    /// 基础数值类型
    /// </summary>
    public enum BaseDataType
    {
        //单次天梯购买挑战次数价格
        LaddersBuy = 100101,
        //创建联盟价格
        CreateUnion = 100102,
        //联盟捐献银币
        DonateCoin = 100103,
        //联盟捐献金币
        DonateGold = 100104,
        //刷新熔炼装备
        RefreshForge = 100105,
        //熔炼辅助
        FusionHelp = 100106,

        /// <summary>
        /// In its own hundreds block (1004xx), apart from the 1001xx cost entries above.
        /// </summary>
        HelpAdds = 100401
    }

    /// <summary>
    /// 副本类型（1-1000）
    /// </summary>
    public enum CopyType
    {
        /// <summary>
        /// Listed range is 1-1000. There is no 0 member, so default(CopyType) is not a valid copy.
        /// </summary>
        NormalCopy = 1, DailyCopy = 2, Qiwuhai = 3
    }

    public enum BB_ID
    {
        Sys_bb_id = 24
    }
}

namespace GameServer.ShareModel
{
    /// <summary>
    /// 船员花费类型
    /// </summary>
    public enum BabyStoreType
    {
        /// <summary>
        /// 百抽
        /// </summary>
        Hundred = 10401,
        /// <summary>
        /// 千抽
        /// </summary>
        Thousand = 10402,
        /// <summary>
        /// 万抽
        /// </summary>
        TenThousand = 10403
    }
    /// <summary>
    /// 基础花费类型
    /// </summary>
    public enum BasePriceType
    {
        /// <summary>
        /// 快速战斗
        /// </summary>
        FastFight = 11701,
        /// <summary>
        /// boss战购买挑战次数花费
        /// </summary>
        BuyBossFight = 11702
    }
    /// <summary>
    /// 船员文化培养类型
    /// </summary>
    public enum BabyCultureType
    {
        /// <summary>
        /// 普通培养
        /// </summary>
        Normal_Culture = 11101,
        /// <summary>
        /// 银币培养
        /// </summary>
        Coin_Culture = 11102,
        /// <summary>
        /// 金币培养
        /// </summary>
        Gold_Culture = 11103
    }
    /// <summary>
    /// 人物登录返回类型
    /// </summary>
    public enum LoginType
    {
        /// <summary>
        /// Returned by both Login and Register in IServerService, so one enum covers the outcomes
        /// of both calls.
        /// </summary>
        Error = 10201,
        Blockade = 10202,
        UserInvaild = 10203,
        Login = 10204,
        NameRepeat = 10205,
        RegisterRepeat = 10206,
        Register = 10207
    }
    /// <summary>
    /// 掉落类型
    /// </summary>
    public enum DropType
    {
        /// <summary>
        /// Starts at 0, unlike the DataType and GameItemType enums whose names its members share.
        /// </summary>
        DataType = 0,
        GameItemType = 1
    }

}

namespace GameServer.ShareModel
{
    /// <summary>
    /// 装备使用方式
    /// </summary>
    public enum ItemUseTime
    {
        /// <summary>
        /// Invalid is 0, so an unset value reads as Invalid.
        /// </summary>
        Invalid = 0,
        NewAdd = 1,
        WhenUse = 2
    }
    /// <summary>
    /// 活动类型（11400-11500）
    /// </summary>
    public enum ActivityType
    {
        /// <summary>
        /// 首次充值
        /// </summary>
        First_Recharge = 11401,
        /// <summary>
        /// 累计充值（默认值）
        /// </summary>
        Sum_Recharge = 11402,
        /// <summary>
        /// 累计消费
        /// </summary>
        Sum_Consume = 11403,
        /// <summary>
        /// 邀请码
        /// </summary>
        Invite_Players = 11404,
        /// <summary>
        /// 兑换冷却
        /// </summary>
        Convert_Activity = 11405,
        /// <summary>
        /// 累计登陆
        /// </summary>
        Sum_Login = 11406,
        /// <summary>
        /// 冲级活动
        /// </summary>
        Leveling_Activity = 11407,
        /// <summary>
        /// 活动商店
        /// </summary>
        ActivityStore = 11408,
        NewDisCount = 11409,
        AdventureDiscount = 11410
    }

    /// <summary>
    /// 排行类型
    /// </summary>
    public enum RankType
    {
        /// <summary>
        /// Passed to IServerService.GetRanks to choose which list comes back.
        /// </summary>
        LevelRank = 0,
        FCRank = 1,
        CopyRank = 2
    }

    /// <summary>
    /// 商店类型
    /// </summary>
    public enum Store
    {
        /// <summary>
        /// 普通商店
        /// </summary>
        NormalStore = 1,
        /// <summary>
        /// 声望商店
        /// </summary>
        ReputationStore = 2,
        /// <summary>
        /// 内功商店
        /// </summary>
        InternalStore = 3,
        /// <summary>
        /// 联盟商店
        /// </summary>
        UnionStore = 4,
        /// <summary>
        /// 兑换船员商店
        /// </summary>

        ConvertBabyStore = 5,
    }

    /// <summary>
    /// 商店刷新类型原因
    /// </summary>
    public enum RefreshType
    {
        /// <summary>
        /// Only member, with value 0. It is passed to IServerService.Refresh and to the client's
        /// RefreshStore.
        /// </summary>
        Store
    }
    /// <summary>
    /// 添加物品状态
    /// </summary>
    public enum AddItemState
    {
        /// <summary>
        /// 错误
        /// </summary>
        Error,
        /// <summary>
        /// 背包已满
        /// </summary>
        PackFull,
        /// <summary>
        /// 添加成功
        /// </summary>
        AddSuccess,
        /// <summary>
        /// 出售
        /// </summary>
        Sell,
        /// <summary>
        /// 使用
        /// </summary>
        Use,
        /// <summary>
        /// 丢弃
        /// </summary>
        Discard
    }

    /// <summary>
    /// 充值类型
    /// </summary>
    public enum RechargeType
    {
        /// <summary>
        /// Implicit values: MonthCard is 0 and NormalRecharge is 1.
        /// </summary>
        MonthCard,
        NormalRecharge
    }

    /// <summary>
    /// boss战状态
    /// </summary>
    public enum FateState
    {
        /// <summary>
        /// Range 11601-11603, with no 0 member.
        /// </summary>
        Locked = 11601,
        UnLocked = 11602,
        Reach = 11603
    }
    /// <summary>
    /// boss战类型
    /// </summary>
    public enum FateType
    {
        /// <summary>
        /// 共同出战
        /// </summary>
        BattleTogether = 11501,
        /// <summary>
        /// 特定装备
        /// </summary>
        UseEquipment = 11502,
        /// <summary>
        /// 同系列装备
        /// </summary>
        UseEquipmentSeries = 11503
    }

    /// <summary>
    /// 战斗外界扩展消息（11800-11900）
    /// </summary>
    public enum FightExtraMsg
    {
        /// <summary>
        /// Invalid (0) lies outside the 11800-11900 range. It is passed to SetLadderFight and
        /// SetCopyFight along with a target.
        /// </summary>
        Invalid = 0,
        Ladders_Better_Match = 11801,
        Ladder_Same_Match = 11802,
        Ladders_Small_Match = 11803,
        NormalCopy = 11804,
        NormalBoss = 11805,
        DailyCopy = 11806,
        ChallengeCopy = 11807
    }
    /// <summary>
    /// 战斗结果
    /// </summary>
    public enum FightResult
    {
        /// <summary>
        /// Returned by FightHeartBeat. Win is 0, so an unset or default FightResult reads as a win.
        /// </summary>
        Win = 0,
        Lose = 1,
        Draw = 2,
        Error = 3
    }
    /// <summary>
    ///人物推送提示消息
    /// </summary>
    public enum NoticeType
    {
        /// <summary>
        /// Starts at 1. A default of 0 matches no notice type.
        /// </summary>
        Levelup = 1,//升级提示　
        AddBaby = 2,//获得船员提示
        UnionLevelup = 3,
        LadderRank = 4,
        BabyLevelStar = 5
    }
    /// <summary>
    /// 推送提示消息设置时间类型
    /// </summary>
    public enum NoticeTimeType
    {
        /// <summary>
        /// Starts at 1. A default of 0 matches no member.
        /// </summary>
        NotJudge = 1,
        UserFirst = 2,
        SysFirst = 3,
    }

    /// <summary>
    /// 战斗类型
    /// </summary>
    public enum FightType
    {
        /// <summary>
        /// Invalid is 0, so an unset fight has no type.
        /// </summary>
        Invalid = 0,
        PlayerToPlayer = 1,
        PlayerToMonster = 2
    }
    /// <summary>
    /// 受伤状态
    /// </summary>
    public enum HurtState
    {
        /// <summary>
        /// Normal is 0, so a default hit is an ordinary one.
        /// </summary>
        Normal = 0,
        Crit = 1,
        Dodge = 2
    }
    /// <summary>
    /// 队伍类型
    /// </summary>
    public enum FormationType
    {
        /// <summary>
        /// Starts at 1. A default of 0 matches neither team.
        /// </summary>
        Fight = 1,
        Help = 2
    }
    /// <summary>
    /// 队伍位置
    /// </summary>
    public enum FormationPos
    {
        /// <summary>
        /// Pos0 is 0, so it cannot be told apart from "no position" when values are combined or
        /// compared to zero.
        /// </summary>
        Pos0 = 0,
        /// <summary>
        /// Pos1 to Pos7 are each a single bit, all at 0x80 or above, so they can be combined and
        /// tested bit by bit.
        /// </summary>
        Pos1 = 0x80,
        Pos2 = 0x800,
        Pos3 = 0x1000,
        Pos4 = 0x2000,
        Pos5 = 0x10000,
        Pos6 = 0x20000,
        Pos7 = 0x40000,

        /// <summary>
        /// Help positions are plain numbers 1-4, not bits. HelpPos3 (0x03) equals HelpPos1 |
        /// HelpPos2, so compare these by value. They stay below 0x80 and never overlap the Pos
        /// bits.
        /// </summary>
        HelpPos1 = 0x01,
        HelpPos2 = 0x02,
        HelpPos3 = 0x03,
        HelpPos4 = 0x04
    }
    /// <summary>
    /// 设置类型
    /// </summary>
    public enum NoticeSetingType
    {
        /// <summary>
        /// Only member, with value 0.
        /// </summary>
        Sys_Notice = 0
    }

    public enum SysTime
    {
        /// <summary>
        /// Only member, with value 0.
        /// </summary>
        OpenSys = 0
    }

    public enum YesOrNo { No = 0, Yes = 1 }
}
