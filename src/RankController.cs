/*
 * Shows a leaderboard from the server's GetRanks reply, reusing rows named "Rank00", "Rank01" and
 * so on, and creating them only when missing. Clicking a category toggle requests that ranking and
 * disables all toggle colliders until the reply has been drawn. The reply also gives the player's
 * own position, if present.
 */
using UnityEngine;
using GameLib.GameService;
using Client;
using System.Collections.Generic;
using GameServer.ShareModel;
using GameServer.IService;
using System;

public class RankController : MonoBehaviour {
  public Transform RankList;
  public GameObject RankPrefab;
  public UILabel MyRank;

  void Awake() {
    Env.TheU3DClient.RegisterInvokeInstance(null, this, "GetRanks", typeof(List<RankData>));
  }

  [MethodType(MethodTypeEnum.Coroutine), CommandID(ServerCommand.GetRanks)]
  public void GetRanks(List<RankData> ranks) {
    UpdateRankList(ranks);
  }

  private void UpdateRankList(List<RankData> ranks) {
    if (ranks == null) {
      ranks = new List<RankData>();
    }

    int myRank = 0;
    for (int i = 0; i < ranks.Count; i++) {
      // myRank is the 1-based position of the first entry with the current user's id; 0 means the
      // player is absent.
      if (myRank <= 0 && ranks[i].su_user_id == GameRoleData.RoleData.roleInfo.Sys_User.su_user_id) {
        myRank = i + 1;
      }
      Transform row = RankList.FindChild("Rank" + i.ToString("00"));
      if (row == null) {
        row = CommonMethod.CreatePrefab(RankPrefab, RankList, "Rank" + i.ToString("00"));
      }
      // RankValue is set before mRankData because the mRankData setter redraws the row and reads
      // RankValue.
      row.GetComponent<RankObject>().RankValue = i + 1;
      row.GetComponent<RankObject>().mRankData = ranks[i];
    }
    for (int i = ranks.Count; i < RankList.childCount; i++) {
      // Leftover rows from a longer earlier list get null data, which hides them.
      RankList.FindChild("Rank" + i.ToString("00")).GetComponent<RankObject>().mRankData = null;
    }
    SetToggle(true);
    RankList.GetComponent<UIGrid>().Reposition();
    RankList.GetComponent<UIScrollView>().ResetPosition();
    // Scrolling is enabled only when there are 7 or more entries.
    RankList.GetComponent<UIScrollView>().enabled = ranks.Count >= 7;

    MyRank.text = "我的排名    ";
    if (myRank > 0) {
      MyRank.text += "第" + myRank + "名";
    }
    else {
      MyRank.text += "暂未上榜";
    }
  }

  void OnClickCheck(GameObject go) {
    // The toggle's name holds the rank type number; for example, "Toggle3" requests rank type 3.
    RankType rankType = (RankType)int.Parse(go.name.Replace("Toggle", string.Empty));
    CommonMethod.SendMsg(ServerCommand.GetRanks, new object[] { rankType }, true);
    SetToggle(false);
  }

  private void SetToggle(bool value) {
    var colliders = transform.FindChild("CheckBox").GetComponentsInChildren<BoxCollider>();
    foreach (var collider in colliders) {
      collider.enabled = value;
    }
  }
}
