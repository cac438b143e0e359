/*
 * Runs the panel that feeds experience items to a baby, showing its level, exp progress, attribute
 * totals and per-level growth. It lists ExpDan items by ascending bi_value in slots under
 * ItemList, each with the player's held count. A use click checks the level cap and held count,
 * then sends BabyLevelUp. The reply handler swaps the baby and the item stack in role data and
 * redraws. Any item change also redraws, and closing after a level-up refreshes MyBabyController.
 */
using UnityEngine;
using System;
using GameServer.Model;
using GameLib.GameService;
using System.Linq;
using GameServer;
using GameServer.BaseModel;
using GameServer.IService;
using System.Collections.Generic;
using GameServer.ShareModel;

public class BabyLevelUpController : MonoBehaviour
{
    public BabyObject babyObject;
    public UILabel LabelLevel1;
    public UILabel LabelLevel2;
    public UILabel LabelDeltaExp;
    public UISprite ExpProgress;

    public UILabel LabelHP;
    public UILabel LabelATC;
    public UILabel LabelINP;
    public UILabel LabelDEF;

    public Transform ItemList;

    private ItemType itemType = ItemType.ExpDan;

    /// <summary>
    /// Must be set before enabling; when null, UpdateInfo hides the panel.
    /// </summary>
    public static Sys_User_Baby mUserBaby = null;

    //添加经验回调
    [CommandID(8)]
    [MethodType(MethodTypeEnum.Static)]
    public void BabyLevelUp(Sys_User_Item mSysUserItem, Sys_User_Baby mSysUserBaby)
    {
        // Both the updated baby and the updated item stack are needed to sync role data.
        if (mSysUserBaby == null || mSysUserItem == null)
        {
            return;
        }
        // The stored entry must exist; comparing its level with the new one only chooses between
        // the level-up and exp-gained messages.
        Sys_User_Baby oldBaby = Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.FirstOrDefault(c => c.sub_id == mSysUserBaby.sub_id);
        int levelDelta = mSysUserBaby.sub_level - oldBaby.sub_level;
        if (levelDelta > 0)
        {
            WindowsManager.ShowMessage.Show("船员升级!");
        }
        else
        {
            WindowsManager.ShowMessage.Show("使用成功，船员经验增加");
        }
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Remove(oldBaby);
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Add(mSysUserBaby);

        // Same swap for the item stack by sui_id, so the redrawn slot count reflects the items
        // used.
        Sys_User_Item oldItem =
         Client.GameRoleData.RoleData.roleInfo.Sys_User_Items.FirstOrDefault(c => c.sui_id == mSysUserItem.sui_id);
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Items.Remove(oldItem);
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Items.Add(mSysUserItem);
        mUserBaby = mSysUserBaby;
        UpdateInfo();
        isLevelUp = true;
    }

    void OnEnable()
    {
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "BabyLevelUp", new Type[] { typeof(Sys_User_Item), typeof(Sys_User_Baby) });
        // Any item change redraws the whole panel, which also refreshes the slot counts.
        GameManager.AddItemDelegate(UpdateInfo, true);
        UpdateInfo();
    }
    void OnDisable()
    {
        GameManager.AddItemDelegate(UpdateInfo, false);
        if (isLevelUp)
        {
            if (MyBabyController.mInstance != null)
            {
                MyBabyController.mInstance.UpdateBabyList();
                MyBabyController.mInstance.UpdateBabyInfo();
            }
           
            isLevelUp = false;
        }
    }
    void UpdateInfo()
    {
        if (mUserBaby == null)
        {
            // Hiding the object runs OnDisable, which removes the item delegate.
            gameObject.SetActive(false);
            return;
        }

        babyObject.UserBaby = mUserBaby;

        LabelLevel1.text = "Lv" + babyObject.UserBaby.sub_level;
        LabelLevel2.text = "Lv" + babyObject.UserBaby.sub_level;
        //经验条 Base_Baby_Level_Up
        Base_Baby_Level_Up baby_Level_Up = Client.GameBaseData.BaseDatas.Base_Baby_Level_Ups.FirstOrDefault(c => c.bblu_level == babyObject.UserBaby.sub_level);//升级经验配表
        // Exp needed at the current level comes from the table, with non-positive values replaced
        // by 1 so the division below has a nonzero divisor; e.g. need 200 and exp 50 show 150 and
        // a quarter-filled bar.
        float needExp = baby_Level_Up.bblu_level_up_exp <=0 ? 1 : baby_Level_Up.bblu_level_up_exp; //升级或者超过等级经验需要
        float deltaExp = needExp - babyObject.UserBaby.sub_exp;
        LabelDeltaExp.text = deltaExp.ToString();
        ExpProgress.fillAmount = (float)babyObject.UserBaby.sub_exp / needExp;

        //属性增加 Base_Baby_Culture
        LabelHP.text = GameLanguage.AttributeText[(int)AttributeType.HP] + ": " + (babyObject.UserBaby.sub_HP + babyObject.UserBaby.sub_extra_HP);
        LabelATC.text = GameLanguage.AttributeText[(int)AttributeType.ATC] + ": " + (babyObject.UserBaby.sub_ATC + babyObject.UserBaby.sub_extra_ATC);
        LabelDEF.text = GameLanguage.AttributeText[(int)AttributeType.DEF] + ": " + (babyObject.UserBaby.sub_DEF + babyObject.UserBaby.sub_extra_DEF);
        LabelINP.text = GameLanguage.AttributeText[(int)AttributeType.INP] + ": " + (babyObject.UserBaby.sub_INP + babyObject.UserBaby.sub_extra_INP);
        // Growth row is matched by base baby id, quality and star; with no row all four add labels
        // show "(已满)" instead of per-level gains.
        Base_Baby_Growth baby_Growth = Client.GameBaseData.BaseDatas.Base_Baby_Growths.FirstOrDefault(c => c.bb_id == babyObject.BaseBaby.bb_id && c.bbg_quality == babyObject.UserBaby.sub_quality && c.bbg_star == babyObject.UserBaby.sub_star);
        if (baby_Growth == null)
        {
            LabelHP.transform.FindChild("Add").GetComponent<UILabel>().text = "(已满)";
            LabelATC.transform.FindChild("Add").GetComponent<UILabel>().text = "(已满)";
            LabelDEF.transform.FindChild("Add").GetComponent<UILabel>().text = "(已满)";
            LabelINP.transform.FindChild("Add").GetComponent<UILabel>().text = "(已满)";
        }
        else
        {
            LabelHP.transform.FindChild("Add").GetComponent<UILabel>().text = "+" + baby_Growth.bbg_HP;
            LabelATC.transform.FindChild("Add").GetComponent<UILabel>().text = "+" + baby_Growth.bbg_ATC;
            LabelDEF.transform.FindChild("Add").GetComponent<UILabel>().text = "+" + baby_Growth.bbg_DEF;
            LabelINP.transform.FindChild("Add").GetComponent<UILabel>().text = "+" + baby_Growth.bbg_INP;
        }
        //道具
        List<Base_Item> itemlist = Client.GameBaseData.BaseDatas.Base_Items.Where(c => c.bi_type == (int)itemType).OrderBy(c => c.bi_value).ToList();

        for (int i = 0; i < ItemList.childCount; i++)
        {
            Transform slot = ItemList.GetChild(i);

            if (i < itemlist.Count)
            {
                slot.name = itemlist[i].bi_id.ToString();
                slot.GetComponent<GoodsObject>().BaseGoods = itemlist[i];
                Sys_User_Item userItem = Client.GameRoleData.RoleData.roleInfo.Sys_User_Items.FirstOrDefault(c => c.bi_id == itemlist[i].bi_id);

                slot.FindChild("LabelName").GetComponent<UILabel>().text = Item.GetQualityColor(itemlist[i].bi_quality) + itemlist[i].bi_value + "经验";
                slot.FindChild("LabelCount").GetComponent<UILabel>().text = "剩余:" + (userItem == null ? 0 : userItem.sui_num);

            }
            else
            {
                // Extra slots lose their goods, but their names and labels keep earlier text.
                slot.GetComponent<GoodsObject>().BaseGoods = null;
            }
        }
    }

    bool isLevelUp = false;

    void OnClickLevelUp(GameObject go)
    {

        // Baby level must stay below player level plus 10, e.g. at player level 20 a level 30 baby
        // is refused.
        if (mUserBaby.sub_level >= Client.GameRoleData.RoleData.PlayerLevel + 10)
        {
            WindowsManager.ShowMessage.Show("船员等级不能超过船队等级10级");
            return;
        }

        // The button name carries the use count, e.g. "Btn5" gives 5.
        int useCount = int.Parse(go.name.Replace("Btn", string.Empty));

        // Stays 0 when no toggle is on; then no stack matches, the count is 0 and any positive use
        // count fails the check below.
        int itemId = 0;
        foreach (UIToggle t in ItemList.GetComponentsInChildren<UIToggle>())
        {
            if (t.value)
            {
                itemId = int.Parse(t.name);
                break;
            }
        }
        Sys_User_Item userItem = Client.GameRoleData.RoleData.roleInfo.Sys_User_Items.FirstOrDefault(c => c.bi_id == itemId);
        int nCount = userItem == null ? 0 : userItem.sui_num;
        if (nCount < useCount)
        {
            WindowsManager.ShowMessage.Show("道具不足");
            return;
        }
        // Sends baby id, item id and count; the reply arrives at BabyLevelUp.
        CommonMethod.SendMsg(ServerCommand.BabyLevelUp, new object[] { (int)babyObject.UserBaby.sub_id, itemId, useCount },true);

    }

    void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
