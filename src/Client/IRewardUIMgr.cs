/*
 * Callbacks that redraw month-card days and validity, and the task list.
 */
using System.Collections.Generic;
using GameServer.Model;

namespace Client
{
    public interface IRewardUIMgr
    {
        void RefreshMonthCardUI(int mLastDay, bool mValid);

        void RefreshTaskUI(List<Sys_User_Task> mTaskInfoList);
    }
}
