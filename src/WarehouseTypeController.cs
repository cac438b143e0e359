/*
 * Fills a grid with one storage category's entries from the player's role data and shows that
 * category's used/total count. Enabling the component publishes it as the static mInstance and
 * builds the list. WarehouseController later calls UpdateList with filters and UpdateInfo after a
 * slot purchase, and it clears mInstance on disable. UpdateList refreshes the count, picks a
 * per-category builder by Type, and then repositions the grid. Each builder filters and sorts the
 * data and fills named child slots in order, creating missing slots from Prefab. It blanks any
 * leftover slots instead of destroying them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Client;
using System.Linq;
using GameServer.Model;
using GameServer.BaseModel;
using GameServer.ShareModel;


public class WarehouseTypeController : MonoBehaviour
{
	/// <summary>
	/// Handle to the most recently enabled instance. It is set in OnEnable and nulled by
	/// WarehouseController.OnDisable, not by this class.
	/// </summary>
	public static WarehouseTypeController mInstance;
    public UILabel labelNum;//当前数量/总数
    public Transform ParentList;//父物体
    public GameObject Prefab;//生成的对象
    /// <summary>
    /// Its integer value keys the player's pack record through sup_type and is the argument of the
    /// purchase command, so it must match those codes.
    /// </summary>
    public GameItemType Type = GameItemType.Equipment;//仓库类型

    public WarehouseTypeController()
    {

    }

    void OnEnable()
    {        
        // Published before the list is built, so callers can reach this instance as soon as it is
        // active.
        mInstance = this;
        UpdateList();
    }

    /// <summary>
    /// 更新位置信息
    /// </summary>
    public void UpdateInfo()
    {
        // The counts follow the unfiltered list builders. Equipment and internal entries both need
        // sub_id 0 and are split at type code 10820, so a code of exactly 10820 counts as neither.
        // Crew need sub_equip_pos 0, and items need a positive sui_num.
        int currentNum = 0;
        int maxNum = 0;
        if (Type == GameItemType.Equipment)
        {
           var equs = GameRoleData.RoleData.roleInfo.Sys_User_Equipments.Where(c => c.sub_id == 0 && c.sue_equip_type < 10820).ToList();
            currentNum = equs.Count;
        }
        else if (Type == GameItemType.Baby)
        {
            List<Sys_User_Baby> mListEquipment = GameRoleData.RoleData.roleInfo.Sys_User_Babys.Where(c => c.sub_equip_pos == 0).ToList();
            currentNum = mListEquipment.Count;
        }
        else if (Type == GameItemType.Internal)
        {
            var UpanishadInfo = GameRoleData.RoleData.roleInfo.Sys_User_Equipments.Where(c => c.sub_id == 0 && c.sue_equip_type > 10820).ToList();
            currentNum = UpanishadInfo.Count;
        }
        else if (Type == GameItemType.Item)
        {
            var goodsInfo = GameRoleData.RoleData.roleInfo.Sys_User_Items.Where(c => c.sui_num > 0).ToList();
            currentNum = goodsInfo.Count;
        }
        var pack = GameRoleData.RoleData.roleInfo.Sys_User_Packs.FirstOrDefault(c => c.sup_type == (int)Type);
        // With no pack record for this type the capacity shows 0, so 12 stored entries read
        // "12/0".
        maxNum = pack == null ? 0 : pack.sup_num;
        labelNum.text = currentNum + "/" + maxNum;
    }

    /// <summary>
    /// 显示不同类型的装备/道具/奥义/船员列表
    /// </summary>
    public void UpdateList(Quality quality = Quality.None, EquipType equipType = EquipType.TypeLine)
    {
        // The count is refreshed on every rebuild and always shows the unfiltered total, even when
        // a filter narrows the list.
        UpdateInfo();
        // A Type outside the four cases builds no list, but the grid is still repositioned.
        switch (Type)
        {
            case GameItemType.Equipment:
                ShowEquipmentList(quality, equipType);
                break;
            case GameItemType.Baby:
                ShowBabyList(quality);
                break;
            case GameItemType.Internal:
                ShowUpanishadList(quality, equipType);
                break;
            case GameItemType.Item:
                ShowGoodsList();
                break;
        }
        // Runs after slots are filled or blanked, so the grid lays out the result of this rebuild.
        ParentList.GetComponent<UIGrid>().Reposition();
    }

    #region 显示装备列表
    /// <summary>
    /// 显示装备列表
    /// </summary>
    public void ShowEquipmentList(Quality quality = Quality.None, EquipType equipType = EquipType.TypeLine)
    {
        List<Sys_User_Equipment> mListEquipment = new List<Sys_User_Equipment>(); 
        // Quality is checked first, so when both filters are given only quality applies. TypeLine
        // means no type filter.
        if (quality != Quality.None)
        {
            mListEquipment = GameRoleData.RoleData.roleInfo.Sys_User_Equipments.Where(c => c.sub_id == 0 && c.sue_equip_type < 10820 && c.sue_quality == (int)quality).ToList();
        }
        else if (equipType != EquipType.TypeLine)
        {
            mListEquipment = GameRoleData.RoleData.roleInfo.Sys_User_Equipments.Where(c => c.sub_id == 0 && c.sue_equip_type < 10820 && c.sue_equip_type == (int)equipType).ToList();
        }
        else
        {
            mListEquipment = GameRoleData.RoleData.roleInfo.Sys_User_Equipments.Where(c => c.sub_id == 0 && c.sue_equip_type < 10820).ToList();
        }
        // Sorted by quality, then be_star, then level, all descending. Ties keep their filtered
        // order because LINQ ordering is stable.
        mListEquipment = mListEquipment.OrderByDescending(c => c.sue_quality).ThenByDescending(c=> c.be_star).ThenByDescending(c => c.sue_level).ToList();
        int equipmentCount = 0;
        for (; equipmentCount < mListEquipment.Count; equipmentCount++)
        {
            // Slot names are a prefix plus the index padded to two digits: index 7 gives
            // "Equipment07" and index 100 gives "Equipment100". An existing slot is reused;
            // otherwise one is created from Prefab under ParentList.
            Transform thisEquipmentTransform = ParentList.FindChild("Equipment" + equipmentCount.ToString("00"));
            if (thisEquipmentTransform == null)
            {
                thisEquipmentTransform = CommonMethod.CreatePrefab(Prefab, ParentList, "Equipment" + equipmentCount.ToString("00")).transform;
            }
            thisEquipmentTransform.GetComponent<EquipmentObject>().UserEquipment = mListEquipment[equipmentCount];
        }

        // Leftover slots are blanked, not destroyed. With 3 matches and 5 children, slots 00 to 02
        // get data and 03 and 04 are set to null. This loop expects every child to carry this
        // prefix with consecutive indices.
        for (; equipmentCount < ParentList.childCount; equipmentCount++)
        {
            ParentList.FindChild("Equipment" + equipmentCount.ToString("00")).GetComponent<EquipmentObject>().UserEquipment = null;
        }
    }
    #endregion

    #region 显示船员列表
    /// <summary>
    /// 显示船员列表
    /// </summary>
    public void ShowBabyList(Quality quality = Quality.None)
    {
        List<Sys_User_Baby> mListEquipment = new List<Sys_User_Baby>();
        // Crew accept only a quality filter. They are sorted by sub_quality, sub_star and
        // sub_level, descending.
        if (quality != Quality.None)
        {
            mListEquipment = GameRoleData.RoleData.roleInfo.Sys_User_Babys.Where(c => c.sub_equip_pos == 0 && c.sub_quality == (int)quality).ToList();
        }
        else
        {
            mListEquipment = GameRoleData.RoleData.roleInfo.Sys_User_Babys.Where(c => c.sub_equip_pos == 0).ToList();
        }
        mListEquipment = mListEquipment.OrderByDescending(c => c.sub_quality).ThenByDescending(c => c.sub_star).ThenByDescending(c => c.sub_level).ToList();
        int equipmentCount = 0;
        for (; equipmentCount < mListEquipment.Count; equipmentCount++)
        {
             Transform thisEquipmentTransform = ParentList.FindChild("Baby" + equipmentCount.ToString("00"));
            if (thisEquipmentTransform == null)
            {
                thisEquipmentTransform = CommonMethod.CreatePrefab(Prefab, ParentList, "Baby" + equipmentCount.ToString("00")).transform;
            }
            thisEquipmentTransform.GetComponent<BabyObject>().UserBaby = mListEquipment[equipmentCount];
        }

        // Blanks leftover crew slots the same way, using the Baby prefix.
        for (; equipmentCount < ParentList.childCount; equipmentCount++)
        {
            ParentList.FindChild("Baby" + equipmentCount.ToString("00")).GetComponent<BabyObject>().UserBaby = null;
        }
    }
    #endregion

    #region 显示奥义列表
    /// <summary>
    /// 显示奥义列表
    /// </summary>
    public void ShowUpanishadList(Quality quality = Quality.None, EquipType equipType = EquipType.TypeLine)
    {
        List<Sys_User_Equipment> mListEquipment = new List<Sys_User_Equipment>();
        // Mirrors the equipment list but takes type codes above 10820 and the Upanishad slot
        // prefix, still displayed through EquipmentObject.
        if (quality != Quality.None)
        {
            mListEquipment = GameRoleData.RoleData.roleInfo.Sys_User_Equipments.Where(c => c.sub_id == 0 && c.sue_equip_type > 10820 && c.sue_quality == (int)quality).ToList();
        }
        else if (equipType != EquipType.TypeLine)
        {
            mListEquipment = GameRoleData.RoleData.roleInfo.Sys_User_Equipments.Where(c => c.sub_id == 0 && c.sue_equip_type > 10820 && c.sue_equip_type == (int)equipType).ToList();
        }
        else
        {
            mListEquipment = GameRoleData.RoleData.roleInfo.Sys_User_Equipments.Where(c => c.sub_id == 0 && c.sue_equip_type > 10820).ToList();
        }
        mListEquipment = mListEquipment.OrderByDescending(c => c.sue_quality).ThenByDescending(c => c.be_star).ThenByDescending(c => c.sue_level).ToList();
        int equipmentCount = 0;
        for (; equipmentCount < mListEquipment.Count; equipmentCount++)
        {
            Transform thisUpanishadTransform = ParentList.FindChild("Upanishad" + equipmentCount.ToString("00"));
            if (thisUpanishadTransform == null)
            {
                thisUpanishadTransform = CommonMethod.CreatePrefab(Prefab, ParentList, "Upanishad" + equipmentCount.ToString("00")).transform;
            }
            thisUpanishadTransform.GetComponent<EquipmentObject>().UserEquipment = mListEquipment[equipmentCount];
        }

        for (; equipmentCount < ParentList.childCount; equipmentCount++)
        {
            ParentList.FindChild("Upanishad" + equipmentCount.ToString("00")).GetComponent<EquipmentObject>().UserEquipment = null;
        }
    }
    #endregion

    #region 显示道具列表
    /// <summary>
    /// 显示道具列表
    /// </summary>
    public void ShowGoodsList()
    {
        // Items ignore the filters and keep their stored order; entries with a zero or negative
        // count are left out.
        var items = GameRoleData.RoleData.roleInfo.Sys_User_Items.Where(c => c.sui_num > 0).ToList();
        int goodsCount = 0;
        for (; goodsCount < items.Count; goodsCount++)
        {
            Transform thisEquipmentTransform = ParentList.FindChild("Good" + goodsCount.ToString("00"));
            if (thisEquipmentTransform == null)
            {
                thisEquipmentTransform = CommonMethod.CreatePrefab(Prefab, ParentList, "Good" + goodsCount.ToString("00")).transform;
            }
            thisEquipmentTransform.GetComponent<GoodsObject>().UserGoods = items[goodsCount];
        }
        // Blanks leftover item slots with the Good prefix, again without destroying them.
        for (; goodsCount < ParentList.childCount; goodsCount++)
        {
            ParentList.FindChild("Good" + goodsCount.ToString("00")).GetComponent<GoodsObject>().UserGoods = null;
        }
    }
    #endregion
}
