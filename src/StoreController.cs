/*
 * Drives the store window. One page shows the item store slots with the lucky value, the refresh
 * price and a countdown to the next refresh. The other is a money tree page whose daily purchases
 * are limited by VIP level. On enable the window registers the server reply handlers, shows money,
 * starts the countdown and subscribes UpdateMoney to money changes; on disable it drops that
 * subscription. Buying everything is checked locally for money and pack space before the request
 * goes out, and the GetMoneyTree reply stores the new daily count and redraws its page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameServer.IService;
using Client;
using GameServer.ShareModel;
using GameServer.Model;
using GameLib.GameService;
using GameServer.BaseModel;
using System;

public class StoreController : MonoBehaviour {


    /// <summary>
    /// Every store lookup in this class uses this single store ID.
    /// </summary>
    public const int ItemStoreID = 1;
    /// <summary>
    /// Format for the remaining daily money tree purchases; the bracketed codes colour the number.
    /// </summary>
    public const string MoneyTreeText = "(今日还可购买 [d9ff3c]{0}[-] 个)";

    public UISprite Avatar;
    public UISprite AvatarBG;

    public UILabel labelMoney, labelIngot, LuckyNum, RefreshTime, RefreshPrice,  
    labelPrice, labelBuyCount, labelDesc;

    public UISprite RefreshMoneyIcon, MoneyIcon;

    public Transform ItemList;

    public GameObject BtnBuy;

    public static StoreController mInstance;



    private void OnEnable()
    {
        Env.TheU3DClient.RegisterInvokeInstance(null, this, "BuyStoreItem", new Type[] { typeof(bool) });
        Env.TheU3DClient.RegisterInvokeInstance(null, this, "BuyAllStoreItem", new Type[] { typeof(bool) });
        Env.TheU3DClient.RegisterInvokeInstance(null, this, "GetMoneyTree", new Type[] { typeof(int) });

        UpdateMoney();
        UpdateRefreshTime();
        // Paired with the removal in OnDisable, so a closed window stops receiving money updates.
        GameManager.AddMoneyDelegate(UpdateMoney, true);
        mInstance = this;
    }
    private void OnDisable()
    {
        GameManager.AddMoneyDelegate(UpdateMoney, false);
        mInstance = null;
    }

    void UpdateMoney()
    {
        labelMoney.text = "贝里:" + CommonMethod.SwapNum(GameRoleData.RoleData.PlayerMoney);
        labelIngot.text = "宝石:" + CommonMethod.SwapNum(GameRoleData.RoleData.PlayerIngot);
    }

    [MethodType(MethodTypeEnum.Receive)]
    [CommandID(ServerCommand.BuyStoreItem)]
    public void BuyStoreItem(bool value)
    {
        if (value)
        {
        }
    }
    [CommandID(ServerCommand.BuyAllStoreItem)]
    [MethodType(MethodTypeEnum.Receive)]
    public void BuyAllStoreItem(bool value)
    {
        if (value)
        {
        }
    }


    public void UpdateItemStoreInfo(bool UpdateList = true)
    {
        UpdateAvatar();
        if (UpdateList) UpdateItemList();
        // The lucky value comes from the role's own record for this store, while the refresh price
        // comes from the store's base data.
        LuckyNum.text = GameRoleData.RoleData.roleInfo.Sys_User_Store.FirstOrDefault(c => c.bs_id == ItemStoreID).sus_luck_value.ToString();
        Base_Store baseStore = GameBaseData.BaseDatas.Base_Stores.FirstOrDefault(c => c.bs_id == ItemStoreID);
        CommonMethod.SetMoneyIcon(baseStore.bs_refresh_price_type, RefreshMoneyIcon);
        RefreshPrice.text = baseStore.bs_refresh_price.ToString();
    }

    void UpdateItemList()
    {

        // Items are placed in slots by suis_pos, and slots past the end of the list get null.
        List<Sys_User_Item_Store> itemStoreList = GameRoleData.RoleData.roleInfo.Sys_User_Item_Stores.Where(c => c.bs_id == ItemStoreID).OrderBy(c => c.suis_pos).ToList();
        for (int i = 0; i < ItemList.childCount; i++)
        {
            var storeItem = ItemList.FindChild("Item" + i.ToString("00")).GetComponent<StoreItemObject>();
            storeItem.UserItemStore = i < itemStoreList.Count ? itemStoreList[i] : null;
        }
    }

    void UpdateAvatar()
    {
        CommonMethod.SetMyAvatar(Avatar, AvatarBG);
    }


    DateTime endTime;
    /// <summary>
    /// Setting the end time stops any running countdown and starts a new one, so only one coroutine
    /// updates the label.
    /// </summary>
    DateTime EndTime
    {
        get { return endTime; }
        set
        {
            endTime = value;
            StopAllCoroutines();
            StartCoroutine(StartTiming());

        }
    }
    public void UpdateRefreshTime()
    {

        Base_Store baseStore = GameBaseData.BaseDatas.Base_Stores.FirstOrDefault(c => c.bs_id == ItemStoreID);
        // Refresh times are the timers in the store's timer group, each parsed as a time of day.
        var timerList = GameBaseData.BaseDatas.Base_Timers.Where(c => c.bt_group_id == baseStore.bt_group_id);
        var userStore = GameRoleData.RoleData.roleInfo.Sys_User_Store.FirstOrDefault(c => c.bs_id == ItemStoreID);

        List<DateTime> dateTimeList = new List<DateTime>();
        foreach (var timer in timerList)
        {
            DateTime dateTime = DateTime.Parse(timer.bt_time);
            // Each timer's time of day is pushed forward a day at a time until it is after the
            // last refresh; e.g. last refresh at 21:00 with timers 09:00 and 21:00 gives
            // tomorrow 09:00 and tomorrow 21:00.
            while (dateTime <= userStore.sus_refresh_time)
            {
                dateTime = dateTime.AddDays(1);
            }
            dateTimeList.Add(dateTime);
        }
        // The earliest upcoming time wins. With no timers, FirstOrDefault gives DateTime.MinValue
        // and the countdown ends at once.
        EndTime = dateTimeList.OrderBy(c => c).FirstOrDefault();
    }

    IEnumerator StartTiming()
    {
        // Remaining time is measured against server time, which is read again each second.
        TimeSpan ts = EndTime - GameRoleData.RoleData.ServerTime;
        while (true)
        {
            // Hours include whole days, so 1 day 2 hours 5 minutes shows 26:05:00.
            RefreshTime.text = (ts.Days * 24 + ts.Hours).ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
            // The label is written before this check, so a past end time briefly gets negative
            // text, which is then replaced by 00:00:00 in the same step.
            if (ts < TimeSpan.Zero) break;
            yield return new WaitForSeconds(1);
            ts = EndTime - GameRoleData.RoleData.ServerTime;
        }
        RefreshTime.text = "00:00:00";
    }

    void OnClickRefresh()
    {
        CommonMethod.SendMsg(ServerCommand.RefreshStore, new object[] { ItemStoreID }, true);
    }

    void OnClickBuyAll()
    {


        // Prices are totalled per currency and items are counted per pack type across every slot
        // in this store.
        List<Sys_User_Item_Store> itemStoreList = GameRoleData.RoleData.roleInfo.Sys_User_Item_Stores.Where(c => c.bs_id == ItemStoreID).ToList();
        int sumGoldCoin = 0;
        int sumIngot = 0;

        int equip = 0;
        int baby = 0;
        int elixir = 0;
        int skillbook = 0;
        foreach (var itemStore in itemStoreList)
        {
            Base_Item_Store baseItemStore = GameBaseData.BaseDatas.Base_Item_Stores.FirstOrDefault(c => c.bis_id == itemStore.bis_id);
            // Only Coin and Gold prices are summed; any other price type adds nothing.
            if (baseItemStore.bis_price_type == (int)DataType.Coin)
            {
                sumGoldCoin += baseItemStore.bis_price;
            }
            else if (baseItemStore.bis_price_type == (int)DataType.Gold)
            {
                sumIngot += baseItemStore.bis_price;
            }

            if (baseItemStore.bis_item_type == (int)GameItemType.Equipment)
            {
                equip += 1;
            }
            else if (baseItemStore.bis_item_type == (int)GameItemType.Baby)
            {
                baby += 1;
            }
            else if (baseItemStore.bis_item_type == (int)GameItemType.Elixir)
            {
                elixir += 1;
            }
            else if (baseItemStore.bis_item_type == (int)GameItemType.SkillBookBaby)
            {
                skillbook += 1;
            }


        }

        // Any shortfall in money or pack space returns without sending the request.
        if (!CommonMethod.HaveEnoughMoney((int)DataType.Coin, sumGoldCoin) || !CommonMethod.HaveEnoughMoney((int)DataType.Gold, sumIngot))
        {
            return;
        }
        if (!CommonMethod.HaveEnoughPack((int)GameItemType.Equipment, equip) || !CommonMethod.HaveEnoughPack((int)GameItemType.Baby, baby) || !CommonMethod.HaveEnoughPack((int)GameItemType.Elixir, elixir) || !CommonMethod.HaveEnoughPack((int)GameItemType.SkillBookBaby, skillbook))
        {
            return;
        }

        CommonMethod.SendMsg(ServerCommand.BuyAllStoreItem, new object[] { ItemStoreID }, true);
    }

    #region 摇钱树

    [CommandID(ServerCommand.GetMoneyTree)]
    [MethodType(MethodTypeEnum.Receive)]
    public void GetMoneyTree(int value)
    {
        // value is the new daily purchase count, so a rise means the purchase went through.
        if (value > GameRoleData.RoleData.roleInfo.Sys_User_Daily_Notes.sudn_money_tree_count)
        {
            WindowsManager.ShowMessage.Show("购买成功");
        }
        GameRoleData.RoleData.roleInfo.Sys_User_Daily_Notes.sudn_money_tree_count = value;
        UpdateMoneyTreeInfo();
    }
    void UpdateMoneyTreeInfo()
    {
        // The price row must match the player's level and the next purchase number; for example,
        // after 2 purchases it looks for count 3. Without a matching row, the page keeps its old
        // values.
        Base_Money_Tree baseMoneyTree = GameBaseData.BaseDatas.Base_Money_Trees.FirstOrDefault(c => c.bmt_level == GameRoleData.RoleData.PlayerLevel && c.bmt_count == GameRoleData.RoleData.roleInfo.Sys_User_Daily_Notes.sudn_money_tree_count + 1);
        if (baseMoneyTree == null) return;

        CommonMethod.SetMoneyIcon(baseMoneyTree.bmt_price_type, MoneyIcon);
        Base_Vip_Reward vipReward = GameBaseData.BaseDatas.Base_Vip_Rewards.FirstOrDefault(c => c.bvr_type == ((int)VipRewardType.MoneyTreeCount) && c.vip_level == GameRoleData.RoleData.PlayerVIP);
        // Remaining purchases are the VIP allowance minus those used: an allowance of 5 with 2
        // used leaves 3. No VIP row gives 0, which hides the buy button.
        int count = vipReward == null ? 0 : vipReward.bvr_count - GameRoleData.RoleData.roleInfo.Sys_User_Daily_Notes.sudn_money_tree_count;

        if (count > 0)
        {
            labelPrice.text = baseMoneyTree.bmt_price.ToString();
            BtnBuy.gameObject.SetActive(true);
        }
        else
        {
            labelPrice.text = "0";
            BtnBuy.gameObject.SetActive(false);
        }
        labelBuyCount.text = string.Format(MoneyTreeText, count.ToString());

        labelDesc.text = baseMoneyTree.bmt_desc.Replace("\\n", "\n");
    }

    void OnClickBuyMoneyTree()
    {
        // Sent with no arguments; the server's reply arrives through GetMoneyTree.
        CommonMethod.SendMsg(ServerCommand.GetMoneyTree, new object[0], true);
    }

    #endregion

    void OnCheckItemStore()
    {
        UpdateItemStoreInfo();
    }
    void OnCheckMoneyTree()
    {
        UpdateMoneyTreeInfo();
    }

    void OnClickPay()
    {
        WindowsManager.OpenWindow((int)WindowsType.Pay);
    }

}
