/*
 * Shows the equipment currently offered for forging, based on the player's fusion data, and sends
 * forge and refresh requests to the server. Awake registers the two server-response handlers with
 * the client. Each handler stores the returned fusion record on the role info and then calls
 * UpdateInfo, which OnEnable also calls. UpdateInfo rebuilds every label from base data and caches
 * the forge cost and the paid refresh price. The click handlers check those cached values before
 * sending their empty-argument commands.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using GameLib.GameService;
using GameServer.Model;
using GameServer.BaseModel;
using GameServer.ShareModel;
using GameServer.IService;
using GameServer;

/// <summary>
/// Panel component whose labels are all rewritten by UpdateInfo from the role's fusion record and
/// the base equipment tables.
/// </summary>
public class ForgeController : MonoBehaviour
{
    /// <summary>
    /// Receives the base equipment record on each UpdateInfo so the item object shows the equipment
    /// being offered.
    /// </summary>
    public EquipmentObject ItemObject;
    public UILabel EquipmentType;
    public UILabel EquipmentName;
    public UILabel EquipmentAttributeType;
    public UILabel EquipmentAttributeValue;
    public UILabel EquipmentFC;
    /// <summary>
    /// Extra-attribute rows; rows beyond the number of extra attributes for the offered equipment
    /// are blanked.
    /// </summary>
    public List<UILabel> EquipmentExtraAttribute;
    public UILabel ForgeValue;
    public UILabel RefreshLabel;
    public UISprite RefreshMoneyIcon;
    public UILabel RefreshMoneyValue;

    /// <summary>
    /// Convert value of the offered equipment, cached by UpdateInfo and compared against the owned
    /// fusion value in OnClickForge.
    /// </summary>
    private int needForgeNum;
    /// <summary>
    /// Price and currency type of a paid refresh, written only when no free refreshes remain and
    /// the RefreshForge base data entry exists; otherwise both keep their earlier values, which are
    /// zero until first set.
    /// </summary>
    private int refreshPrice;
    private int refreshPriceType;

    /// <summary>
    /// Registers this instance with the client under the two handler names; each type array lists
    /// the same parameters as the matching handler below.
    /// </summary>
    void Awake()
    {
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "ForgeEquipment", new System.Type[] {
            typeof(List<ItemValue>),
            typeof(Sys_User_Fusion)
        });
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "RefreshForgeEquipment", new System.Type[] {
            typeof(Sys_User_Fusion)
        });
    }

    /// <summary>
    /// 刷新锻造话装备.
    /// </summary>
    /// <param name="mSysUserFusion">M sys user fusion.</param>
    [CommandID(59), MethodType(MethodTypeEnum.Normal)]
    public void RefreshForgeEquipment(Sys_User_Fusion mSysUserFusion)
    {
        // The record is stored on role info first because UpdateInfo reads it from there rather
        // than from the argument.
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Fusion = mSysUserFusion;
        UpdateInfo();
    }

    /// <summary>
    /// 锻造装备成功.
    /// </summary>
    /// <param name="mItemValue">Items.</param>
    /// <param name="mSysUserFusion">M sys user fusion.</param>
    [CommandID(60), MethodType(MethodTypeEnum.Normal)]
    public void ForgeEquipment(List<ItemValue> mItemValue, Sys_User_Fusion mSysUserFusion)
    {
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Fusion = mSysUserFusion;
        // Shows the items returned with the forge result before the view is rebuilt from the new
        // fusion state.
        WindowsManager.ShowMessage.ShowItemList(mItemValue);
        UpdateInfo();
    }

    private void OnEnable()
    {
        // Rebuilds the view every time the panel becomes active, so it reflects any fusion changes
        // made while it was hidden.
        UpdateInfo();
    }

    private void UpdateInfo()
    {
        // Collects the base attribute and each displayed extra attribute so the combat-power label
        // is computed from exactly what is shown.
        Attribute mAttribute = new Attribute();

        var forgeData = Client.GameRoleData.RoleData.roleInfo.Sys_User_Fusion;
        // The offered equipment is identified by suf_cur_be_id in the fusion record.
        var baseEquipment = Client.GameBaseData.BaseDatas.Base_Equipments.FirstOrDefault(c => c.be_id == forgeData.suf_cur_be_id);
        needForgeNum = baseEquipment.be_convert_value;

        // The base attribute row is the star-0 entry for this equipment at its own quality.
        var baseEquipmentAttribute = Client.GameBaseData.BaseDatas.Base_Equipment_Attributes.Find(c => c.be_id == baseEquipment.be_id && c.be_star == 0 && c.be_quality == baseEquipment.be_quality);
        CommonMethod.GetAttribute(mAttribute, baseEquipmentAttribute.be_attribute_type, baseEquipmentAttribute.be_attribute_value);

        var baseEquipmentExtraAttributes = Client.GameBaseData.BaseDatas.Base_Equipment_Extra_Attributes.Where(c => c.beea_extra_id == baseEquipment.beea_extra_id).ToList();

        ItemObject.BaseEquipment = baseEquipment;

        EquipmentType.text = GameLanguage.EquipmentTypeText[baseEquipment.be_series_type];
        EquipmentName.text = baseEquipment.be_name;
        EquipmentAttributeType.text = GameLanguage.AttributeText[baseEquipmentAttribute.be_attribute_type] + ":";
        EquipmentAttributeValue.text = baseEquipmentAttribute.be_attribute_value.ToString();
        // For example, with four rows and two extra attributes, rows 0 and 1 show the type plus
        // the minimum value and add that minimum to mAttribute, while rows 2 and 3 are cleared.
        for (int i = 0; i < EquipmentExtraAttribute.Count; i++)
        {
            if (i < baseEquipmentExtraAttributes.Count)
            {
                EquipmentExtraAttribute[i].text = GameLanguage.AttributeText[baseEquipmentExtraAttributes[i].beea_attribute_type] + "+" + baseEquipmentExtraAttributes[i].beea_attribute_min_value;
                CommonMethod.GetAttribute(mAttribute, baseEquipmentExtraAttributes[i].beea_attribute_type, baseEquipmentExtraAttributes[i].beea_attribute_min_value);
            }
            else
            {
                EquipmentExtraAttribute[i].text = string.Empty;
            }
        }

        // Picks one of two color tags depending on whether the owned fusion value covers the cost;
        // equality counts as enough, so a cost of 500 with 500 owned takes the first tag.
        string labelColor = baseEquipment.be_convert_value <= forgeData.suf_fusion_value ? "[21ee34]" : "[fe2a2a]";
        ForgeValue.text = labelColor + "打造所需熔炼值: " + baseEquipment.be_convert_value + " (拥有" + forgeData.suf_fusion_value + ")";
        EquipmentFC.text = CommonMethod.GetFC(mAttribute).ToString();
        RefreshLabel.text = "今日免费刷新次数: " + forgeData.suf_cur_free_refresh;
        // While a free refresh remains, the cost shows as zero with the gold icon, and the cached
        // paid price is left untouched.
        if (forgeData.suf_cur_free_refresh > 0)
        {
            RefreshMoneyValue.text = "0";
            CommonMethod.SetMoneyIcon((int)DataType.Gold, RefreshMoneyIcon);
        }
        else
        {
            var baseData = Client.GameBaseData.BaseDatas.Base_Datas.FirstOrDefault(c => c.bd_id == (int)BaseDataType.RefreshForge);
            if (baseData != null)
            {
                CommonMethod.SetMoneyIcon(baseData.bd_type, RefreshMoneyIcon);
                RefreshMoneyValue.text = baseData.bd_value.ToString();
                refreshPrice = baseData.bd_value.Value;
                refreshPriceType = baseData.bd_type;
            }
            else
            {
                RefreshMoneyValue.text = "0";
                CommonMethod.SetMoneyIcon((int)DataType.Gold, RefreshMoneyIcon);
            }
        }


    }

    private void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 打造话装备.
    /// </summary>
    private void OnClickForge()
    {
        // Stops when the pack has no room for one equipment item.
        if (!CommonMethod.HaveEnoughPack((int)GameItemType.Equipment, 1, true))
        {
            return;
        }

        // Compares the cost cached by the last UpdateInfo against the live fusion value.
        if (needForgeNum > Client.GameRoleData.RoleData.roleInfo.Sys_User_Fusion.suf_fusion_value)
        {
            WindowsManager.ShowMessage.Show("熔炼值不足");
            return;
        }

        CommonMethod.SendMsg(ServerCommand.ForgeEquipment, new object[] {

        }, true);
    }

    /// <summary>
    /// 刷新话装备.
    /// </summary>
    private void OnClickRefresh()
    {
        // The money check runs only when no free refreshes remain, and it uses the price and
        // currency cached by UpdateInfo.
        if (Client.GameRoleData.RoleData.roleInfo.Sys_User_Fusion.suf_cur_free_refresh <= 0 && !CommonMethod.HaveEnoughMoney(refreshPriceType, refreshPrice))
        {
            return;
        }
        CommonMethod.SendMsg(ServerCommand.RefreshForgeEquipment, new object[] {
        }, true);
    }

}
