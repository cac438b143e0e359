using GameLib.GameService;
using GameServer.Model;
using GameServer.ShareModel;

namespace GameServer.IService
{
    /// <summary>
    /// Ids for server-to-client pushes, matched to the CommandID attributes in the client's
    /// IClientService. 0-8 are implicit, Email jumps to 10 so 9 is unused, and 500-502 and 1000 are
    /// set explicitly.
    /// </summary>
    public enum ClientCommand
    {
        /// <summary>
        /// 刷新用户信息
        /// </summary>
        UpdateSysUser = 0,
        /// <summary>
        /// 刷新人物装备
        /// </summary>
        UpdateSysUserEquipment,
        /// <summary>
        /// 刷新人物船员
        /// </summary>
        UpdateSysUserBaby,
        /// <summary>
        /// 刷新人物物品
        /// </summary>
        UpdateSysUserItem,
        /// <summary>
        /// 刷新商店信息
        /// </summary>
        UpdateSysUserItemStore,

        /// <summary>
        /// Value 5.
        /// </summary>
        UpdateSysUserStore,
        /// <summary>
        /// 刷新每日记录
        /// </summary>
        UpdateSysUserDailyNotes,
        /// <summary>
        /// 刷新任务记录
        /// </summary>
        UpdateSysUserTask,
        /// <summary>
        /// 刷新副本
        /// </summary>
        UpdateSysUserCopyGroup,

        /// <summary>
        /// Explicit 10. The members after it count on from here: ReceiveChatMessage 11 up to
        /// UpdateSysUserRecharges 16.
        /// </summary>
        UpdateSysUserEmail = 10,

        ReceiveChatMessage,

        ReceiveSystemMessage,

        UpdateSysUserFightNote,
        /// <summary>
        /// 刷新活动
        /// </summary>
        UpdateSysUserActivitys,

        UpdateSysUnion,

        UpdateSysUserRecharges,

        /// <summary>
        /// Message and popup pushes start at 500, clear of the refresh ids.
        /// </summary>
        ShowMessage = 500,

        ShowItemList = 501,

        RefreshStore = 502,
        /// <summary>
        /// Set alone at 1000, apart from every other push.
        /// </summary>
        UpdateSysUserDataValue = 1000
        


    }
}
