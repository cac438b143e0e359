/*
 * Declares the requests the client sends to the server. They are grouped in regions for the role,
 * crew, equipment, formation, stores, ladder, fighting, internal arts and the union, followed by
 * fusion and forging, rewards, mail, chat and player viewing. Each method carries a CommandID
 * attribute cast from the ServerCommand enum declared below it, whose members match the methods
 * one for one by name. Results come back through return values and out parameters. C# requires
 * every out parameter to be assigned before a method returns normally, so an implementer must set
 * each of them on every path, including failing ones.
 */
using System;
using System.Collections.Generic;
using GameLib.GameService;
using GameServer.ShareModel;
using GameServer.Model;

namespace GameServer.IService
{
    /// <summary>
    /// No method takes an id for the calling player, and Login takes no credentials, only out
    /// parameters for the role data and a time value, so whatever identifies the caller lies
    /// outside these signatures. Paged lookups such as GetRankList and GetUnionList take the page
    /// number as input and report the total through an allPage out parameter.
    /// </summary>
    public interface IServerService
    {
#region 人物

        /// <summary>
        /// 集群服务器登录
        /// 混合服务器登录
        /// </summary>
        /// <returns>返回登录是否成功</returns>

        [CommandID((int)ServerCommand.Login)]
        LoginType Login(out RoleData roleData, out DateTime nowTime);
        
        /// <summary>
        /// 注册角色
        /// </summary>
        /// <param name="name">船长姓名</param>
        /// <param name="bc_id">船员模板id</param>
        /// <returns></returns>
        [CommandID((int)ServerCommand.Register)]
        LoginType Register(string name, int bc_id);

#endregion
#region 船员

        /// <summary>
        /// 船员招募
        /// </summary>
        /// <param name="bbsp_id">花费</param>
        [CommandID((int)ServerCommand.EnlistBaby)]
        List<ItemValue> EnlistBaby(int bbsp_id, out Sys_User_Baby_Store sys_user_baby_store);

        /// <summary>
        /// 获取免费船员招募时间
        /// </summary>
        /// <param name="hundredSecond"></param>
        /// <param name="thousandSecond"></param>
        [CommandID((int)ServerCommand.GetEnlistFreeTime)]
        void GetEnlistFreeTime(out int hundredSecond, out int thousandSecond);
        /// <summary>
        /// 锁定船员
        /// </summary>
        [CommandID((int)ServerCommand.LockBaby)]
        bool LockBaby(long sub_id);

        /// <summary>
        /// 船员升星
        /// </summary>
        [CommandID((int)ServerCommand.BabyLeveUpStar)]
        Sys_User_Baby BabyLeveUpStar(long sub_id);
        /// <summary>
        /// 培养船员
        /// </summary>
        [CommandID((int)ServerCommand.BabyCulture)]
        int[] BabyCulture(long sub_id, int bbc_id, int num);
        /// <summary>
        /// 保存培养
        /// </summary>
        [CommandID((int)ServerCommand.SaveBabyCulture)]
        Sys_User_Baby SaveBabyCulture();
        /// <summary>
        /// 船员升级
        /// </summary>
        /// <param name="sub_id"></param>
        /// <param name="bi_id"></param>
        /// <param name="num"></param>
        [CommandID((int)ServerCommand.BabyLevelUp)]
        Sys_User_Baby BabyLevelUp(int sub_id, int bi_id, int num, out Sys_User_Item sys_user_item);

#endregion
#region 装备
        /// <summary>
        /// Identifies the equipment by a long sue_id, the same id type EquipEquipment takes, and
        /// reports only success or failure as a bool.
        /// </summary>
        [CommandID((int)ServerCommand.LevelUpEquipmentStar)]
        bool LevelUpEquipmentStar(long sue_id);
        /// <summary>
        /// 装备装备
        /// </summary>
        /// <param name="sub_id"></param>
        /// <param name="sue_id"></param>
        [CommandID((int)ServerCommand.EquipEquipment)]
        bool EquipEquipment(long sub_id, long sue_id);
        /// <summary>
        /// 卸载装备
        /// </summary>
        /// <param name="sub_id"></param>
        /// <param name="sue_equip_type"></param>
        [CommandID((int)ServerCommand.UnEquipEquipment)]
        bool UnEquipEquipment(long sub_id, int sue_equip_type);

#endregion
#region 阵型

        /// <summary>
        /// 布阵
        /// </summary>
        /// <param name="sub_id"></param>
        /// <param name="pos"></param>
        [CommandID((int)ServerCommand.Lineup)]
        List<Sys_User_Baby> Lineup(long sub_id, FormationPos pos);

#endregion

#region 商店
        /// <summary>
        /// Takes a RefreshType, which declares only Store, and returns nothing. RefreshStore below
        /// differs: it takes an int bs_id and returns a bool.
        /// </summary>
        [CommandID((int)ServerCommand.Refresh)]
        void Refresh(RefreshType type);

        /// <summary>
        /// 刷新商店
        /// </summary>
        [CommandID((int)ServerCommand.RefreshStore)]
        bool RefreshStore(int bs_id);
        /// <summary>
        /// 购买道具
        /// </summary>
        [CommandID((int)ServerCommand.BuyItem)]
        bool BuyItem(int bis_id);
        /// <summary>
        /// 购买合成物
        /// </summary>
        /// <param name="suis_id"></param>
        /// <returns></returns>
        [CommandID((int)ServerCommand.BuyStoreItem)]
        bool BuyStoreItem(int suis_id);

        /// <summary>
        /// 摇钱树
        /// </summary>
        /// <returns></returns>
        [CommandID((int)ServerCommand.GetMoneyTree)]
        int GetMoneyTree();

        /// <summary>
        /// 购买商店全部物品
        /// </summary>
        /// <param name="bs_id"></param>
        /// <returns></returns>
        [CommandID((int)ServerCommand.BuyAllStoreItem)]
        bool BuyAllStoreItem(int bs_id);

        /// <summary>
        /// 出售
        /// </summary>
        [CommandID((int)ServerCommand.SellItem)]
        int SellItem(long sell_item_id, GameItemType type);
        /// <summary>
        /// Sells by category and grade rather than by a single item. The type is a GameItemType
        /// (Item 10901 through SkillBookBaby 10906) and the quality is a Quality (None 10501
        /// through Super 10506). SellItem above instead names one item by its long id; both return
        /// an int.
        /// </summary>
        [CommandID((int)ServerCommand.SellItemByQuality)]
        int SellItemByQuality(GameItemType type, Quality quality);
        /// <summary>
        /// 购买格子
        /// </summary>
        [CommandID((int)ServerCommand.BuyPackCount)]
        Sys_User_Pack BuyPackCount(GameItemType type);


#endregion

#region 天梯赛
        /// <summary>
        /// 获取天梯赛信息
        /// </summary>
        [CommandID((int)ServerCommand.GetFightData)]
        LaddersRank GetFightData(out List<LaddersRank> fightRanks);

        /// <summary>
        /// 获取排行榜信息
        /// </summary>
        [CommandID((int)ServerCommand.GetRankList)]
        List<LaddersRank> GetRankList(int page, out int allPage);

        /// <summary>
        /// 购买天梯赛次数
        /// </summary>
        [CommandID((int)ServerCommand.BuyLadderFightCount)]
        int BuyLadderFightCount();

        /// <summary>
        /// 发起一次挑战
        /// </summary>

        [CommandID((int)ServerCommand.SetLadderFight)]
        bool SetLadderFight(long su_user_id, FightExtraMsg extraMsg);

        /// <summary>
        /// RankType selects among LevelRank 0, FCRank 1 and CopyRank 2. The result is a RankData
        /// list with no paging, unlike GetRankList, which returns LaddersRank entries for one
        /// requested page.
        /// </summary>
        [CommandID((int)ServerCommand.GetRanks)]
        List<RankData> GetRanks(RankType type);

#endregion

#region  战斗

        /// <summary>
        /// Takes no input and returns a FightResult (Win 0, Lose 1, Draw 2, Error 3) together with
        /// three out lists: fighter groups, fight data and item values. An implementer must assign
        /// all three even when the result is Error.
        /// </summary>
        [CommandID((int)ServerCommand.FightHeartBeat)]
        FightResult FightHeartBeat(out List<FighterGroup> fighters, out List<FightData> fightDatas, out List<ItemValue> itemValue);

        /// <summary>
        /// Names its target by an int next_fight_id and shares FightExtraMsg with SetLadderFight,
        /// which names its target by a long su_user_id instead. FightExtraMsg.Invalid is 0, and its
        /// other members run from 11801 to 11807.
        /// </summary>
        [CommandID((int)ServerCommand.SetCopyFight)]
        bool SetCopyFight(int next_fight_id, FightExtraMsg extraMsg);


        /// <summary>
        /// 挂机领取收益
        /// </summary>
        [CommandID((int)ServerCommand.GetOffLineFight)]
        List<ItemValue> GetOffLineFight(out int time_second, out int fightCount, out int winCount, out string bcg_name);
        /// <summary>
        /// 快速战斗
        /// </summary>
        [CommandID((int)ServerCommand.FastFight)]
        List<ItemValue> FastFight();

        /// <summary>
        /// 游戏设置
        /// </summary>
        /// <param name="qualitys"></param>
        /// <param name="isOpenChat"></param>
        [CommandID((int)ServerCommand.GameSeting)]
        bool GameSeting(List<Quality> qualitys, bool isOpenChat, out Sys_User_Seting sys_user_seting);


        /// <summary>
        /// Takes no arguments and returns a single FightStatistics object, so the caller cannot
        /// choose whose statistics come back.
        /// </summary>
        [CommandID((int)ServerCommand.GetFightStatistics)]
        FightStatistics GetFightStatistics();
        /// <summary>
        /// 购买挑战boss次数
        /// </summary>
        /// <returns></returns>
        [CommandID((int)ServerCommand.BuyBossFightCount)]
        Sys_User_Daily_Notes BuyBossFightCount();

#endregion
#region 奥义
        /// <summary>
        /// 拜访大师
        /// </summary>
        [CommandID((int)ServerCommand.VisitMaster)]
        List<Sys_User_Internal_Item> VisitMaster(Quality sellQuality, int money, out Sys_User_Internal sys_user_internal);
        /// <summary>
        /// 召见大师
        /// </summary>
        [CommandID((int)ServerCommand.CallMaster)]
        int CallMaster(int bio_id);
        /// <summary>
        /// 分解奥义
        /// </summary>
        [CommandID((int)ServerCommand.SellInternals)]
        List<Sys_User_Internal_Item> SellInternals(Quality sellQuality, out int sumHoneValue);
        /// <summary>
        /// Takes one long suii_id and returns that single item, reporting the honey total through
        /// sumHoneValue. SellInternals above also fills sumHoneValue, but it takes a Quality
        /// instead of an id and returns a list.
        /// </summary>
        [CommandID((int)ServerCommand.SellInternal)]
        Sys_User_Internal_Item SellInternal(long suii_id, out int sumHoneValue);
        /// <summary>
        /// 获取奥义列表
        /// </summary>
        [CommandID((int)ServerCommand.GetInternals)]
        List<Sys_User_Internal_Item> GetInternals();

        /// <summary>
        /// Single-item counterpart of GetInternals, keyed by the same long suii_id that
        /// SellInternal takes.
        /// </summary>
        [CommandID((int)ServerCommand.GetInternal)]
        Sys_User_Internal_Item GetInternal(long suii_id);
        /// <summary>
        /// 内功升级
        /// </summary>

        [CommandID((int)ServerCommand.LevelUpInternal)]
        bool LevelUpInternal(long sue_id);
#endregion
#region 联盟
        /// <summary>
        /// 帮会创建
        /// </summary>
        /// <param name="unionName"></param>
        [CommandID((int)ServerCommand.CreateUnion)]
        bool CreateUnion(string unionName);
        /// <summary>
        /// 进入联盟时，调用
        /// </summary>
        [CommandID((int)ServerCommand.EnterUnion)]
        Sys_Union EnterUnion(out Sys_User_Union sys_user_union);

        /// <summary>
        /// 查看联盟列表
        /// </summary>
        /// <param name="page"></param>
        [CommandID((int)ServerCommand.GetUnionList)]
        List<UnionData> GetUnionList(int page, out int allPage, out List<Sys_Union_Apply> sys_union_applys);
        /// <summary>
        /// 申请加入联盟
        /// </summary>
        /// <param name="su_id"></param>
        [CommandID((int)ServerCommand.ApplyAddUnion)]
        Sys_Union_Apply ApplyAddUnion(Guid su_id);
        /// <summary>
        /// 取消联盟申请
        /// </summary>
        /// <param name="su_id"></param>
        /// <returns></returns>
        [CommandID((int)ServerCommand.CancelAddUnion)]
        Sys_Union_Apply CancelAddUnion(Guid su_id);

        /// <summary>
        /// 获取联盟申请信息
        /// </summary>
        [CommandID((int)ServerCommand.GetApplyData)]
        List<ApplyData> GetApplyData();


        /// <summary>
        /// 同意申请
        /// </summary>
        /// <param name="sua_id"></param>
        [CommandID((int)ServerCommand.AgreeApply)]
        int AgreeApply(int sua_id);
        /// <summary>
        /// 拒绝申请
        /// </summary>
        /// <param name="sua_id"></param>
        [CommandID((int)ServerCommand.RefuseApply)]
        int RefuseApply(int sua_id);

        /// <summary>
        /// 踢出联盟
        /// </summary>
        /// <param name="su_user_id"></param>
        [CommandID((int)ServerCommand.TickOutMember)]
        long TickOutMember(long su_user_id);
        /// <summary>
        /// 任命新盟主
        /// </summary>
        /// <param name="suu_id"></param>
        [CommandID((int)ServerCommand.TransferUnion)]
        int TransferUnion(int suu_id);
        /// <summary>
        /// 离开联盟
        /// </summary>
        [CommandID((int)ServerCommand.LeaveUnion)]
        void LeaveUnion();
        /// <summary>
        ///修改联盟简介（只有会长可操作）
        /// </summary>
        /// <param name="desc"></param>
        [CommandID((int)ServerCommand.EditUnionDesc)]
        bool EditUnionDesc(string desc);

        /// <summary>
        ///修改联盟宣言（只有会长可以操作）
        /// </summary>
        /// <param name="decl"></param>
        [CommandID((int)ServerCommand.EditUnionDecl)]
        bool EditUnionDecl(string decl);


        /// <summary>
        ///联盟捐献
        /// </summary>
        /// <param name="moneyType"></param>
        /// <param name="moneyValue"></param>
        [CommandID((int)ServerCommand.UnionDonate)]
        Sys_User_Union UnionDonate(DataType moneyType, int moneyValue);

        /// <summary>
        ///联盟建设
        /// </summary>
        [CommandID((int)ServerCommand.UnionIncense)]
        bool UnionIncense(int bui_id);
        /// <summary>
        /// 获取联盟彩金记录
        /// </summary>
        [CommandID((int)ServerCommand.GetSysUnionIncense)]
        List<Sys_Union_Incense> GetSysUnionIncense();
        /// <summary>
        ///获取联盟成员
        /// </summary>
        [CommandID((int)ServerCommand.GetUserUnion)]
        List<UserUnion> GetUserUnion();



#endregion

        /// <summary>
        /// 熔炼
        /// </summary>
        [CommandID((int)ServerCommand.Fusion)]
        int Fusion(List<long> ids, GameItemType type, out List<ItemValue> itemValues);
        /// <summary>
        /// 刷新锻造装备
        /// </summary>
        [CommandID((int)ServerCommand.RefreshForgeEquipment)]
        Sys_User_Fusion RefreshForgeEquipment();

        /// <summary>
        /// 锻造装备
        /// </summary>
        [CommandID((int)ServerCommand.ForgeEquipment)]
        Sys_User_Fusion ForgeEquipment(out List<ItemValue> itemValues);

        /// <summary>
        /// 获取活动奖励
        /// </summary>
        [CommandID((int)ServerCommand.GetActivityReward)]
        Sys_User_Activity GetActivityReward(int sua_id);
        /// <summary>
        /// 获取任务奖励
        /// </summary>
        [CommandID((int)ServerCommand.GetTaskReward)]
        bool GetTaskReward(int sut_id);
        /// <summary>
        /// 获取月卡信息
        /// </summary>
        /// <returns></returns>
        [CommandID((int)ServerCommand.GetMonthCard)]
        bool GetMonthCard(out int lastDays);
        /// <summary>
        /// Takes no arguments and returns only a bool. The remaining days come from the lastDays
        /// out value of GetMonthCard, not from this call.
        /// </summary>
        [CommandID((int)ServerCommand.GetMonthCardReward)]
        bool GetMonthCardReward();
        /// <summary>
        /// 填写邀请码
        /// </summary>
        [CommandID((int)ServerCommand.InputInviteCode)]
        bool InputInviteCode(string su_invite_code);

        /// <summary>
        /// 获取任务邀请兑换记录
        /// </summary>
        [CommandID((int)ServerCommand.GetActivityStoreRecord)]
        List<Sys_User_Activity_Store> GetActivityStoreRecord(Guid sa_id);

        /// <summary>
        /// 活动商店购买
        /// </summary>
        [CommandID((int)ServerCommand.BuyActivityStoreItem)]
        Sys_User_Activity_Store BuyActivityStoreItem(int sas_id);

        /// <summary>
        /// 获取邮件附件奖励
        /// </summary>
        /// <returns></returns>
        [CommandID((int)ServerCommand.GetEMaillReward)]
        bool GetEMaillReward(long suem_id);

        /// <summary>
        /// 读邮件
        /// </summary>
        /// <returns></returns>
        [CommandID((int)ServerCommand.ReadEmail)]
        void ReadEmail(long suem_id);

        /// <summary>
        /// 客户端发送聊天信息
        /// </summary>
        /// <param name="chatMsg"></param>
        [CommandID((int)ServerCommand.SendToServer)]
        void SendToServer(string chatMsg);

        /// <summary>
        /// 玩家查看其他玩家数据
        /// </summary>
        [CommandID((int)ServerCommand.UserView)]
        RoleData UserView(long su_user_id);

    }

    /// <summary>
    /// Members appear in the same order and with the same names as the IServerService methods. Only
    /// Login has an explicit value, so each member's position in this list is its command id.
    /// </summary>
    public enum ServerCommand
    {
        /// <summary>
        /// This is the only explicit value. With 72 members, the run ends at UserView = 71.
        /// </summary>
        Login = 0,
        Register,
        EnlistBaby,
        GetEnlistFreeTime,
        LockBaby,
        BabyLeveUpStar,
        BabyCulture,
        SaveBabyCulture,
        BabyLevelUp,
        /// <summary>
        /// Takes id 9, the first equipment command, because nine members precede it.
        /// </summary>
        LevelUpEquipmentStar,
        EquipEquipment,
        UnEquipEquipment,
        Lineup,
        /// <summary>
        /// Refresh is 13 and RefreshStore is 14 here, while ClientCommand.RefreshStore is 502; the
        /// two enums number independently.
        /// </summary>
        Refresh,
        RefreshStore,
        BuyItem,
        BuyStoreItem,
        GetMoneyTree,
        BuyAllStoreItem,
        SellItem,
        SellItemByQuality,
        BuyPackCount,
        GetFightData,
        GetRankList,
        BuyLadderFightCount,
        SetLadderFight,
        GetRanks,
        FightHeartBeat,
        SetCopyFight,
        GetOffLineFight,
        FastFight,
        GameSeting,
        GetFightStatistics,
        BuyBossFightCount,
        VisitMaster,
        CallMaster,
        SellInternals,
        SellInternal,
        GetInternals,
        GetInternal,
        LevelUpInternal,
        /// <summary>
        /// Union commands occupy ids 41 through 57, from CreateUnion to GetUserUnion.
        /// </summary>
        CreateUnion,
        EnterUnion,
        GetUnionList,
        ApplyAddUnion,
        CancelAddUnion,
        GetApplyData,
        AgreeApply,
        RefuseApply,
        TickOutMember,
        TransferUnion,
        LeaveUnion,
        EditUnionDesc,
        EditUnionDecl,
        UnionDonate,
        UnionIncense,
        GetSysUnionIncense,
        GetUserUnion,
        /// <summary>
        /// Fusion is 58. Inserting, removing or moving any member above it would shift this id and
        /// every id after it.
        /// </summary>
        Fusion,
        RefreshForgeEquipment,
        ForgeEquipment,
        GetActivityReward,
        GetTaskReward,
        GetMonthCard,
        GetMonthCardReward,
        InputInviteCode,
        GetActivityStoreRecord,
        BuyActivityStoreItem,
        GetEMaillReward,
        ReadEmail,
        SendToServer,
        /// <summary>
        /// This is the last member, id 71. A member appended after it gets 72 without disturbing
        /// existing ids.
        /// </summary>
        UserView
    }
}
