/*
 * Callbacks a ladder screen implements to redraw the opponent list, challenge count, paged
 * rankings, store items and reputation.
 */
using System.Collections.Generic;
using GameServer.BaseModel;
using GameServer.Model;
using GameServer.ShareModel;

namespace Client
{
    public interface IFightingUIMgr
    {
        void RefreshFightingUI(List<LaddersRank> mOppoRankInfo, LaddersRank mRankInfo);

        void RefreshFightingNum(int mFightingNum);

        /// <summary>
        /// The parameter types line up with IServerService.GetRankList: its LaddersRank list, its
        /// allPage output and its page argument.
        /// </summary>
        void RefreshRankUI(List<LaddersRank> mRankInfoList, int mAllPage, int mPage);

        /// <summary>
        /// 刷新商店UI
        /// </summary>
        /// <param name="mItemInfoList">商店物品信息</param>
        void RefreshStoreUI(List<Base_Item_Store> mItemInfoList);

        /// <summary>
        /// 刷新声望
        /// </summary>
        /// <param name="mReputation"></param>
        void RefreshReputation(int mReputation);
       
    }
}
