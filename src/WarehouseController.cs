/*
 * Handles the warehouse screen's buttons and the round trip for buying more storage slots.
 * OnClickAdd reads the active storage type from the shared WarehouseTypeController.mInstance and
 * builds a price prompt from the player's pack record and the price table. If the player confirms,
 * AddWarehouse checks funds and sends the purchase command, and the reply carrying the updated
 * pack record arrives in BuyPackCount, which Awake registers with the client. The sort handlers
 * turn a button name into a quality or equipment-type filter and ask the same shared list
 * controller to rebuild. OnDisable clears that shared reference, so the list-related calls here
 * find no list until one is enabled again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Client;
using GameServer.ShareModel;
using GameServer.Model;
using GameServer.IService;
using GameServer.BaseModel;

public class WarehouseController : MonoBehaviour
{
    /// <summary>
    /// Opened by OnClickSort and hidden again after any sort choice, including a name that matches
    /// no button.
    /// </summary>
    public GameObject  SortPanel;
    public GameObject BatchSellPanel;

    void Awake()
    {
        // Registers this component with the client under the method name BuyPackCount and its
        // Sys_User_Pack parameter type. The CommandID attribute on that method carries the same
        // ServerCommand.BuyPackCount that AddWarehouse sends.
        Env.TheU3DClient.RegisterInvokeInstance(null, this, "BuyPackCount", typeof(Sys_User_Pack));
    }

    #region BuyPackCount 购买仓库
    [GameLib.GameService.MethodType(GameLib.GameService.MethodTypeEnum.打开)]
    [GameLib.GameService.CommandID(ServerCommand.BuyPackCount)]
    public void BuyPackCount(Sys_User_Pack mSysUserPack)
    {
        // A null reply shows no message and leaves the local pack data unchanged.
        if (mSysUserPack == null)
            return;
        WindowsManager.ShowMessage.Show("购买成功");
        // The stored record of the same storage type is swapped for the new one rather than
        // edited. When no record exists yet, Remove is given null and the new record is still
        // added, so a first purchase for a type creates its entry.
        var userOldPack = GameRoleData.RoleData.roleInfo.Sys_User_Packs.FirstOrDefault(c => c.sup_type == mSysUserPack.sup_type);
        GameRoleData.RoleData.roleInfo.Sys_User_Packs.Remove(userOldPack);
        GameRoleData.RoleData.roleInfo.Sys_User_Packs.Add(mSysUserPack);

        // Refreshes only the used/total label, and only while a storage list is shown. The list
        // itself is not rebuilt, because buying slots does not change which entries are shown.
        if (WarehouseTypeController.mInstance != null)
            WarehouseTypeController.mInstance.UpdateInfo();
    }
    #endregion

    #region 排序
    void OnClickSort()
    {
        SortPanel.gameObject.SetActive(true);
    }
    #endregion

    #region 批量出售
    void OnClickSell()
    {
        BatchSellPanel.SetActive(true);
    }
    #endregion

    #region 栏位开设
    void OnClickAdd()
    {
        // Builds the prompt with colour tags: [rrggbb] starts a colour and [-] closes the most
        // recent one.
        string mStr = "[f8e8cc]是否花费 [fced04]";
        var areaType = (int)WarehouseTypeController.mInstance.Type;
        Sys_User_Pack userdata = GameRoleData.RoleData.roleInfo.Sys_User_Packs.FirstOrDefault(c => c.sup_type == areaType);

        // The next purchase's price row is the one whose bpp_buy_count is one more than the
        // purchases made. For example, sup_buy_count 2 looks for row 3, and finding no such row
        // means the type has used its last priced purchase.
        Base_Pack_Price thisOpenPrice = GameBaseData.BaseDatas.Base_Pack_Prices.FirstOrDefault(c => c.bpp_type == areaType && c.bpp_buy_count == (userdata.sup_buy_count + 1));
        if (thisOpenPrice == null)
        {
            WindowsManager.ShowMessage.Show("该仓库已开满.");
            return;
        }
        mStr += thisOpenPrice.bpp_price;
        // Only the two listed price-type codes add a currency word; any other code leaves the
        // amount without one.
        if (thisOpenPrice.bpp_price_type == 10302)
        {
            mStr += "贝里";
        }
        else if (thisOpenPrice.bpp_price_type == 10303)
        {
            mStr += "宝石";
        }
        mStr = mStr + "[-] 增加";
        // Only the four listed storage codes add a storage name; any other code adds none.
        if (areaType== 10902)
        {
            mStr += "装备";
        }
        else if (areaType == 10903)
        {
            mStr += "船员";
        }
        else if (areaType == 10904)
        {
            mStr += "奥义";
        }
        else if (areaType == 10901)
        {
            mStr += "道具";
        }
        mStr = mStr + "仓库 [fcbb4b]" + thisOpenPrice.bpp_open_count + "[-] 格?\n\n您还可以购买 [fcbb4b]";
        // The remaining count uses the highest bpp_buy_count among this type's price rows. For
        // example, a maximum of 10 with 3 bought shows 7.
        int allFreeCount = GameBaseData.BaseDatas.Base_Pack_Prices.Where(c => c.bpp_type == areaType).Max(c => c.bpp_buy_count);
        mStr = mStr + (allFreeCount - userdata.sup_buy_count) + "[-] 次[-]";
        // AddWarehouse is passed as the confirm callback, so nothing is checked or sent until the
        // player accepts.
        WindowsManager.PopUpPanel.Open(mStr, AddWarehouse, true);//弹出购买确认框
    }

    void AddWarehouse()
    {
        // Recomputes the price row at confirm time from current data instead of reusing the one
        // the prompt showed.
        var areaType = (int)WarehouseTypeController.mInstance.Type;
        var userdata = GameRoleData.RoleData.roleInfo.Sys_User_Packs.FirstOrDefault(c => c.sup_type == areaType);
        Base_Pack_Price thisOpenPrice = GameBaseData.BaseDatas.Base_Pack_Prices.FirstOrDefault(c => c.bpp_type == areaType && c.bpp_buy_count == (userdata.sup_buy_count + 1));
        // Checks funds against that row's currency code and amount; if they fall short, no request
        // is sent.
        if (CommonMethod.HaveEnoughMoney(thisOpenPrice.bpp_price_type, thisOpenPrice.bpp_price))
        {
            // Sends the storage type enum as the only argument; the updated record returns through
            // BuyPackCount.
            CommonMethod.SendMsg(ServerCommand.BuyPackCount, new object[] { WarehouseTypeController.mInstance.Type }, true);
        }
    }

    #endregion



    #region 按装备栏位分类
    /// <summary>
    /// 按装备栏位分类
    /// </summary>
    /// <param name="go"></param>
    void SortByEquipmentType(GameObject go)
    {
        // If no list is enabled, the choice is ignored and the sort panel stays open.
        if (WarehouseTypeController.mInstance != null)
        {
            // Buttons are told apart by GameObject name: Btn0 to Btn3 select the weapon, helmet,
            // clothes and ornament types, with no quality filter.
            if (go.name == "Btn0")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.None, EquipType.Weapons);
            }
            else if (go.name == "Btn1")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.None, EquipType.Helmet);
            }
            else if (go.name == "Btn2")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.None, EquipType.Clothes);
            }
            else if (go.name == "Btn3")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.None, EquipType.Ornaments);
            }
            SortPanel.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 按奥义栏位分类
    /// <summary>
    /// 按奥义栏位分类
    /// </summary>
    /// <param name="go"></param>
    void SortByUpanishadType(GameObject go)
    {
        if (WarehouseTypeController.mInstance != null)
        {
            // Btn0 to Btn7 each select one Internal_ type, again with Quality.None so that only
            // the type filters.
            if (go.name == "Btn0")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.None, EquipType.Internal_HP);
            }
            else if (go.name == "Btn1")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.None, EquipType.Internal_ATC);
            }
            else if (go.name == "Btn2")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.None, EquipType.Internal_INP);
            }
            else if (go.name == "Btn3")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.None, EquipType.Internal_DEF);
            }
            else if (go.name == "Btn4")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.None, EquipType.Internal_HIT);
            }
            else if (go.name == "Btn5")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.None,EquipType.Internal_AGL);
            }
            else if (go.name == "Btn6")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.None, EquipType.Internal_CRI);
            }
            else if (go.name == "Btn7")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.None, EquipType.Internal_TGN);
            }
            SortPanel.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 按品质分类
    /// <summary>
    /// 按品质分类
    /// </summary>
    /// <param name="go"></param>
    void SortByQuality(GameObject go)
    {
        if (WarehouseTypeController.mInstance != null)
        {
            // Btn0 selects Fourth quality up through Btn4 for Super. EquipType.TypeLine is passed
            // as the no-type value, so only quality filters.
            if (go.name == "Btn0")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.Fourth, EquipType.TypeLine);
            }
            else if (go.name == "Btn1")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.Third, EquipType.TypeLine);
            }
            else if (go.name == "Btn2")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.Second, EquipType.TypeLine);
            }
            else if (go.name == "Btn3")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.First, EquipType.TypeLine);
            }
            else if (go.name == "Btn4")
            {
                WarehouseTypeController.mInstance.UpdateList(Quality.Super, EquipType.TypeLine);
            }
            SortPanel.gameObject.SetActive(false);
        }
    }
    #endregion
    void OnDisable()
    {
        // Clears the static reference that WarehouseTypeController sets in OnEnable, so
        // BuyPackCount and the sort handlers skip their list calls afterward.
        WarehouseTypeController.mInstance = null;
    }
}
