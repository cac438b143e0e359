/*
 * Keeps one shared instance that holds the player's task list in step with the server and forwards
 * month-card data to whichever reward UI is attached in rewardUI. The first read of Instance
 * creates the object and registers its GetMonthCard and GetMonthCardReward handlers with the
 * client. A successful month-card claim sends a GetMonthCard request, whose reply the GetMonthCard
 * handler uses to redraw the card and set PayUIMgr.monthCardDay.
 */
using GameLib.GameService;
using GameServer.IService;
using GameServer.Model;
using UnityEngine;

namespace Client {
  public class RewardInfoMgr {

    public IRewardUIMgr rewardUI;
    private static RewardInfoMgr instance;

    private RewardInfoMgr() { }

    public static RewardInfoMgr Instance {
      get {
        // Handler registration happens only here, so the handlers exist only after some code has
        // read Instance.
        if (instance == null) {
          instance = new RewardInfoMgr();
          Env.TheU3DClient.RegisterInvokeInstance(null, instance, "GetMonthCard", typeof(int), typeof(bool));
          Env.TheU3DClient.RegisterInvokeInstance(null, instance, "GetMonthCardReward", typeof(bool));
        }
        return instance;
      }
    }

    public void UpdateSysUserTask() {
      if (rewardUI != null) {
        rewardUI.RefreshTaskUI(GameRoleData.RoleData.roleInfo.Sys_User_Tasks);
      }
    }

    [CommandID(ClientCommand.UpdateSysUserTask), MethodType(MethodTypeEnum.Normal)]
    public void UpdateSysUserTask(Sys_User_Task mSysUserTask) {
      // Removing every entry with the same sut_id first means an update replaces the old copy, and
      // a claimed task (sut_is_get_reward not 0) drops out of the list entirely.
      GameRoleData.RoleData.roleInfo.Sys_User_Tasks.RemoveAll(c => c.sut_id == mSysUserTask.sut_id);
      if(mSysUserTask.sut_is_get_reward == 0) {
        GameRoleData.RoleData.roleInfo.Sys_User_Tasks.Add(mSysUserTask);
      }     
      if (rewardUI != null) {
        rewardUI.RefreshTaskUI(GameRoleData.RoleData.roleInfo.Sys_User_Tasks);
      }
    }

    /// <summary>
    /// 获取月卡信息
    /// </summary>
    [MethodType(MethodTypeEnum.Coroutine), CommandID(ServerCommand.GetMonthCard)]
    public void GetMonthCard(int mLastDay,bool mValid) {
      // When no reward UI is attached, PayUIMgr.monthCardDay is not updated either.
      if (rewardUI != null) {
        rewardUI.RefreshMonthCardUI(mLastDay, mValid);
        PayUIMgr.monthCardDay = mLastDay;
      }
    }

    /// <summary>
    /// 领取月卡奖励
    /// </summary>
    [CommandID(ServerCommand.GetMonthCardReward), MethodType(MethodTypeEnum.Coroutine)]
    public void GetMonthCardReward(bool mSuccess) {
      if (mSuccess) {
        // Asks again for the month-card state, so the card shows its new remaining days after a
        // successful claim.
        CommonMethod.SendMsg(ServerCommand.GetMonthCard, new object[0], true);
      }
    }
  }
  }
