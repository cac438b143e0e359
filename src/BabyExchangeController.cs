/*
 * Shows and refreshes the swap shop for the store in ItemStoreID, using the player's fusion values
 * and store entries held in Client.GameRoleData. Each time the panel is enabled it registers
 * itself as mInstance and redraws the next refresh time, the two balances with the refresh price,
 * and the item slots, in that order. The refresh button sends a RefreshStore request with the
 * store id. Closing tells SmeltingController to redraw its list before the panel hides itself.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Client;
using System;
using System.Collections.Generic;
using GameServer.BaseModel;
using GameServer.Model;
using GameServer.ShareModel;
using GameServer.IService;

public class BabyExchangeController : MonoBehaviour {

    /// <summary>
    /// Set while the panel is enabled and cleared in OnDisable, so it is null whenever the panel is
    /// hidden.
    /// </summary>
    public static BabyExchangeController mInstance;

    public Store ItemStoreID = Store.ConvertBabyStore;
    /// <summary>
    /// 蓝色灵力
    /// </summary>
    public UILabel LanseHunshi;

    /// <summary>
    /// 紫色灵力
    /// </summary>
    public UILabel ZiseHunshi;

    public Transform ItemList;

    public Transform BtnRefresh;
    public UILabel RefreshTime;

    void OnEnable()
    {
        mInstance = this;        
        UpdateRefreshTime();
        UpdateMoney();
        UpdateItemList();
    }
    void OnDisable()
    {
        mInstance = null;
    }
    public void UpdateMoney()
    {
        LanseHunshi.text = Client.GameRoleData.RoleData.roleInfo.Sys_User_Fusion.suf_baby_fusion_blue_value.SwapNum();
        ZiseHunshi.text = Client.GameRoleData.RoleData.roleInfo.Sys_User_Fusion.suf_baby_fusion_purple_value.SwapNum();
        // If no Base_Store row matches, the refresh button's icon and price text keep whatever
        // they showed before.
        Base_Store baseStore = GameBaseData.BaseDatas.Base_Stores.FirstOrDefault(c => c.bs_id == (int)ItemStoreID);
        if (baseStore != null)
        {
            CommonMethod.SetMoneyIcon(baseStore.bs_refresh_price_type, BtnRefresh.FindChild("MoneyIcon").GetComponent<UISprite>());
            BtnRefresh.FindChild("Price").GetComponent<UILabel>().text = baseStore.bs_refresh_price.ToString();
        }
        
    }
    public void UpdateItemList()
    {
        // Entries are sorted by suis_pos, so slot i shows the i-th lowest position in this store.
        List<Sys_User_Item_Store> mUserItemStores = Client.GameRoleData.RoleData.roleInfo.Sys_User_Item_Stores.Where(c => c.bs_id == (int)ItemStoreID).OrderBy(c => c.suis_pos).ToList();

        for (int i = 0; i < ItemList.childCount; i++)
        {
            // Slots are looked up by zero-padded name, so child index 3 must be named Item03.
            StoreItemObject mItem = ItemList.FindChild("Item" + i.ToString("00")).GetComponent<StoreItemObject>();
            // Slots beyond the entry count are given null, e.g. 5 entries and 8 slots leave Item05
            // to Item07 with null.
            mItem.UserItemStore = (i < mUserItemStores.Count ? mUserItemStores[i] : null);
        }
    }
    public void UpdateRefreshTime()
    {  
        Base_Store baseStore = GameBaseData.BaseDatas.Base_Stores.FirstOrDefault(c => c.bs_id == (int)ItemStoreID);
        IEnumerable<Base_Timer> baseTimers = GameBaseData.BaseDatas.Base_Timers.Where(c => c.bt_group_id == baseStore.bt_group_id);
        Sys_User_Store mUserStore = Client.GameRoleData.RoleData.roleInfo.Sys_User_Store.FirstOrDefault(c => c.bs_id == (int)ItemStoreID);
        List<DateTime> mRefreshTimes = new List<DateTime>();
        // Each timer's time of day is moved forward a day at a time until it is after the
        // last refresh. For example, a 12:00 timer against a last refresh of 15:00 yesterday ends
        // at 12:00 today.
        foreach(var item in baseTimers) {
            // Parsing a time-only string gives that time on today's date.
            DateTime stime = DateTime.Parse(item.bt_time);
            while(stime <= mUserStore.sus_refresh_time)
                stime = stime.AddDays(1);
            mRefreshTimes.Add(stime);
        }
        // The earliest candidate wins. With no timers in the group, this is the default DateTime
        // and shows 00:00:00.
        DateTime mDateTime = mRefreshTimes.OrderBy(c => c).FirstOrDefault();

        // Only the time of day is shown, so a refresh due tomorrow looks the same as one due
        // today.
        RefreshTime.text = "下次刷新时间:" + mDateTime.Hour.ToString("00") + ":" + mDateTime.Minute.ToString("00") + ":" + mDateTime.Second.ToString("00");
    }

    /// <summary>
    /// 点击刷新按钮
    /// </summary>
    private void OnClickRefresh()
    {
        CommonMethod.SendMsg(ServerCommand.RefreshStore, new object[] { (int)ItemStoreID }, true);
    }
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnClickClose()
    {
        // SmeltingController's list is redrawn first, before this panel goes inactive.
        SmeltingController.mInstance.UpdateItemList();
        this.gameObject.SetActive(false);
    }
}
