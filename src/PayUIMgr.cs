/*
 * Drives the recharge screen: VIP progress, the first-recharge gift, the month card, the list of
 * normal recharge products, and a list of VIP privilege cards. Start registers a server handler
 * and draws every section once, and OnEnable redraws VIP progress each time the screen opens.
 * Purchase buttons write the price, product id and quantity to PlayerPrefs and then open the SDK
 * pay page. A new recharge record from the server is appended to the role data, and the VIP,
 * recharge and month-card sections are redrawn. monthCardDay is static and is set from
 * RewardInfoMgr's GetMonthCard handler.
 */
using UnityEngine;
using System.Collections.Generic;
using GameServer.BaseModel;
using Client;
using GameServer.IService;
using GameServer.Model;
using GameServer.ShareModel;
using GameLib.GameService;

public class PayUIMgr : MonoBehaviour {
  /// <summary>
  /// 0 Main
  /// 1 WIP
  /// 2 Grid Item
  /// 3 Grid
  /// </summary>
  public GameObject[] gos;
  public UISprite[] sprites;
  public UILabel[] labels;
  public Transform[] rewardItems;
  /// <summary>
  /// Row i shows normalRecharges[i], and ClickRechargeBtn depends on that same index pairing.
  /// </summary>
  public List<Transform> rechargeItems;
  private Base_Recharge monthCard;
  private List<Base_Recharge> normalRecharges;

  /// <summary>
  /// Days left on the month card; 0 or less means not bought or expired, which shows the price and
  /// enables buying.
  /// </summary>
  public static int monthCardDay;

  void Start() {
    // The predicate limits handling of recharge updates to when this screen's object still exists
    // and is active.
    Env.TheU3DClient.RegisterInvokeInstance(() => {
      return this.gameObject && this.gameObject.activeSelf;
    }, this, "UpdateSysUserRecharges", typeof(Sys_User_Recharge));

    RefreshFirstRechargeUI();
    RefreshMonthCardUI();
    RefreshRechargeUI();
    RefreshVipPowerUI();
  }

  void OnEnable() {
    RefreshVipUI();
  }

  /// <summary>
  /// 刷新VIP数据
  /// </summary>
  public void RefreshVipUI() {
    Base_Vip_Level_Up vipData = GameBaseData.BaseDatas.Base_Vip_Level_Ups.Find(c => c.bvlu_level == GameRoleData.RoleData.roleInfo.Sys_User.su_vip);
    // The bar fills by total recharge over this level's threshold; for example, 300 of 1000 gives
    // 0.3 and the label "300/1000".
    sprites[0].fillAmount = (float)GameRoleData.RoleData.roleInfo.Sys_User.su_total_recharge / (float)vipData.bblu_level_up_exp;
    labels[0].text = "VIP" + GameRoleData.RoleData.roleInfo.Sys_User.su_vip;
    labels[1].text = GameRoleData.RoleData.roleInfo.Sys_User.su_total_recharge.ToString() + "/" + vipData.bblu_level_up_exp;
    int rechargeValue = vipData.bblu_level_up_exp - GameRoleData.RoleData.roleInfo.Sys_User.su_total_recharge;
    // With 300 of 1000 the hint asks for 700 more to reach the next VIP level; at or past the
    // threshold the hint is blank.
    if (rechargeValue > 0) {
      labels[2].text = "再充值 [f7bd4e]" + rechargeValue + "[-] 宝石，即可升级为 [f7bd4e]VIP" + (GameRoleData.RoleData.roleInfo.Sys_User.su_vip + 1);
    }
    else {
      labels[2].text = string.Empty;
    }
  }

  /// <summary>
  /// 刷新首充礼包信息
  /// </summary>
  public void RefreshFirstRechargeUI() {
    Sys_Activity activity = GameRoleData.RoleData.roleInfo.Sys_Activitys.Find(c => c.sa_type == (int)ActivityType.First_Recharge);
    Sys_Activity_Reward activity_Reward = GameRoleData.RoleData.roleInfo.Sys_Activity_Rewards.Find(c => c.sa_id == activity.sa_id);
    // The reward text is ';'-separated entries, each "itemId,type,value"; for example, "1001,2,50"
    // gives item 1001, type 2, amount 50.
    string[] rewards = activity_Reward.sar_reward.Split(';');
    // Slots beyond the number of reward entries are hidden, and entries beyond the number of slots
    // are not shown.
    for (int i = 0; i < rewardItems.Length; i++) {
      if (i < rewards.Length) {
        string[] tempStr = rewards[i].Split(',');
        ItemValue itemValue = new ItemValue() { 
          nItemID = int.Parse(tempStr[0]),
          nType = int.Parse(tempStr[1]),
          nValue = int.Parse(tempStr[2])
        };
        rewardItems[i].GetComponent<Item>().mItemValue = itemValue;
        if (itemValue.nType == (int)ItemValue.EType.宝石) {
          // Gem rewards have their icon sprite forced to 66 by 66.
          rewardItems[i].FindChild("Sprite2").GetComponent<UISprite>().width = 66;
          rewardItems[i].FindChild("Sprite2").GetComponent<UISprite>().height = 66;
        }
        rewardItems[i].gameObject.SetActive(true);
      }
      else {
        rewardItems[i].gameObject.SetActive(false);
      }
    }
  }
  /// <summary>
  /// 如果没充值过和已经过期
  /// 显示价格
  /// 如果月卡没过期
  /// 显示已购买
  /// </summary>
  public void RefreshMonthCardUI() {
    monthCard = GameBaseData.BaseDatas.Base_Recharges.Find(c => c.br_type == (int)RechargeType.MonthCard);
    labels[3].text = monthCard.br_name;
    labels[4].text = monthCard.br_gold.ToString();
    labels[5].text = monthCard.br_desc;
    if (monthCardDay > 0) {
      labels[6].fontSize = 28;
      labels[6].text = "已购买";
    }
    else {
      labels[6].fontSize = 35;
      // The "0" format prints the price with no decimals, for example 30 rather than 30.00.
      labels[6].text = "¥" + monthCard.br_rmb.ToString("0");
    }
  }

  /// <summary>
  /// 刷新普通充值订单
  /// </summary>
  public void RefreshRechargeUI() {
    normalRecharges = GameBaseData.BaseDatas.Base_Recharges.FindAll(c => c.br_type == (int)RechargeType.NormalRecharge);
    for (int i = 0; i < rechargeItems.Count; i++) {
      if (i < normalRecharges.Count) {
        bool isCharged = GameRoleData.roleData.roleInfo.Sys_User_Recharges.Exists(c=> c.br_id == normalRecharges[i].br_id);
        // Sprite2 stays visible only on products the player has never bought.
        if (isCharged) {
          rechargeItems[i].FindChild("Sprite2").gameObject.SetActive(false);
        }
        else {
          rechargeItems[i].FindChild("Sprite2").gameObject.SetActive(true);
        }
        rechargeItems[i].FindChild("Label1").GetComponent<UILabel>().text = normalRecharges[i].br_gold.ToString();
        rechargeItems[i].FindChild("Label2").GetComponent<UILabel>().text = "¥" + normalRecharges[i].br_rmb.ToString("0");
        rechargeItems[i].FindChild("Label0").GetComponent<UILabel>().text = normalRecharges[i].br_desc;
        rechargeItems[i].gameObject.SetActive(true);
      }
      else {
        rechargeItems[i].gameObject.SetActive(false);
      }
    }
  }

  public void RefreshVipPowerUI() {
    // Privilege rows come from base data with ids from 100200 up to but not including 100300.
    List<Base_Data> baseDatas = GameBaseData.BaseDatas.Base_Datas.FindAll(c => c.bd_id >= 100200 && c.bd_id < 100300);
    float offSet = 0;
    foreach (var baseData in baseDatas) {
      // Each call appends new clones of the gos[2] template under gos[3] without removing earlier
      // ones, and Start is the only caller shown.
      Transform grid = Instantiate(gos[2].transform) as Transform; // Gird item
      grid.parent = gos[3].transform;
      grid.localScale = Vector3.one;
      grid.localPosition = new Vector3(0, -offSet, 0);
      // Cards stack downward 340 units apart: y is 0, then -340, then -680.
      offSet += 340f;
      grid.FindChild("Label0").GetComponent<UILabel>().text = "VIP" + baseData.bd_type + "  特权";
      grid.FindChild("Label1").GetComponent<UILabel>().text = baseData.bd_desc;
      grid.FindChild("Label2").GetComponent<UILabel>().text = baseData.bd_str_value;
    }
  }

  public void OpenVipPowerUI() {
    gos[0].gameObject.SetActive(false);
    gos[1].gameObject.SetActive(true);
  }

  public void CloseVipPowerUI() {
    gos[0].gameObject.SetActive(true);
    gos[1].gameObject.SetActive(false);
  }

  public void ClickBuyMonthCardBtn() {
    if (monthCardDay <= 0) {
      // The price is cast to int, which drops any fractional part.
      PlayerPrefs.SetInt("chongzhi_price_gj", (int)monthCard.br_rmb);
      PlayerPrefs.SetInt("chongzhi_store_item_id_gj", monthCard.br_id);
      PlayerPrefs.SetInt("chongzhi_item_number_gj", 1);
      LoginScript.ShowSDKPayPage();
    }
  }

  public void ClickRechargeBtn() {
    // Finds which row was clicked; the clicked button has to be the row transform itself, and that
    // index selects the product.
    int index = rechargeItems.FindIndex(c => c == UIButton.current.transform);
    PlayerPrefs.SetInt("chongzhi_price_gj", (int)normalRecharges[index].br_rmb);
    PlayerPrefs.SetInt("chongzhi_store_item_id_gj", normalRecharges[index].br_id);
    PlayerPrefs.SetInt("chongzhi_item_number_gj", 1);
    LoginScript.ShowSDKPayPage();
  }

  [MethodType(MethodTypeEnum.Normal), CommandID(ClientCommand.UpdateSysUserRecharges)]
  public void UpdateSysUserRecharges(Sys_User_Recharge mSysUserRecharge) {
    // The record is appended without checking for duplicates.
    GameRoleData.roleData.roleInfo.Sys_User_Recharges.Add(mSysUserRecharge);
    RefreshVipUI();
    RefreshRechargeUI();
    RefreshMonthCardUI();
  }
}
