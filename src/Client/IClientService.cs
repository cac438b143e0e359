/*
 * Declares the calls the server pushes to the client. Each one is a void method, so no result
 * travels back through the same call. Every method carries a CommandID attribute whose integer is
 * cast from a GameServer.IService.ClientCommand member. Each of that enum's twenty members is used
 * by exactly one method here. Payloads are model objects, or lists of them, from GameServer.Model
 * and GameServer.ShareModel, plus a few plain strings, ints and enums.
 */
using GameLib.GameService;
using GameServer.Model;
using System.Collections.Generic;
using GameServer.ShareModel;

namespace Client
{
    /// <summary>
    /// ClientCommand numbers 0 through 8 implicitly, then uses explicit values 10, 500, 501, 502
    /// and 1000, so 9 is unused. For example, UpdateSysUserEmail carries 10 and ReceiveChatMessage
    /// carries 11. Inserting a member inside an implicit run shifts every implicit value after it
    /// up to the next explicit one. A new member placed after UpdateSysUserItem would move
    /// UpdateSysUserItemStore from 4 to 5 and UpdateSysUserCopyGroup from 8 to 9, which changes the
    /// ids these attributes carry.
    /// </summary>
    public interface IClientService
    {
        //刷新用户信息
        [CommandID((int)GameServer.IService.ClientCommand.UpdateSysUser)]
        void UpdateSysUser(Sys_User mSysUser);

        //刷新用户数据表
        [CommandID((int)GameServer.IService.ClientCommand.UpdateSysUserDataValue)]
        void UpdateSysUserDataValue(DataType nType, List<long> Values);

        //刷新人物装备信息
        [CommandID((int)GameServer.IService.ClientCommand.UpdateSysUserEquipment)]
        void UpdateSysUserEquipment(List<Sys_User_Equipment> mSysUserEquipments, List<Sys_User_Equipment_Extra_Attribute> mSysUserEquipmentsExtraAttribute);
        ////刷新人物船员
        [CommandID((int)GameServer.IService.ClientCommand.UpdateSysUserBaby)]
        void UpdateSysUserBaby(List<Sys_User_Baby> mSysUserBabys);
        ////刷新人物物品
        [CommandID((int)GameServer.IService.ClientCommand.UpdateSysUserItem)]
        void UpdateSysUserItem(List<Sys_User_Item> mSysUserItems);

        //显示提示消息

        [CommandID((int)GameServer.IService.ClientCommand.ShowMessage)]
        void ShowMessage(string str);



        //显示物品组消息
        [CommandID((int)GameServer.IService.ClientCommand.ShowItemList)]
        void ShowItemList(List<ItemValue> mItemValues);




        //刷新商店信息
        [CommandID((int)GameServer.IService.ClientCommand.UpdateSysUserItemStore)]
        void UpdateSysUserItemStore(List<Sys_User_Item_Store> mSysUserItemStore, int ReplaceID);
        ////刷新商店类
        [CommandID((int)GameServer.IService.ClientCommand.UpdateSysUserStore)]
        void UpdateSysUserStore(List<Sys_User_Store> mSysUserStore);
        ////刷新每日记录信息
        [CommandID((int)GameServer.IService.ClientCommand.UpdateSysUserDailyNotes)]
        void UpdateSysUserDailyNotes(Sys_User_Daily_Notes mSysUserDailyNotes);
        ////刷新任务信息
        [CommandID((int)GameServer.IService.ClientCommand.UpdateSysUserTask)]
        void UpdateSysUserTask(Sys_User_Task mSysUserTask);
        //刷新副本信息
        [CommandID((int)GameServer.IService.ClientCommand.UpdateSysUserCopyGroup)]
        void UpdateSysUserCopyGroup(List<Sys_User_Copy_Group> mSysUserCopyGroup);


        //刷新商店整体

        [CommandID((int)GameServer.IService.ClientCommand.RefreshStore)]
        void RefreshStore(RefreshType mRefreshType);

        ////刷新邮件信息
        [CommandID((int)GameServer.IService.ClientCommand.UpdateSysUserEmail)]
        void UpdateSysUserEmail(List<Sys_User_Email> mSysUserEmail);

        /// <summary>
        /// 聊天信息返回
        /// </summary>
        /// <param name="mChatInfo"></param>
        [CommandID((int)GameServer.IService.ClientCommand.ReceiveChatMessage)]
        void ReceiveChatMessage(ChatInfo mChatInfo);

        /// <summary>
        /// 刷新用户小喇叭消息
        /// </summary>
        /// <param name="message"></param>
        [CommandID((int)GameServer.IService.ClientCommand.ReceiveSystemMessage)]
        void ReceiveSystemMessage(string message);


        /// <summary>
        /// 刷新炼狱信息
        /// </summary>
        /// <param name="mSysUserFightNote"></param>
        [CommandID((int)GameServer.IService.ClientCommand.UpdateSysUserFightNote)]
        void UpdateSysUserFightNote(Sys_User_Fight_Notes mSysUserFightNote);

        /// <summary>
        /// 刷新活动数据
        /// </summary>
        /// <param name="mSysUserActivitys"></param>
        [CommandID((int)GameServer.IService.ClientCommand.UpdateSysUserActivitys)]
        void UpdateSysUserActivitys(List<Sys_User_Activity> mSysUserActivitys);
        /// <summary>
        /// 刷新联盟信息
        /// </summary>

        [CommandID((int)GameServer.IService.ClientCommand.UpdateSysUnion)]
        void UpdateSysUnion(Sys_Union mSysUnion);

        /// <summary>
        /// 刷新充值记录信息
        /// </summary>
        /// <param name="mSysUserRecharge"></param>
        [CommandID((int)GameServer.IService.ClientCommand.UpdateSysUserRecharges)]
        void UpdateSysUserRecharges(Sys_User_Recharge mSysUserRecharge);

    }
}
