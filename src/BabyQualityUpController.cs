/*
 * Drives a Unity panel that previews and requests the next star or quality step for one entry of
 * the role's Sys_User_Babys list, which the opener picks through the static mUserBaby before
 * enabling the panel. OnEnable registers BabyLeveUpStar as the handler for the server reply,
 * subscribes UpdateItemList to item and baby changes, and calls UpdateInfo. UpdateInfo shows the
 * current stats and computes the next-step stats from the growth, level-star and attribute tables.
 * It also caches the price, the level requirement and whether materials suffice. OnClickQualityUp
 * checks those cached values before sending the request; the reply replaces the list entry,
 * redraws the panel and sets a flag so OnDisable refreshes MyBabyController.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameServer;
using GameServer.IService;
using GameServer.Model;
using GameServer.BaseModel;
using GameServer.ShareModel;
using GameLib.GameService;

public class BabyQualityUpController : MonoBehaviour
{
    public BabyObject currBabyObject;
    public BabyObject nextBabyObject;
    public UILabel LabelHP;
    public UILabel LabelATC;
    public UILabel LabelINP;
    public UILabel LabelDEF;

    public Transform ItemList;
    public UILabel LabelNeedLevel;
    public UILabel MoneyValue;
    public UISprite MoneyIcon;

    /// <summary>
    /// Price type, amount and required level, copied from the current growth row by UpdateInfo and
    /// only read by OnClickQualityUp.
    /// </summary>
    private int nMoneyType;
    private int nMoneyValue;
    private int nNeedLevel;

    /// <summary>
    /// Recomputed by UpdateItemList whenever it runs, so it follows inventory changes while the
    /// panel is open.
    /// </summary>
    private bool EnoughItem;
    private bool CanQualityUp;
    /// <summary>
    /// Set by a successful reply so OnDisable refreshes the baby list views once, then cleared.
    /// </summary>
    private bool isQualityUp = false;

    /// <summary>
    /// Static so the opener can choose the target before enabling the panel; UpdateInfo hides the
    /// panel when it is null, and BabyLeveUpStar replaces it with the server's object.
    /// </summary>
    public static Sys_User_Baby mUserBaby = null;
    #region Service

    /// <summary>
    /// Reply handler for the upgrade request, registered by method name in OnEnable, so renaming it
    /// breaks the registration; a null reply changes nothing.
    /// </summary>
    [MethodType(MethodTypeEnum.RemoveLoading)]

    [CommandID(5)]
    public void BabyLeveUpStar(Sys_User_Baby mSysUserBaby)
    {        
        if (mSysUserBaby == null)
        {
            return;
        }

        // The old local copy is found by sub_id before it is replaced, because the quality
        // difference below is measured against it.
        mUserBaby = Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.FirstOrDefault(c => c.sub_id == mSysUserBaby.sub_id);

        // Example: old quality 2, new quality 3 gives 1 and the quality message naming the new
        // quality; an equal quality means only the star rose.
        int qualityUP = mSysUserBaby.sub_quality - mUserBaby.sub_quality;
        if (qualityUP > 0)
        {
            WindowsManager.ShowMessage.Show("船员升阶!船员升到了" + GameLanguage.QualityText[mSysUserBaby.sub_quality] + "品质");
        }
        else
        {
            WindowsManager.ShowMessage.Show("船员星级增加.");
        }

        // Remove then Add swaps the old object for the server's, which ends up at the end of the
        // list.
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Remove(mUserBaby);
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Add(mSysUserBaby);
        mUserBaby = mSysUserBaby;
        UpdateInfo();

        isQualityUp = true;
    }

    #endregion
    void OnEnable()
    {
        // Binding is by string name plus parameter types, matching BabyLeveUpStar's single
        // Sys_User_Baby argument.
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "BabyLeveUpStar", new Type[] { typeof(Sys_User_Baby) });

        // Both delegates call UpdateItemList because a material can be an item or another baby;
        // OnDisable makes the same calls with false.
        GameManager.AddItemDelegate(UpdateItemList, true);
        GameManager.AddBabyDelegate(UpdateItemList, true);

        UpdateInfo();

    }

    void OnDisable()
    {
        GameManager.AddItemDelegate(UpdateItemList, false);
        GameManager.AddBabyDelegate(UpdateItemList, false);

        // The baby list views are only refreshed if an upgrade actually happened while this panel
        // was open.
        if (isQualityUp)
        {
            if (MyBabyController.mInstance != null)
            {
                MyBabyController.mInstance.UpdateBabyList();
                MyBabyController.mInstance.UpdateBabyInfo();
            }

            isQualityUp = false;
        }
    }


    void UpdateInfo()
    {
        // No target means nothing to show, so the panel hides itself.
        if (mUserBaby == null)
        {
            gameObject.SetActive(false);
            return;
        }
        
        currBabyObject.UserBaby = mUserBaby;
        // Shown totals are base stat plus extra stat.
        LabelHP.text = GameLanguage.AttributeText[(int)AttributeType.HP] + ": " + (mUserBaby.sub_HP + mUserBaby.sub_extra_HP);
        LabelATC.text = GameLanguage.AttributeText[(int)AttributeType.ATC] + ": " + (mUserBaby.sub_ATC + mUserBaby.sub_extra_ATC);
        LabelDEF.text = GameLanguage.AttributeText[(int)AttributeType.DEF] + ": " + (mUserBaby.sub_DEF + mUserBaby.sub_extra_DEF);
        LabelINP.text = GameLanguage.AttributeText[(int)AttributeType.INP] + ": " + (mUserBaby.sub_INP + mUserBaby.sub_extra_INP);

        // The current growth row matches species, quality and star; its bbg_next_id links to the
        // row for the next step.
        Base_Baby_Growth currbabygrowth = Client.GameBaseData.BaseDatas.Base_Baby_Growths.FirstOrDefault(c => c.bb_id == mUserBaby.bb_id &&
                                                                                                        c.bbg_quality == mUserBaby.sub_quality &&   
                                                                                                        c.bbg_star == mUserBaby.sub_star);
        Base_Baby_Growth nextbabygrowth = Client.GameBaseData.BaseDatas.Base_Baby_Growths.FirstOrDefault(c => c.bbg_id == currbabygrowth.bbg_next_id);
        // No next row means the final step is reached: the Add labels repeat the current totals,
        // all material slots are cleared, and CanQualityUp blocks the click.
        if (nextbabygrowth == null)
        {
            CanQualityUp = false;
			nextBabyObject.BaseBaby = null;
            LabelHP.transform.FindChild("Add").GetComponent<UILabel>().text = (mUserBaby.sub_HP+mUserBaby.sub_extra_HP) + string.Empty;
            LabelATC.transform.FindChild("Add").GetComponent<UILabel>().text = (mUserBaby.sub_ATC+mUserBaby.sub_extra_ATC) + string.Empty;
            LabelDEF.transform.FindChild("Add").GetComponent<UILabel>().text = (mUserBaby.sub_DEF+mUserBaby.sub_extra_DEF) + string.Empty;
            LabelINP.transform.FindChild("Add").GetComponent<UILabel>().text = (mUserBaby.sub_INP+mUserBaby.sub_extra_INP) + string.Empty;
            for (int i = 0; i < ItemList.childCount; i++)
            {
                // Slots are looked up by the names Item0, Item1 and so on up to the child count.
                Transform t = ItemList.FindChild("Item" + i);
                t.GetComponent<Item>().mItemValue = null;
            }
        }
        else
        {
            CanQualityUp = true;
            int star = nextbabygrowth.bbg_star;
            int quality = nextbabygrowth.bbg_quality;

            // A preview copy carrying the next quality and star with every other field from the
            // current entry, so nextBabyObject shows the result without touching the real entry.
            Sys_User_Baby previewBaby = new Sys_User_Baby()
            {
                sub_id = mUserBaby.sub_id,
                su_user_id = mUserBaby.su_user_id,
                bb_id = mUserBaby.bb_id,
                sub_quality = quality,
                sub_star = star,
                sub_level = mUserBaby.sub_level,
                sub_name = mUserBaby.sub_name,
                sub_exp = mUserBaby.sub_exp,
                sub_HP = mUserBaby.sub_HP,
                sub_extra_HP = mUserBaby.sub_extra_HP,
                sub_ATC = mUserBaby.sub_ATC,
                sub_extra_ATC = mUserBaby.sub_extra_ATC,
                sub_INP = mUserBaby.sub_INP,
                sub_extra_INP = mUserBaby.sub_extra_INP,
                sub_DEF = mUserBaby.sub_DEF,
                sub_extra_DEF = mUserBaby.sub_extra_DEF,
                sub_HIT = mUserBaby.sub_HIT,
                sub_AGL = mUserBaby.sub_AGL,
                sub_CRI = mUserBaby.sub_CRI,
                sub_TGN = mUserBaby.sub_TGN,
                sub_FC = mUserBaby.sub_FC,
                sub_equip_pos = mUserBaby.sub_equip_pos,
                bs_id = mUserBaby.bs_id,
                bs_level = mUserBaby.bs_level,
                sub_equipment = mUserBaby.sub_equipment,
                sub_is_lock = mUserBaby.sub_is_lock
            };
            nextBabyObject.UserBaby = previewBaby;

            // Star bonus row keyed by bb_quality of currBabyObject.BaseBaby, the next quality and
            // the next star.
            Base_Baby_Level_Star base_Baby_Level_Star =
                Client.GameBaseData.BaseDatas.Base_Baby_Level_Stars.Find(c => c.bb_base_quality == currBabyObject.BaseBaby.bb_quality && c.bb_new_quality == quality && c.bb_star == star);
                    
            Base_Attribute mBase_Attribute =
                Client.GameBaseData.BaseDatas.Base_Attributes.Find(c => c.ba_id == currBabyObject.BaseBaby.ba_id);

            // Next stat = base attribute + next growth rate × (level − 1) + star bonus + extra;
            // e.g. base 100, rate 10, level 5, bonus 30, extra 5 gives 100+40+30+5 = 175.
            int newHP = mBase_Attribute.ba_HP + nextbabygrowth.bbg_HP * (mUserBaby.sub_level - 1) + base_Baby_Level_Star.ba_HP + mUserBaby.sub_extra_HP;
            int newATC = mBase_Attribute.ba_ATC + nextbabygrowth.bbg_ATC * (mUserBaby.sub_level - 1) + base_Baby_Level_Star.ba_ATC + mUserBaby.sub_extra_ATC;
            int newINP = mBase_Attribute.ba_INP + nextbabygrowth.bbg_INP * (mUserBaby.sub_level - 1) + base_Baby_Level_Star.ba_INP + mUserBaby.sub_extra_INP;
            int newDEF = mBase_Attribute.ba_DEF + nextbabygrowth.bbg_DEF * (mUserBaby.sub_level - 1) + base_Baby_Level_Star.ba_DEF + mUserBaby.sub_extra_DEF;
            
            LabelHP.transform.FindChild("Add").GetComponent<UILabel>().text = newHP + string.Empty;
            LabelATC.transform.FindChild("Add").GetComponent<UILabel>().text = newATC + string.Empty;
            LabelDEF.transform.FindChild("Add").GetComponent<UILabel>().text = newDEF + string.Empty;
            LabelINP.transform.FindChild("Add").GetComponent<UILabel>().text = newINP + string.Empty;
            
            //计算需要材料
            UpdateItemList();

            // Price, type and level requirement come from the current row, not the next one.
            CommonMethod.SetMoneyValue(currbabygrowth.bbg_level_up_star_price_type, currbabygrowth.bbg_level_up_star_price.ToString(), MoneyIcon, MoneyValue);

            nMoneyType = currbabygrowth.bbg_level_up_star_price_type;
            nMoneyValue = currbabygrowth.bbg_level_up_star_price;

            LabelNeedLevel.text = "进阶要求等级：" + currbabygrowth.bbg_level_up_star_level;

            nNeedLevel = currbabygrowth.bbg_level_up_star_level;
        }
    }

    void UpdateItemList()
    {
        // Recomputes the current growth row itself because the item and baby delegates call this
        // method outside UpdateInfo.
        Base_Baby_Growth currbabygrowth = Client.GameBaseData.BaseDatas.Base_Baby_Growths.FirstOrDefault(c => c.bb_id == mUserBaby.bb_id && c.bbg_quality == mUserBaby.sub_quality && c.bbg_star == mUserBaby.sub_star);

        // Material row i fills slot Item i, so only as many rows as there are slots are shown and
        // checked.
        List<Base_Material_Cost> bmc = Client.GameBaseData.BaseDatas.Base_Material_Costs.Where(c => c.bmc_material_group_id == currbabygrowth.bmc_material_group_id).ToList();
        EnoughItem = true;
        for (int i = 0; i < ItemList.childCount; i++)
        {
            Transform t = ItemList.FindChild("Item" + i);
            if (i < bmc.Count)
            {
                ItemValue mItemValue = new ItemValue() { nType = bmc[i].bmc_material_type, nItemID = bmc[i].bmc_material_id, nValue = bmc[i].bmc_material_num };
                t.GetComponent<Item>().mItemValue = mItemValue;
                int itemNumber = 0;

                // Types other than Item and Baby leave itemNumber at 0, so any positive required
                // count marks materials as short.
                if (bmc[i].bmc_material_type == (int)GameItemType.Item)//Item
                {
                    Sys_User_Item userItem =
                   Client.GameRoleData.RoleData.roleInfo.Sys_User_Items.FirstOrDefault(c => c.bi_id == bmc[i].bmc_material_id);// 道具;
                    itemNumber = (userItem == null ? 0 : userItem.sui_num);
                    t.FindChild("Label").GetComponent<UILabel>().text = "(" + itemNumber + "/" + bmc[i].bmc_material_num + ")";
                }
                else if (bmc[i].bmc_material_type == (int)GameItemType.Baby)//Baby
                {
                    // Only copies of the required species that are unequipped (sub_equip_pos 0)
                    // and are not the target itself count as material.
                    List<Sys_User_Baby> sysBaby =
                    Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Where(c => c.bb_id == bmc[i].bmc_material_id && c.sub_equip_pos == 0 && c.sub_id != mUserBaby.sub_id).ToList();

                    itemNumber = (sysBaby == null ? 0 : sysBaby.Count);
                    t.FindChild("Label").GetComponent<UILabel>().text = "(" + itemNumber + "/" + bmc[i].bmc_material_num + ")";
                }


                // A single shortfall in any slot makes the whole check fail.
                if (itemNumber < bmc[i].bmc_material_num)
                {
                    EnoughItem = false;
                }
            }
            else
            {
                // Unused slots are cleared so stale materials from a previous target are not
                // shown.
                t.GetComponent<Item>().mItemValue = null;
            }
        }
    }

    void OnClickQualityUp()
    {
        // Checks run in order: final step, level, money, materials; the money check returns
        // without a message from this method.
        if (!CanQualityUp)
        {
            WindowsManager.ShowMessage.Show("不能进阶.");
            return;
        }
        if (mUserBaby.sub_level < nNeedLevel)
        {
            WindowsManager.ShowMessage.Show("船员" + nNeedLevel + "级可进阶.");
            return;
        }

        if (!CommonMethod.HaveEnoughMoney(nMoneyType, nMoneyValue))
        {
            return;
        }

        if (!EnoughItem)
        {
            WindowsManager.ShowMessage.Show("道具不足.");
            return;
        }
        // Sends only sub_id; the result comes back through BabyLeveUpStar.
        CommonMethod.SendMsg(ServerCommand.BabyLeveUpStar, new object[] { mUserBaby.sub_id }, true);
    }

    void OnClickClose()
    {
        // Deactivating triggers OnDisable, which unsubscribes and refreshes the baby views if
        // needed.
        gameObject.SetActive(false);
    }
}
