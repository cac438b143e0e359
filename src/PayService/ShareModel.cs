/*
 * Declares a byte-array serialization contract and shared enums for union powers, store timers,
 * VIP reward kinds and task completion checks.
 */
using PayService;
namespace PayService
{
    public interface ISerializeable
    {
        bool IsSerialized { get; }
        byte[] InstanceBytes { get; set; }
    }
}
namespace GameServer.ShareModel
{
    public enum UnionPower
    {
        /// <summary>
        /// Each value is a distinct bit, so AddMember|EditUnionDesc gives 5 and each power stays
        /// testable with a bitwise AND.
        /// </summary>
        AddMember = 1,
        DeleteMember = 2,
        EditUnionDesc = 4
    }

    public enum TimerID{
        NormalStore = 1, //普通店铺计时器
        UnionStore = 2,  //军团店铺计时器
    };

    public enum VipRewardType { 
        LadderFightCount = 11201,
        LadderFightBuyCount = 11202,
        MoneyTreeCount = 11203,
        DailyFastFight = 11204,
        DailyBossFight = 11205,
        BuyBossFight = 11206,
    }

    public enum TaskCompleteType
    {
        /// <summary>
        /// Explicit numbers keep each member's value fixed even if members are reordered.
        /// </summary>
        Check_Level = 11301,
        Check_Login = 11302,
        Check_ByInvite = 11303,
        Sum_Value = 11321,     
        Sum_Login = 11322,
        Sum_Recharge = 11323,
        Sum_Cost = 11324,
        Check_Copy = 11341,
        Check_Invite_Level = 11342,
        Check_Leveling = 11343,
        Sum_Item = 11361,
    };
}
