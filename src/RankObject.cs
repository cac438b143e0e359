/*
 * Draws one leaderboard row; assigning mRankData redraws it immediately, and null hides it. The
 * top three positions show a medal icon and a highlighted background instead of the number.
 * Clicking the row sends a request to view that player.
 */
using UnityEngine;
using GameServer.ShareModel;
using Client;
using GameServer.IService;

public class RankObject : MonoBehaviour {
  private RankData rankData;
  /// <summary>
  /// Must be set before mRankData, because the redraw reads this value.
  /// </summary>
  public int RankValue;

  public UILabel LabelRankValue;
  public UILabel LabelPlayerName;
  public UILabel LabelPlayerVip;
  public UILabel LabelPlayerLevel;
  public UILabel LabelCopyName;
  public UILabel LabelPlayerFC;
  public UISprite RankIcon;
  public UISprite background;

  public RankData mRankData {
    get { return rankData; }
    set {
      rankData = value;
      UpdateInfo();
    }
  }

  private void UpdateInfo() {
    if (mRankData == null) {
      gameObject.SetActive(false);
      return;
    }
    gameObject.SetActive(true);
    LabelRankValue.text = RankValue.ToString();
    LabelPlayerName.text = mRankData.su_name;
    LabelPlayerVip.text = mRankData.su_vip.ToString();
    // A level or FC value of 0 is shown as blank rather than "0".
    LabelPlayerLevel.text = mRankData.su_level != 0 ? mRankData.su_level.ToString() : string.Empty;
    LabelCopyName.text =  mRankData.bcg_name;
    LabelPlayerFC.text = mRankData.su_FC != 0 ? mRankData.su_FC.ToString() : string.Empty;

    if (RankValue <= 3) {
      background.spriteName = "ui5_02";
      LabelRankValue.gameObject.SetActive(false);
      RankIcon.gameObject.SetActive(true);

      // The icons run in reverse order: rank 1 uses ui17_03 and rank 3 uses ui17_01.
      if (RankValue == 1) {
        RankIcon.spriteName = "ui17_03";
      }
      else if (RankValue == 2) {
        RankIcon.spriteName = "ui17_02";
      }
      else if (RankValue == 3) {
        RankIcon.spriteName = "ui17_01";
      }
      RankIcon.MakePixelPerfect();
    }
    else {
      background.spriteName = "ui5_01";
      RankIcon.gameObject.SetActive(false);
      LabelRankValue.gameObject.SetActive(true);
    }
  }

  void OnClickView() {
    // Hidden rows with null data send nothing.
    if (mRankData == null) {
      return;
    }
    CommonMethod.SendMsg(ServerCommand.UserView, new object[] { mRankData.su_user_id }, true);
  }
}
