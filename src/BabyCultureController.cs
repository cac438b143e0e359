/*
 * Runs the panel for training (culturing) a baby's four attributes: HP, ATC, INP and DEF. It reads
 * the static mUserBaby, which callers must set before the panel is enabled, and shows current
 * totals, extra values, the remaining culture limit, money and the held culture item count. A
 * culture click checks the limit and the material costs, then sends BabyCulture to the server. The
 * BabyCulture reply shows the unsaved result and swaps the culture button for the save panel.
 * Saving sends SaveBabyCulture; its reply replaces the baby in role data, and OnDisable then
 * refreshes MyBabyController.
 */
using UnityEngine;
using System;
using GameServer.Model;
using GameServer.BaseModel;
using GameServer.IService;
using GameLib;
using GameServer;
using GameLib.GameService;
using System.Linq;
using GameServer.ShareModel;
using System.Collections.Generic;

public class BabyCultureController : MonoBehaviour
{
    public BabyObject babyObject;
    public UILabel LabelHP;
    public UILabel LabelATC;
    public UILabel LabelINP;
    public UILabel LabelDEF;
    /// <summary>
    /// Static so opening code can hand the baby in before OnEnable calls UpdateInfo, which reads it
    /// without a null check.
    /// </summary>
    public static Sys_User_Baby mUserBaby = null;
    //货币
    public UILabel LabelMoney;
    public UILabel LabelIngot;
    public UISprite MoneyIcon;
    public UISprite IngotIcon;
    //培养上限
    public UILabel LabelCultureLimit;

    public UILabel LabelItemNum;//道具数量

    public List<UIToggle> toggles;

    public GameObject CultureBtn;
    public GameObject SavePanel;

    /// <summary>
    /// Extra points still allowed, recomputed by UpdateInfo; OnClickCulture refuses any culture
    /// when this is zero or below.
    /// </summary>
    int nCultureLimit = 0;
    /// <summary>
    /// Held count of the CultureDan item, set by UpdateItem and compared against non-currency
    /// material costs.
    /// </summary>
    int nItemNum = 0;
    [CommandID(6)]
    [MethodType(MethodTypeEnum.Static)]
    public void BabyCulture(int[] Values)
    {
        // Expects one value per attribute in the order HP, ATC, INP, DEF; a reply of any other
        // length is ignored.
        if (Values.Length != 4)
        {
            return;
        }
        // Labels are first reset from the stored baby, then the extra labels are overwritten with
        // the received values, so the panel previews the unsaved result until save or cancel.
        UpdateInfo();
        SetExtraValue(LabelHP.transform.FindChild("ExtraValue").GetComponent<UILabel>(), Values[0]);
        SetExtraValue(LabelATC.transform.FindChild("ExtraValue").GetComponent<UILabel>(), Values[1]);
        SetExtraValue(LabelINP.transform.FindChild("ExtraValue").GetComponent<UILabel>(), Values[2]);
        SetExtraValue(LabelDEF.transform.FindChild("ExtraValue").GetComponent<UILabel>(), Values[3]);
        SavePanel.SetActive(true);
        CultureBtn.SetActive(false);
    }
    [MethodType(MethodTypeEnum.Static)]
    [CommandID(7)]
    public void SaveBabyCulture(Sys_User_Baby mSysUserBaby)
    {
        if (mSysUserBaby == null)
        {
            return;
        }
        WindowsManager.ShowMessage.Show("保存成功.");
        SavePanel.SetActive(false);
        CultureBtn.SetActive(true);
        //替换当前数据
        Sys_User_Baby oldBaby = Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.FirstOrDefault(c => c.sub_id == mSysUserBaby.sub_id);
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Remove(oldBaby);
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Add(mSysUserBaby);
        mUserBaby = mSysUserBaby;
        UpdateInfo();
        // Tells OnDisable that the baby list panel needs a refresh.
        isCulture = true;
    }
    void OnEnable()
    {
        // Registering on each enable lets the server replies for these two method names reach this
        // instance.
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "BabyCulture", new Type[] { typeof(int[]) }); //继续培养
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "SaveBabyCulture", new Type[] { typeof(Sys_User_Baby) }); //保存培养
        // Paired with the false calls in OnDisable for the same two methods.
        GameManager.AddMoneyDelegate(UpdateMoney, true);
        GameManager.AddItemDelegate(UpdateItem, true);
        UpdateInfo();
        UpdateMoney();
        UpdateItem();
    }
    void OnDisable()
    {
        GameManager.AddMoneyDelegate(UpdateMoney, false);
        GameManager.AddItemDelegate(UpdateItem, false);
        // Only after a save does closing refresh the baby list and info, and only if that
        // controller exists.
        if (isCulture)
        {
            if (MyBabyController.mInstance != null)
            {
                Debug.Log("update");
                MyBabyController.mInstance.UpdateBabyList();
                MyBabyController.mInstance.UpdateBabyInfo();
            }
            
            isCulture = false;
        }
    }
    /// <summary>
    /// Current value is base plus extra, e.g. sub_HP 100 with sub_extra_HP 20 shows 120 and "+20".
    /// </summary>
    void UpdateInfo()
    {
        babyObject.UserBaby = mUserBaby;
        LabelHP.text = GameLanguage.AttributeText[(int)AttributeType.HP];
        LabelATC.text = GameLanguage.AttributeText[(int)AttributeType.ATC];
        LabelDEF.text = GameLanguage.AttributeText[(int)AttributeType.DEF];
        LabelINP.text = GameLanguage.AttributeText[(int)AttributeType.INP];

        LabelHP.transform.FindChild("CurrValue").GetComponent<UILabel>().text = (mUserBaby.sub_HP + mUserBaby.sub_extra_HP).ToString();
        LabelATC.transform.FindChild("CurrValue").GetComponent<UILabel>().text = (mUserBaby.sub_ATC + mUserBaby.sub_extra_ATC).ToString();
        LabelDEF.transform.FindChild("CurrValue").GetComponent<UILabel>().text = (mUserBaby.sub_DEF + mUserBaby.sub_extra_DEF).ToString();
        LabelINP.transform.FindChild("CurrValue").GetComponent<UILabel>().text = (mUserBaby.sub_INP + mUserBaby.sub_extra_INP).ToString();
        SetExtraValue(LabelHP.transform.FindChild("ExtraValue").GetComponent<UILabel>(), (mUserBaby.sub_extra_HP));
        SetExtraValue(LabelATC.transform.FindChild("ExtraValue").GetComponent<UILabel>(), (mUserBaby.sub_extra_ATC));
        SetExtraValue(LabelDEF.transform.FindChild("ExtraValue").GetComponent<UILabel>(), (mUserBaby.sub_extra_DEF));
        SetExtraValue(LabelINP.transform.FindChild("ExtraValue").GetComponent<UILabel>(), (mUserBaby.sub_extra_INP));
        //培养按钮内容
        List<Base_Baby_Culture> CultureList = Client.GameBaseData.BaseDatas.Base_Baby_Cultures.OrderBy(c => c.bbc_id).ToList();
        for (int i = 0; i < toggles.Count; i++)
        {
            toggles[i].transform.FindChild("LabelType").GetComponent<UILabel>().text = CultureList[i].bbc_name;
            toggles[i].transform.FindChild("CostValue").GetComponent<UILabel>().text = CultureList[i].bbc_cost;
        }
        //培养上限
        Base_Baby_Growth baby_Growth = Client.GameBaseData.BaseDatas.Base_Baby_Growths.FirstOrDefault(c => c.bb_id == mUserBaby.bb_id && c.bbg_quality == mUserBaby.sub_quality && c.bbg_star == mUserBaby.sub_star);
        // Limit is growth points per level times level minus all extras gained, e.g.
        // bbg_extra_piont 5 at level 10 with extras 12, 8, 0 and 5 gives 50 - 25 = 25.
        nCultureLimit = baby_Growth.bbg_extra_piont * (mUserBaby.sub_level) - mUserBaby.sub_extra_HP - mUserBaby.sub_extra_ATC - mUserBaby.sub_extra_DEF - mUserBaby.sub_extra_INP;
        LabelCultureLimit.text = nCultureLimit.ToString();

    }

    void UpdateMoney()
    {
        CommonMethod.SetMoneyValue((int)DataType.Coin, "贝里:" + CommonMethod.SwapNum(Client.GameRoleData.RoleData.PlayerMoney), MoneyIcon, LabelMoney);
        CommonMethod.SetMoneyValue((int)DataType.Gold, "宝石:" + CommonMethod.SwapNum(Client.GameRoleData.RoleData.PlayerIngot), IngotIcon, LabelIngot);
    }
    void UpdateItem()
    {
        // Takes the first base item of type CultureDan and finds the player's stack by its id; no
        // stack counts as 0.
        Base_Item baseItem = Client.GameBaseData.BaseDatas.Base_Items.FirstOrDefault(c => c.bi_type == (int)ItemType.CultureDan);
        Sys_User_Item userItem = Client.GameRoleData.RoleData.roleInfo.Sys_User_Items.FirstOrDefault(c => c.bi_id == baseItem.bi_id);
        nItemNum = userItem == null ? 0 : userItem.sui_num;
        LabelItemNum.text = nItemNum.ToString();
    }

    void OnClickCulture(GameObject go)
    {
        if (nCultureLimit <= 0)
        {
            WindowsManager.ShowMessage.Show("已达培养上限.");
            return;
        }
        // If no toggle is on, this fresh instance stays selected and its bmc_material_group_id
        // picks the costs.
        Base_Baby_Culture culture = new Base_Baby_Culture();
        for (int i = 0; i < toggles.Count; i++)
        {
            if (toggles[i].value)
            {
                culture = Client.GameBaseData.BaseDatas.Base_Baby_Cultures.OrderBy(c => c.bbc_id).ToList()[i];
                break;
            }
        }

        // The button name carries the repeat count, e.g. "Btn10" gives 10.
        int times = int.Parse(go.name.Replace("Btn", string.Empty));
        List<Base_Material_Cost> baseMaterialCost = Client.GameBaseData.BaseDatas.Base_Material_Costs.Where(c => c.bmc_material_group_id == culture.bmc_material_group_id).ToList();
        foreach (Base_Material_Cost c in baseMaterialCost)
        {
            // Each cost is multiplied by times; for coin or gold this method returns without its
            // own message when funds are short.
            if (c.bmc_material_type == (int)DataType.Coin || c.bmc_material_type == (int)DataType.Gold)
            {
                if (!CommonMethod.HaveEnoughMoney(c.bmc_material_type, c.bmc_material_num * times))
                {
                    return;
                }
            }
            else
            {
                // Non-currency materials are checked against nItemNum, the held count of the
                // CultureDan item.
                if (nItemNum < c.bmc_material_num * times)
                {
                    WindowsManager.ShowMessage.Show("培养果实不足.");
                    return;
                }
            }
        }
        // Sends baby id, culture id and count; the reply arrives at BabyCulture.
        CommonMethod.SendMsg(ServerCommand.BabyCulture, new object[] { mUserBaby.sub_id, culture.bbc_id, times }, true);
    }
    void OnClickSave()
    {
        // Sends no arguments; the reply is handled by SaveBabyCulture.
        CommonMethod.SendMsg(ServerCommand.SaveBabyCulture, new object[0], true);
    }

    void OnClickCancel()
    {
        // Cancel discards the preview by redrawing from mUserBaby, which only the save reply
        // replaces.
        UpdateInfo();
        SavePanel.SetActive(false);
        CultureBtn.SetActive(true);
    }
    void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    bool isCulture = false;

    /// <summary>
    /// Positive values get "+", zero shows "0", negatives keep their minus sign; zero and above are
    /// green, below zero red.
    /// </summary>
    void SetExtraValue(UILabel label, int value)
    {
        label.text = value > 0 ? "+" + value : value.ToString();
        if (value >= 0)
        {
            CommonMethod.SetLabelColor(label, "21ee34");
        }
        else
        {
            CommonMethod.SetLabelColor(label, "fe2a2a");
        }
    }
}
