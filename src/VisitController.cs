/*
 * Runs a screen where the player visits or summons masters to gain items and a hone value, and
 * sells or collects those items. Awake registers six methods by name with the client, each tagged
 * with a CommandID from 34 to 39. Each reply merges the returned items into the cached role data
 * by suii_id, then redraws the lists and labels. Click handlers check price, pack space or the
 * current master locally before sending the matching server command. OnEnable subscribes to money
 * changes, fills prices, labels, the master list and the item grid, and publishes mInstance.
 * OnDisable removes the subscription and clears mInstance.
 */
using UnityEngine;
using System.Collections;
using Client;
using GameServer;
using System.Collections.Generic;
using GameServer.Model;
using GameServer.BaseModel;
using GameServer.IService;
using System.Linq;
using GameLib.GameService;

public class VisitController : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so it is null while the screen is inactive.
    /// </summary>
    public static VisitController mInstance;
    public GameObject AutoSellPanel;
    public GameObject AutoVisitPanel;
    public Transform MasterList;
    public Transform UpanishadList;
    public GameObject UpanishadPrefab;
    public UILabel labelMoney;	//现有金钱    
    public UILabel labelIngot;	//现金钱    
    public UILabel labelHone;
    public UISprite VisitPriceType;
    public UILabel VisitPriceValue;
    /// <summary>
    /// UpdateInfo caches the visit price here, and OnClickVisitMaster reads it.
    /// </summary>
    int visitPriceType;
    int visitPriceValue;

    public UISprite CallPriceType;
    public UILabel CallPriceValue;
    int callPriceType;
    int callPriceValue;
    /// <summary>
    /// Comes from bio_call_vip_limit and is checked against money type 10312 in OnClickCallMaster.
    /// </summary>
    int callVipValue;
    /// <summary>
    /// The only master id that CallMaster accepts and OnClickCallMaster requests; UpdateInfo reads
    /// call prices from its row.
    /// </summary>
    int CallMasterID = 4;

    void Awake()
    {
        // Each registration gives the method name and then its parameter types, in the same order
        // as that method's signature below.
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "VisitMaster", typeof(Sys_User_Internal), typeof(List<Sys_User_Internal_Item>));
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "GetInternals", typeof(List<Sys_User_Internal_Item>));
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "CallMaster", typeof(int));
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "SellInternals", typeof(int), typeof(List<Sys_User_Internal_Item>));
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "SellInternal", typeof(int), typeof(Sys_User_Internal_Item));
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "GetInternal", typeof(Sys_User_Internal_Item));
    }

    /// <summary>
    /// 寻访导师
    /// </summary>
    [MethodType(MethodTypeEnum.ShowErrorMsg)]
    [CommandID(34)]
    public void VisitMaster(Sys_User_Internal mSysUserInternal, List<Sys_User_Internal_Item> mSysUserInternalItems)
    {
        // The gain is the new total minus the cached total, taken before the cache is replaced
        // below. For example, 150 - 120 = 30 shows a message; no change or a drop shows none.
        int newvalue = mSysUserInternal.sui_hone_value - Client.GameRoleData.RoleData.roleInfo.Sys_User_Internals.sui_hone_value;
        if (newvalue > 0)
        {
            WindowsManager.ShowMessage.Show("恭喜获得" + newvalue.ToString() + "奥义");
        }

        foreach (var item in mSysUserInternalItems)
        {
            // Removes the cached item with the same suii_id (Remove does nothing if none was
            // found) and appends the server copy. Updated items therefore move to the end of the
            // list, which shifts their grid slots.
            Sys_User_Internal_Item it = Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.FirstOrDefault(c => c.suii_id == item.suii_id);
            Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.Remove(it);
            Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.Add(item);
        }

        // Passes true so slots that become visible play their animation.
        StartCoroutine(UpdateUpanishadList(true));

        // UpdateMoney reads the hone value from this object, so it must be assigned before that
        // call.
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Internals = mSysUserInternal;
        UpdateMoney();
        UpdateMasterList();
        if (AutoVisitPanel.activeSelf)
        {
            AutoVisitPanel.SetActive(false);
        }
    }


    [MethodType(MethodTypeEnum.ShowErrorMsg)]
    [CommandID(38)]
    public void GetInternals(List<Sys_User_Internal_Item> mSysUserInternalItems)
    {
        if (mSysUserInternalItems.Count > 0)
        {
            foreach (var item in mSysUserInternalItems)
            {
                Sys_User_Internal_Item it = Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.FirstOrDefault(c => c.suii_id == item.suii_id);
                Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.Remove(it);
                Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.Add(item);
                
            }

            // The scroll view is reset before the grid refills; an empty reply leaves both
            // untouched.
            UpanishadList.GetComponent<UIScrollView>().ResetPosition();
            StartCoroutine(UpdateUpanishadList(false));
        }
    }
    /// <summary>
    /// 召唤导师
    /// </summary>
    [MethodType(MethodTypeEnum.ShowErrorMsg)]
    [CommandID(35)]
    public void CallMaster(int nValue)
    {
        // Replies with any other id are ignored, so the cached bio_id can only be set to
        // CallMasterID here.
        if (nValue != CallMasterID)
        {
            return;
        }
        WindowsManager.ShowMessage.Show("召唤成功.");
        // Changing bio_id changes which master is highlighted. Through UpdateInfo in
        // UpdateMasterList, it also changes which row supplies the visit price.
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Internals.bio_id = nValue;
        UpdateMasterList();
    }
    /// <summary>
    /// 出售奥义
    /// </summary>
    [MethodType(MethodTypeEnum.ShowErrorMsg)]
    [CommandID(36)]
    public void SellInternals(int nValue, List<Sys_User_Internal_Item> mSysUserInternalItems)
    {
        if (nValue > 0)
        {
            WindowsManager.ShowMessage.Show("恭喜获得" + nValue.ToString() + "奥义");
        }
        foreach (var item in mSysUserInternalItems)
        {
            Sys_User_Internal_Item it = Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.FirstOrDefault(c => c.suii_id == item.suii_id);
            Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.Remove(it);
            Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.Add(item);
            
        }


        UpanishadList.GetComponent<UIScrollView>().ResetPosition();
        StartCoroutine(UpdateUpanishadList());

        // The auto-sell panel closes once the sale reply arrives.
        AutoSellPanel.SetActive(false);
    }

    /// <summary>
    /// 领取奥义
    /// </summary>
    [MethodType(MethodTypeEnum.ShowErrorMsg)]
    [CommandID(39)]
    public void GetInternal(Sys_User_Internal_Item mUserInternalItem)
    {
        // Uses the same replace-by-suii_id merge as the other replies, for a single item.
        Sys_User_Internal_Item it = Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.FirstOrDefault(c => c.suii_id == mUserInternalItem.suii_id);
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.Remove(it);
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.Add(mUserInternalItem);

        StartCoroutine(UpdateUpanishadList());
    }

    /// <summary>
    /// 出售奥义
    /// </summary>
    [MethodType(MethodTypeEnum.ShowErrorMsg)]
    [CommandID(37)]
    public void SellInternal(int sumHoneValue, Sys_User_Internal_Item mUserInternalItem)
    {
        if (sumHoneValue > 0)
        {
            WindowsManager.ShowMessage.Show("恭喜获得" + sumHoneValue.ToString() + "奥义");
        }
        Sys_User_Internal_Item it = Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.FirstOrDefault(c => c.suii_id == mUserInternalItem.suii_id);
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.Remove(it);
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.Add(mUserInternalItem);

        StartCoroutine(UpdateUpanishadList());
    }



    /// <summary>
    /// 启动界面
    /// </summary>
    void OnEnable()
    {
        // Paired with the false call in OnDisable, so UpdateMoney is registered only while the
        // screen is enabled.
        GameManager.AddMoneyDelegate(UpdateMoney,true);
        UpdateInfo();
        UpdateMoney();
        UpdateMasterList();
        // Runs as a coroutine because filling the grid may wait a frame after creating each slot.
        StartCoroutine(UpdateUpanishadList());

        mInstance = this;
    }


    void OnDisable()
    {
        GameManager.AddMoneyDelegate(UpdateMoney, false);
        mInstance = null;
    }

    /// <summary>
    /// 更新消耗信息
    /// </summary>
    void UpdateInfo()
    {
        // Call prices always come from the CallMasterID row, and visit prices from the player's
        // current master. Both rows are expected to exist; a missing one yields null here.
        Base_Internal_Output callmasterdata = Client.GameBaseData.BaseDatas.Base_Internal_Outputs.FirstOrDefault(c => c.bio_id == CallMasterID);
        Base_Internal_Output visitmasterdata = Client.GameBaseData.BaseDatas.Base_Internal_Outputs.FirstOrDefault(c => c.bio_id == Client.GameRoleData.RoleData.roleInfo.Sys_User_Internals.bio_id); 
        //寻访
        CommonMethod.SetMoneyIcon(visitmasterdata.bio_price_type, VisitPriceType);
        visitPriceType = visitmasterdata.bio_price_type;
        VisitPriceValue.text = visitmasterdata.bio_price.ToString();
        visitPriceValue = visitmasterdata.bio_price;
        //召唤
        CommonMethod.SetMoneyIcon(callmasterdata.bio_call_price_type, CallPriceType);
        callPriceType = callmasterdata.bio_call_price_type;
        CallPriceValue.text = callmasterdata.bio_call_price.ToString();
        callPriceValue = callmasterdata.bio_call_price;
        callVipValue = callmasterdata.bio_call_vip_limit;
    }


    //更新钱数
    public void UpdateMoney()
    {
        labelMoney.text = "贝里:" + CommonMethod.SwapNum(Client.GameRoleData.RoleData.PlayerMoney);
        labelIngot.text = "宝石:" + CommonMethod.SwapNum(Client.GameRoleData.RoleData.PlayerIngot);
        labelHone.text = "奥义:" + CommonMethod.SwapNum(Client.GameRoleData.RoleData.roleInfo.Sys_User_Internals.sui_hone_value);
    }

    /// <summary>
    /// 更新导师列表
    /// </summary>
    void UpdateMasterList()
    {
        // Each child's name holds a master id after "Avatar", so "Avatar3" gives 3; int.Parse
        // throws if the rest is not numeric.
        BabyObject[] grids = MasterList.GetComponentsInChildren<BabyObject>();

        foreach (var item in grids)
        {
            
            int bio_id = int.Parse(item.name.Replace("Avatar", string.Empty));

            Base_Internal_Output masterdata = Client.GameBaseData.BaseDatas.Base_Internal_Outputs.FirstOrDefault(c => c.bio_id == bio_id);
            // The base record is looked up only the first time and is kept on the object after
            // that.
            if (item.BaseBaby == null)
            {
                item.BaseBaby = Client.GameBaseData.BaseDatas.Base_Babys.FirstOrDefault(c => c.bb_id == masterdata.bb_id);
            }

            item.transform.FindChild("Label").GetComponent<UILabel>().text = masterdata.bio_name;
            // Only the player's current master shows its CanClick child.
            if (bio_id == Client.GameRoleData.RoleData.roleInfo.Sys_User_Internals.bio_id)
            {
                item.transform.FindChild("CanClick").gameObject.SetActive(true);
            }
            else
            { 
                item.transform.FindChild("CanClick").gameObject.SetActive(false);
            }
        }
        // Prices are refreshed because the current master decides the visit price.
        UpdateInfo();
    }

  


    /// <summary>
    /// 更新奥义列表
    /// </summary>
    IEnumerator UpdateUpanishadList(bool ani=false)
    {
        // Items with suii_is_delete equal to 1 are skipped; slot i shows datas[i].
        List<Sys_User_Internal_Item> datas = Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.Where(c => c.suii_is_delete != 1).ToList();
        var grid = UpanishadList.GetComponent<UIGrid>();
        var i = 0;
        while (i < datas.Count)
        {
            // Slots are named by index with at least two digits: i = 7 gives "Upanishad07", and i
            // = 123 gives "Upanishad123".
            var t = UpanishadList.FindChild("Upanishad" + i.ToString("00"));
            if (t == null)
            {
                // A missing slot is created, the grid is laid out, and one frame passes before the
                // slot is filled.
                t = CommonMethod.CreatePrefab(UpanishadPrefab, UpanishadList, "Upanishad" + i.ToString("00"));
                grid.Reposition();
                yield return new WaitForEndOfFrame();
            }

            var baseEquipment = Client.GameBaseData.BaseDatas.Base_Equipments.FirstOrDefault(c => c.be_id == datas[i].be_id);
            // The animation plays only when ani is set and the slot is currently inactive, meaning
            // it was hidden before.
            if (ani && !t.gameObject.activeSelf)
            {
                t.GetComponent<UpanishadObject>().StartAni();
            }
            t.GetComponent<EquipmentObject>().BaseEquipment = baseEquipment;
            t.GetComponent<UpanishadObject>().mUserInternalItem = datas[i];
            i++;
        }
        // Slots beyond the item count are emptied and disabled rather than destroyed, so later
        // refills reuse them.
        while (i < UpanishadList.childCount)
        {
            UpanishadList.FindChild("Upanishad" + i.ToString("00")).GetComponent<EquipmentObject>().BaseEquipment = null;
            UpanishadList.FindChild("Upanishad" + i.ToString("00")).GetComponent<UpanishadObject>().mUserInternalItem = null;
            UpanishadList.FindChild("Upanishad" + i.ToString("00")).GetComponent<UpanishadObject>().SetDisable();
            i++;
        }
        // A final layout pass runs after every slot has been filled or cleared.
        grid.Reposition();
 
    }


    /// <summary>
    /// 寻访导师
    /// </summary>
    void OnClickVisitMaster()
    {
        // If HaveEnoughMoney returns false, nothing is sent.
        if (!CommonMethod.HaveEnoughMoney(visitPriceType, visitPriceValue))
        {
            return;
        }

        int maxcount = Client.GameRoleData.RoleData.roleInfo.Sys_User_Internals.sui_pack_count;
        int activecount = Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.Count(c => c.suii_is_delete != 1);
        // Requires room for one more item: a pack of 10 with 10 active items gives 10 < 11, which
        // blocks the visit.
        if (maxcount < activecount + 1)
        {
            WindowsManager.ShowMessage.Show("寻访背包不足.");
            return;
        }

        // Sends Quality.None and 0 as the two arguments; the reply arrives in VisitMaster.
        CommonMethod.SendMsg(ServerCommand.VisitMaster, new object[2] {GameServer.ShareModel.Quality.None,0}, true);
    }

    /// <summary>
    /// 召唤导师
    /// </summary>
    void OnClickCallMaster()
    {
        // Blocked once the current bio_id reaches CallMasterID; for example, bio_id 4 with
        // CallMasterID 4 returns here.
        if (CallMasterID <= Client.GameRoleData.RoleData.roleInfo.Sys_User_Internals.bio_id)
        { 
            return;
        }

        // The money type 10312 check runs first; the call price is checked only if it passes.
        // Either failure sends nothing.
        if (!CommonMethod.HaveEnoughMoney(10312, callVipValue)||!CommonMethod.HaveEnoughMoney(callPriceType, callPriceValue))
        {
            return;
        }
        CommonMethod.SendMsg(ServerCommand.CallMaster, new object[1] { CallMasterID }, true);
    }
    /// <summary>
    /// 自动寻访
    /// </summary>
    void OnClickAutoVisit()
    {
        AutoVisitPanel.SetActive(true);
    }
    /// <summary>
    /// 自动出售奥义
    /// </summary>
    void OnClickAutoSell()
    {
        AutoSellPanel.SetActive(true);
    }


    void OnClickAutoGet()
    {
        // Collect-all is sent only when at least one non-deleted item exists, and GetInternals
        // handles the reply.
        int havecount = Client.GameRoleData.RoleData.roleInfo.Sys_User_Internal_Items.Count(c => c.suii_is_delete != 1); ;
        if (havecount <= 0)
        { 
            return;
        }
        CommonMethod.SendMsg(ServerCommand.GetInternals, new object[0], true);
    }
}
