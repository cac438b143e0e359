/*
 * Fills a detail panel for one Sys_User_Baby record with its name, eight attributes, fate rows,
 * skill and lock-button label, and handles the panel's buttons. UpdateBabyInfo must run before any
 * click handler, because every handler reads the mUserBaby it stores. The level-up and quality-up
 * handlers pass that record to other windows through static fields. The lock handler changes the
 * record in place, swaps it into the role's baby list and then notifies the server.
 */
using GameServer;
using GameServer.BaseModel;
using GameServer.IService;
using GameServer.Model;
using GameServer.Service.Fight.RoleDatas;
using GameServer.ShareModel;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BabyDetails : MonoBehaviour
{
    public Sys_User_Baby mUserBaby;

    public UILabel LabelName;

    public UILabel LabelHP;
    public UILabel LabelATC;
    public UILabel LabelINP;
    public UILabel LabelDEF;
    public UILabel LabelHIT;
    public UILabel LabelCRI;
    public UILabel LabelAGL;
    public UILabel LabelTGN;

    public Transform Fates;

    public UISprite SkillBG;
    public UISprite SkillIcon;

    public UILabel LabelSkillName;
    public UILabel LabelSkillOdds;
    public UILabel LabelSkillDesc;

    /// <summary>
    /// A null record hides the whole panel and stops there, so nothing below runs on null.
    /// Otherwise the static base data is looked up by bb_id to get the name, grow type and fate
    /// list.
    /// </summary>
    public void UpdateBabyInfo(Sys_User_Baby data)
    {
        mUserBaby = data;

        if (mUserBaby == null)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }

        Base_Baby baseBaby = Client.GameBaseData.BaseDatas.Base_Babys.FirstOrDefault(c => c.bb_id == mUserBaby.bb_id);

        //获取目标佩戴侠客数据
        BabyData wearBaby = GameManager.mUD.user_equip_babys.FirstOrDefault(c => c.sys_user_baby.sub_id == data.sub_id);

        // A record found in neither the equipped list nor the helper list leaves wearBaby null,
        // and the labels below then fall back to the record's own values.
        if (wearBaby == null)
        {
            wearBaby = GameManager.mUD.user_help_baby.FirstOrDefault(c => c.sys_user_baby.sub_id == data.sub_id);
        }

        LabelName.text = Item.GetQualityColor(mUserBaby.sub_quality) + baseBaby.bb_name + "(" + baseBaby.bb_grow_type + ")";
        // With no wearBaby, HP, ATC, INP and DEF show the base value plus its extra, so sub_HP 100
        // and sub_extra_HP 20 display 120. HIT, CRI, AGL and TGN show the base value alone. A
        // found wearBaby shows its computed fight attribute instead.
        LabelHP.text = GameLanguage.AttributeText[(Int32)AttributeType.HP] + ":" + (wearBaby == null ? (data.sub_HP + data.sub_extra_HP).ToString() : wearBaby.fightAttribute.base_attribute.ba_HP.ToString());
        LabelATC.text = GameLanguage.AttributeText[(Int32)AttributeType.ATC] + ":" + (wearBaby == null ? (data.sub_ATC + data.sub_extra_ATC).ToString() : wearBaby.fightAttribute.base_attribute.ba_ATC.ToString());
        LabelINP.text = GameLanguage.AttributeText[(Int32)AttributeType.INP] + ":" + (wearBaby == null ? (data.sub_INP + data.sub_extra_INP).ToString() : wearBaby.fightAttribute.base_attribute.ba_INP.ToString());
        LabelDEF.text = GameLanguage.AttributeText[(Int32)AttributeType.DEF] + ":" + (wearBaby == null ? (data.sub_DEF + data.sub_extra_DEF).ToString() : wearBaby.fightAttribute.base_attribute.ba_DEF.ToString());
        LabelHIT.text = GameLanguage.AttributeText[(Int32)AttributeType.HIT] + ":" + (wearBaby == null ? data.sub_HIT.ToString() : wearBaby.fightAttribute.base_attribute.ba_HIT.ToString());
        LabelCRI.text = GameLanguage.AttributeText[(Int32)AttributeType.CRI] + ":" + (wearBaby == null ? data.sub_CRI.ToString() : wearBaby.fightAttribute.base_attribute.ba_CRI.ToString());
        LabelAGL.text = GameLanguage.AttributeText[(Int32)AttributeType.AGL] + ":" + (wearBaby == null ? data.sub_AGL.ToString() : wearBaby.fightAttribute.base_attribute.ba_AGL.ToString());
        LabelTGN.text = GameLanguage.AttributeText[(Int32)AttributeType.TGN] + ":" + (wearBaby == null ? data.sub_TGN.ToString() : wearBaby.fightAttribute.base_attribute.ba_TGN.ToString());

        Fates.GetComponent<UIScrollView>().ResetPosition();

        List<Base_Fate> fates = Client.GameBaseData.BaseDatas.Base_Fates.Where(c => c.bb_id == baseBaby.bb_id).ToList();

        // Rows are found by the name "LabelFate" plus the index, so child i must be named
        // LabelFate{i}. With 5 children and 3 fates, rows 0 to 2 are filled and rows 3 and 4 are
        // hidden. Fates beyond the child count are never shown.
        for (int i = 0; i < Fates.childCount; i++)
        {
            Transform tran = Fates.FindChild("LabelFate" + i);

            if (i < fates.Count)
            {
                tran.gameObject.SetActive(true);

                FateState state;
                // The state returned here picks one of the three stylings below. Each styling
                // prefixes markup onto the text set just before it, so the base text must be
                // written first.
                String fateText = CommonMethod.JudgeBabyFate(Client.GameRoleData.RoleData.roleInfo, mUserBaby, fates[i], out state);
                tran.FindChild("Value").GetComponent<UILabel>().text = fates[i].bf_name + ":" + fateText;
                tran.FindChild("Add").GetComponent<UILabel>().text = GameLanguage.AttributeText[fates[i].bf_addition_type] + "+" + fates[i].bf_addition_value + "%";

                if (state == FateState.Locked)
                {
                    tran.FindChild("Condition").GetComponent<UILabel>().gameObject.SetActive(true);
                    // Only a locked fate shows its condition label, which states the quality
                    // needed to unlock it. The other states hide it, so a reused row does not keep
                    // a stale condition.
                    tran.FindChild("Condition").GetComponent<UILabel>().text = Item.GetQualityColor(fates[i].bf_unlock_qulatity) + "(进阶" + GameLanguage.QualityText[fates[i].bf_unlock_qulatity] + "品质后解锁)";
                    tran.FindChild("Value").GetComponent<UILabel>().text = "[s][fffad9]" + tran.FindChild("Value").GetComponent<UILabel>().text + "[/s]";
                    tran.FindChild("Add").GetComponent<UILabel>().text = "[fe2a2a]" + tran.FindChild("Add").GetComponent<UILabel>().text;
                }
                else if(state==FateState.Reach)
                {
                    tran.FindChild("Condition").GetComponent<UILabel>().gameObject.SetActive(false);
                    tran.FindChild("Value").GetComponent<UILabel>().text = "[21ee34]" + tran.FindChild("Value").GetComponent<UILabel>().text;
                    tran.FindChild("Add").GetComponent<UILabel>().text = "[21ee34]" + tran.FindChild("Add").GetComponent<UILabel>().text;
                }
                else if (state == FateState.UnLocked)
                {
                    tran.FindChild("Condition").GetComponent<UILabel>().gameObject.SetActive(false);
                    tran.FindChild("Value").GetComponent<UILabel>().text = "[fffad9]" + tran.FindChild("Value").GetComponent<UILabel>().text;
                    tran.FindChild("Add").GetComponent<UILabel>().text = "[fe2a2a]" + tran.FindChild("Add").GetComponent<UILabel>().text;
                }

                // Gives each shown row a collider sized to its widgets.
                NGUITools.AddWidgetCollider(tran.gameObject);
            }
            else
            {
                tran.gameObject.SetActive(false);
            }
        }
        
        // Runs after rows are shown or hidden, so the table lays out only the active rows.
        Fates.GetComponent<UITable>().Reposition();

        //侠客技能
        Base_Skill baseSkill = Client.GameBaseData.BaseDatas.Base_Skills.FirstOrDefault(c => c.bs_id == mUserBaby.bs_id);

        // Without a matching skill, the background is hidden and the icon and texts are cleared,
        // so a previously shown baby's skill does not remain.
        if (baseSkill == null)
        {
            SkillBG.gameObject.SetActive(false);
            SkillIcon.atlas = null;
            LabelSkillName.text = String.Empty;
            LabelSkillOdds.text = String.Empty;
            LabelSkillDesc.text = String.Empty;
        }
        else
        {
            SkillBG.gameObject.SetActive(true);
            Item.ShowItemQualityBG(baseSkill.bs_quality, SkillBG);
            CommonMethod.SetSprite("Atlas/Common/" + baseSkill.bs_atlas, baseSkill.bs_sprite, SkillIcon);
            LabelSkillName.text = baseSkill.bs_name;
            LabelSkillDesc.text = baseSkill.bs_desc;
            LabelSkillOdds.text = baseSkill.bs_odds + "%";
        }

        // The button shows "解锁" when sub_is_lock is 1 and "锁定" for any other value.
        transform.FindChild("Buttons/BtnLock/Label").GetComponent<UILabel>().text = mUserBaby.sub_is_lock == 1 ? "解锁" : "锁定"; 
    }

    /// <summary>
    /// 培养
    /// </summary>
    void OnClickLevelUp()
    {
        // The static field must be set before the window opens, because this record is its only
        // source of which baby to work on.
        BabyLevelUpController.mUserBaby = mUserBaby;
        WindowsManager.SetWindow((int)WindowsType.BabyLevelUp, true);
    }

    /// <summary>
    /// 进阶
    /// </summary>
    void OnClickQualityUp()
    {
        BabyQualityUpController.mUserBaby = mUserBaby;
        WindowsManager.SetWindow((int)WindowsType.BabyQualityUp, true);
    }

    /// <summary>
    /// 锁定
    /// </summary>
    void OnClickLock()
    {
        // Flips 1 to 0. Any other value, including 0, becomes 1.
        mUserBaby.sub_is_lock = mUserBaby.sub_is_lock == 1 ? 0 : 1;

        // Replaces the role's list entry with the same sub_id by this instance, so other readers
        // of that list see the new lock state. If no entry matches, the instance is still added.
        Sys_User_Baby userBaby = Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.FirstOrDefault(c => c.sub_id == mUserBaby.sub_id);
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Remove(userBaby);
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Add(mUserBaby);

        transform.FindChild("Buttons/BtnLock/Label").GetComponent<UILabel>().text = mUserBaby.sub_is_lock == 1 ? "解锁" : "锁定";

        // The local state and label are already changed before this message to the server, which
        // carries only the sub_id.
        CommonMethod.SendMsg(ServerCommand.LockBaby, new object[] { mUserBaby.sub_id }, true);
    }

    void OnClickClose()
    {
        // Closing only hides the panel. mUserBaby stays set until the next UpdateBabyInfo.
        gameObject.SetActive(false);
    }
}
