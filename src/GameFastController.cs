/*
 * Quick-fight purchase dialog: on enable it computes today's remaining quick fights from the VIP
 * table and shows the price of the next one. Saving closes the dialog and, when allowed, sends
 * FastFight and opens the result panel in gos[0]. That panel's component, not this one, is
 * registered for the FastFight reply.
 */
using GameLib.GameService;
using GameServer.BaseModel;
using System.Linq;
using UnityEngine;
using GameServer.ShareModel;
using static Client.Env;
using GameServer.IService;

public class GameFastController : MonoBehaviour
{

    /// <summary>
    /// Element 0 must hold a GameFastFightInfoController; it is registered for replies and opened
    /// on save.
    /// </summary>
    public GameObject[] gos;
    private bool canFight = true;

    void Awake()
    {
        // Registers the result panel's controller as the receiver, so the reply lands where the
        // result is displayed.
        TheU3DClient.RegisterInvokeInstance(null, gos[0].GetComponent<GameFastFightInfoController>(), "FastFight", typeof(System.Collections.Generic.List<ItemValue>));
    }


    void OnEnable()
    {
        int vipLevel = Client.GameRoleData.RoleData.roleInfo.Sys_User.su_vip;
        int fastFightCount = Client.GameRoleData.RoleData.roleInfo.Sys_User_Daily_Notes.sudn_fast_fight_count;


        // Quick fights left = the VIP level's DailyFastFight minus quick fights used today, floored
        // at 0.
        Base_Vip_Reward base_vip_reward = Client.GameBaseData.baseDatas.Base_Vip_Rewards.Where(c => c.bvr_type == (int)VipRewardType.DailyFastFight && c.vip_level == vipLevel).OrderByDescending(x => x.vip_level).FirstOrDefault();
        int fastFightsLeft = base_vip_reward.bvr_count - fastFightCount;
        if (fastFightsLeft < 0) fastFightsLeft = 0;

        UILabel labelVip = transform.FindChild("LabelVIP").GetComponent<UILabel>();
        labelVip.text = "(您是VIP" + vipLevel + ",今天剩余购买次数" + fastFightsLeft + "次)";

        UILabel labelZhuanShiValue = transform.FindChild("LabelZhuanShiValue").GetComponent<UILabel>();

        // The price shown is for the next fight: bp_count = fights used + 1, e.g. 2 used selects
        // the row with count 3.
        if (fastFightCount < base_vip_reward.bvr_count)
        {
            canFight = true;
            fastFightCount++;
            Base_Price base_price = Client.GameBaseData.baseDatas.Base_Prices.Where(c => c.bp_type == (int)BasePriceType.FastFight && c.bp_count == fastFightCount).OrderByDescending(x => x.bp_count).FirstOrDefault();
            labelZhuanShiValue.text = base_price.bp_money.ToString();
            
        }
        else
        {
            // With no fights left, the price shows 0 and canFight blocks the request on save.
            labelZhuanShiValue.text = "0";
            canFight = false;
        }

    }

    private void OnCloseClick()
    {
        gameObject.SetActive(false);
    }

    private void OnBtnCancelClick()
    {
        gameObject.SetActive(false);
    }

    private void OnBtnSaveClick()
    {
        // The dialog closes in both branches; the result panel then starts its waiting text in its
        // own OnEnable.
        gameObject.SetActive(false);
        if (canFight)
        {
            CommonMethod.SendMsg(ServerCommand.FastFight, new object[0], true);
            gos[0].gameObject.SetActive(true);
        }
        else {
            WindowsManager.ShowMessage.Show("今天剩余购买次数不足！");
        }
    }
}
