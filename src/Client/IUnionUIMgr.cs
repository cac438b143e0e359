using System.Collections.Generic;
using GameServer.Model;
using GameServer.ShareModel;

namespace Client
{
    /// <summary>
    /// Screen callbacks for alliance views. RefreshUnionList takes the two lists that GetUnionList
    /// returns: pending applications through its out value, and union data as its return value. The
    /// methods without arguments only redraw their panel from data already held by the client.
    /// </summary>
    public interface IUnionUIMgr
    {
        /// <summary>
        /// 刷新联盟列表信息
        /// </summary>
        /// <param name="mUnionApplyList"></param>
        /// <param name="mUnionDataList"></param>
        void RefreshUnionList(List<Sys_Union_Apply> mUnionApplyList, List<UnionData> mUnionDataList);
        /// <summary>
        /// 刷新联盟基础信息
        /// </summary>
        /// <param name="mSysUnion"></param>
        void RefreshUnionBase(Sys_Union mSysUnion);

        /// <summary>
        /// 刷新联盟成员信息
        /// </summary>
        /// <param name="mUnionMember"></param>
        void RefreshUnionMember(List<UserUnion> mUnionMember);

        /// <summary>
        /// 刷新联盟建设记录
        /// </summary>
        /// <param name="mUnionIncenseLog"></param>
        void RefreshUnionIncenseLog(List<Sys_Union_Incense> mUnionIncenseLog);

        /// <summary>
        /// 刷新联盟捐献界面
        /// </summary>
        void RefreshUnionDonateUI();

        /// <summary>
        /// 刷新联盟商店
        /// </summary>
        void RefreshUnionStoreUI();

        /// <summary>
        /// 刷新联盟申请界面
        /// </summary>
        void RefreshUnionApplyUI();

        /// <summary>
        /// 离开联盟
        /// </summary>
        void LeaveUnion();
    }
}
