/*
 * Fills a filter panel with buttons, each showing how many of the player's warehouse items fall
 * into a group, each time the panel is shown. OnEnable reads the current category from
 * WarehouseTypeController.mInstance.Type and takes the item lists from
 * GameRoleData.RoleData.roleInfo. It labels eight top slots and four bottom slots through
 * SetButton. Each shown button gets a function name that its UIButtonMessage will call. Slots with
 * no group are hidden, and Close deactivates the panel so the next activation rebuilds every
 * count.
 */
using Client;
using GameServer;
using GameServer.Model;
using GameServer.ShareModel;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SortController : MonoBehaviour
{
    /// <summary>
    /// Title label, set to a different fixed string for each of the three categories.
    /// </summary>
    public UILabel labelTitle;
    /// <summary>
    /// Needs at least eight entries, because every branch of OnEnable indexes slots 0 to 7. The
    /// list order decides which group each slot shows.
    /// </summary>
    public List<UIButtonMessage> TopButtonMessages;
    /// <summary>
    /// Needs at least four entries, because OnEnable indexes slots 0 to 3 in every branch.
    /// </summary>
    public List<UIButtonMessage> BottomButtonMessages;
    /// <summary>
    /// Counts are taken from the role data at the moment of activation, so they stay fixed while
    /// the panel is open. If Type matches none of the three categories, the title and buttons keep
    /// whatever the previous activation set.
    /// </summary>
    private void OnEnable()
    {
        if (WarehouseTypeController.mInstance.Type == GameItemType.Equipment)
        {
            labelTitle.text = "装备筛选";
            // Keeps items whose sub_id is 0 and whose type is below EquipType.TypeLine. The
            // Internal branch takes the types above TypeLine, so TypeLine splits one equipment
            // collection into two categories. A type equal to TypeLine falls into neither.
            List<Sys_User_Equipment> curEqList = GameRoleData.RoleData.roleInfo.Sys_User_Equipments.Where(c => { return c.sub_id == 0 && c.sue_equip_type < (int)EquipType.TypeLine; }).ToList();
            List<Sys_User_Equipment> weapons = curEqList.Where(c => c.sue_equip_type == (int)EquipType.Weapons).ToList();
            List<Sys_User_Equipment> helmets = curEqList.Where(c => c.sue_equip_type == (int)EquipType.Helmet).ToList();
            List<Sys_User_Equipment> armor = curEqList.Where(c => c.sue_equip_type == (int)EquipType.Clothes).ToList();
            List<Sys_User_Equipment> accessories = curEqList.Where(c => c.sue_equip_type == (int)EquipType.Ornaments).ToList();
            // The label is the group name, "*", then the count. For example, three matching
            // weapons give "武器*3". All four type buttons share the same function name.
            SetButton(TopButtonMessages[0], "武器*" + weapons.Count, "SortByEquipmentType");
            SetButton(TopButtonMessages[1], "头盔*" + helmets.Count, "SortByEquipmentType");
            SetButton(TopButtonMessages[2], "衣服*" + armor.Count, "SortByEquipmentType");
            SetButton(TopButtonMessages[3], "饰品*" + accessories.Count, "SortByEquipmentType");
            // Passing two empty strings makes SetButton hide the slot, so only the four type slots
            // stay visible in this row.
            SetButton(TopButtonMessages[4], string.Empty, string.Empty);
            SetButton(TopButtonMessages[5], string.Empty, string.Empty);
            SetButton(TopButtonMessages[6], string.Empty, string.Empty);
            SetButton(TopButtonMessages[7], string.Empty, string.Empty);
            // The quality groups use the same filtered list, so each item is counted once in the
            // top row and once in the bottom row.
            List<Sys_User_Equipment> qualityWhite = curEqList.Where(c => c.sue_quality == (int)Quality.Fourth).ToList();
            List<Sys_User_Equipment> qualityGreen = curEqList.Where(c => c.sue_quality == (int)Quality.Third).ToList();
            List<Sys_User_Equipment> qualityBlue = curEqList.Where(c => c.sue_quality == (int)Quality.Second).ToList();
            List<Sys_User_Equipment> qualityPurple = curEqList.Where(c => c.sue_quality == (int)Quality.First).ToList();
            // QualityText is indexed by the Quality value cast to int, so the table must have an
            // entry at each value used here.
            SetButton(BottomButtonMessages[0], GameLanguage.QualityText[(int)Quality.Fourth] + "装备*" + qualityWhite.Count, "SortByQuality");
            SetButton(BottomButtonMessages[1], GameLanguage.QualityText[(int)Quality.Third] + "装备*" + qualityGreen.Count, "SortByQuality");
            SetButton(BottomButtonMessages[2], GameLanguage.QualityText[(int)Quality.Second] + "装备*" + qualityBlue.Count, "SortByQuality");
            SetButton(BottomButtonMessages[3], GameLanguage.QualityText[(int)Quality.First] + "装备*" + qualityPurple.Count, "SortByQuality");
        }
        else if (WarehouseTypeController.mInstance.Type == GameItemType.Baby)
        {
            labelTitle.text = "船员筛选";
            // Only crew entries whose sub_equip_pos is 0 are counted.
            List<Sys_User_Baby> curBabyLis = GameRoleData.RoleData.roleInfo.Sys_User_Babys.Where(c => { return c.sub_equip_pos == 0; }).ToList();
            List<Sys_User_Baby> qualityWhite = curBabyLis.Where(c => c.sub_quality == (int)Quality.Fourth).ToList();
            List<Sys_User_Baby> qualityGreen = curBabyLis.Where(c => c.sub_quality == (int)Quality.Third).ToList();
            List<Sys_User_Baby> qualityBlue = curBabyLis.Where(c => c.sub_quality == (int)Quality.Second).ToList();
            List<Sys_User_Baby> qualityPurple = curBabyLis.Where(c => c.sub_quality == (int)Quality.First).ToList();
            List<Sys_User_Baby> qualityYellow = curBabyLis.Where(c => c.sub_quality == (int)Quality.Super).ToList();

            // For this category the five quality groups fill the top row, including Quality.Super,
            // which the other two categories do not count.
            SetButton(TopButtonMessages[0], GameLanguage.QualityText[(int)Quality.Fourth] + "船员*" + qualityWhite.Count, "SortByQuality");
            SetButton(TopButtonMessages[1], GameLanguage.QualityText[(int)Quality.Third] + "船员*" + qualityGreen.Count, "SortByQuality");
            SetButton(TopButtonMessages[2], GameLanguage.QualityText[(int)Quality.Second] + "船员*" + qualityBlue.Count, "SortByQuality");
            SetButton(TopButtonMessages[3], GameLanguage.QualityText[(int)Quality.First] + "船员*" + qualityPurple.Count, "SortByQuality");
            SetButton(TopButtonMessages[4], GameLanguage.QualityText[(int)Quality.Super] + "船员*" + qualityYellow.Count, "SortByQuality");
            SetButton(TopButtonMessages[5], string.Empty, string.Empty);
            SetButton(TopButtonMessages[6], string.Empty, string.Empty);
            SetButton(TopButtonMessages[7], string.Empty, string.Empty);

            // The whole bottom row is hidden for crew, since the top row already covers quality.
            SetButton(BottomButtonMessages[0], string.Empty, string.Empty);
            SetButton(BottomButtonMessages[1], string.Empty, string.Empty);
            SetButton(BottomButtonMessages[2], string.Empty, string.Empty);
            SetButton(BottomButtonMessages[3], string.Empty, string.Empty);
        }
        else if (WarehouseTypeController.mInstance.Type == GameItemType.Internal)
        {
            labelTitle.text = "奥义筛选";
            // Takes the types above EquipType.TypeLine, with the same sub_id filter as the
            // equipment branch, and splits them into eight type groups, one per top slot.
            List<Sys_User_Equipment> curEqList = GameRoleData.RoleData.roleInfo.Sys_User_Equipments.Where(c => { return c.sub_id == 0 && c.sue_equip_type > (int)EquipType.TypeLine; }).ToList();
            List<Sys_User_Equipment> hp = curEqList.Where(c => c.sue_equip_type == (int)EquipType.Internal_HP).ToList();
            List<Sys_User_Equipment> attack = curEqList.Where(c => c.sue_equip_type == (int)EquipType.Internal_ATC).ToList();
            List<Sys_User_Equipment> spirit = curEqList.Where(c => c.sue_equip_type == (int)EquipType.Internal_INP).ToList();
            List<Sys_User_Equipment> defense = curEqList.Where(c => c.sue_equip_type == (int)EquipType.Internal_DEF).ToList();
            List<Sys_User_Equipment> hit = curEqList.Where(c => c.sue_equip_type == (int)EquipType.Internal_HIT).ToList();
            List<Sys_User_Equipment> dodge = curEqList.Where(c => c.sue_equip_type == (int)EquipType.Internal_AGL).ToList();
            List<Sys_User_Equipment> critical = curEqList.Where(c => c.sue_equip_type == (int)EquipType.Internal_CRI).ToList();
            List<Sys_User_Equipment> toughness = curEqList.Where(c => c.sue_equip_type == (int)EquipType.Internal_TGN).ToList();

            // UpanishadTypeText is indexed by the EquipType value cast to int, so it must have
            // entries at those values.
            SetButton(TopButtonMessages[0], GameLanguage.UpanishadTypeText[(int)EquipType.Internal_HP] + "*" + hp.Count, "SortByUpanishadType");
            SetButton(TopButtonMessages[1], GameLanguage.UpanishadTypeText[(int)EquipType.Internal_ATC] + "*" + attack.Count, "SortByUpanishadType");
            SetButton(TopButtonMessages[2], GameLanguage.UpanishadTypeText[(int)EquipType.Internal_INP] + "*" + spirit.Count, "SortByUpanishadType");
            SetButton(TopButtonMessages[3], GameLanguage.UpanishadTypeText[(int)EquipType.Internal_DEF] + "*" + defense.Count, "SortByUpanishadType");
            SetButton(TopButtonMessages[4], GameLanguage.UpanishadTypeText[(int)EquipType.Internal_HIT] + "*" + hit.Count, "SortByUpanishadType");
            SetButton(TopButtonMessages[5], GameLanguage.UpanishadTypeText[(int)EquipType.Internal_AGL] + "*" + dodge.Count, "SortByUpanishadType");
            SetButton(TopButtonMessages[6], GameLanguage.UpanishadTypeText[(int)EquipType.Internal_CRI] + "*" + critical.Count, "SortByUpanishadType");
            SetButton(TopButtonMessages[7], GameLanguage.UpanishadTypeText[(int)EquipType.Internal_TGN] + "*" + toughness.Count, "SortByUpanishadType");

            // Quality counts for this row come from the same filtered list, so they add up to no
            // more than the type counts above.
            List<Sys_User_Equipment> qualityWhite = curEqList.Where(c => c.sue_quality == (int)Quality.Fourth).ToList();
            List<Sys_User_Equipment> qualityGreen = curEqList.Where(c => c.sue_quality == (int)Quality.Third).ToList();
            List<Sys_User_Equipment> qualityBlue = curEqList.Where(c => c.sue_quality == (int)Quality.Second).ToList();
            List<Sys_User_Equipment> qualityPurple = curEqList.Where(c => c.sue_quality == (int)Quality.First).ToList();
            SetButton(BottomButtonMessages[0], GameLanguage.QualityText[(int)Quality.Fourth] + "奥义*" + qualityWhite.Count, "SortByQuality");
            SetButton(BottomButtonMessages[1], GameLanguage.QualityText[(int)Quality.Third] + "奥义*" + qualityGreen.Count, "SortByQuality");
            SetButton(BottomButtonMessages[2], GameLanguage.QualityText[(int)Quality.Second] + "奥义*" + qualityBlue.Count, "SortByQuality");
            SetButton(BottomButtonMessages[3], GameLanguage.QualityText[(int)Quality.First] + "奥义*" + qualityPurple.Count, "SortByQuality");

        }
    }


    /// <summary>
    /// Hides the button only when both text and function name are empty; a single empty argument
    /// still shows it. Because both parameters default to empty, calling with just the button also
    /// hides it.
    /// </summary>
    void SetButton(UIButtonMessage btnMessage, string btnText = "", string funcionName = "")
    {
        if (btnText == string.Empty && funcionName == string.Empty)
        {
            btnMessage.gameObject.SetActive(false);
            return;
        }
        // The button is activated before the lookup below, because GetComponentInChildren skips
        // inactive objects by default. The first UILabel found, possibly on the button itself,
        // receives the text.
        btnMessage.gameObject.SetActive(true);
        btnMessage.GetComponentInChildren<UILabel>().text = btnText;
        btnMessage.functionName = funcionName;
    }

    /// <summary>
    /// Deactivating the panel means the next SetActive(true) runs OnEnable again, which recomputes
    /// all labels.
    /// </summary>
    private void Close()
    {
        gameObject.SetActive(false);
    }
}
