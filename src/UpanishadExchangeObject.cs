/*
 * Draws one exchange row. Assigning mData redraws it: null hides the row. Otherwise the code finds
 * the equipment whose be_id equals bis_item_id, hands it to the EquipmentObject on the child
 * "Item", and reads its star-0 attribute for its quality. It then shows that attribute, a value
 * from CommonMethod.GetFC, the level requirement and the price. The button is styled by player
 * level. OnClickExchange checks level, residual pages and pack space, in that order, before
 * sending BuyItem with bis_id.
 */
using UnityEngine;
using GameServer.BaseModel;
using System.Linq;
using GameServer.ShareModel;
using GameServer;
using GameServer.IService;
using Client;

public class UpanishadExchangeObject : MonoBehaviour
{
    private Base_Item_Store data;
    public Base_Item_Store mData
    {
        set
        {
            data = value;
            UpdateInfo();
        }
        get
        {
            return data;
        }
    }

    public UILabel AttributeType;
    public UILabel AttributeValue;
    public UILabel labelFC;
    public UILabel labelCondition;
    public UILabel labelPrice;

    public GameObject BtnExchange;

    void UpdateInfo()
    {
        if (mData == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        Base_Equipment BaseEquipment = GameBaseData.BaseDatas.Base_Equipments.FirstOrDefault(c => c.be_id == mData.bis_item_id);
        EquipmentObject eo = transform.Find("Item").GetComponent<EquipmentObject>();
        eo.BaseEquipment = BaseEquipment;

        // Star 0 with the equipment's own quality selects the base attribute row for this
        // equipment.
        GameServer.BaseModel.Base_Equipment_Attribute baee = GameBaseData.BaseDatas.Base_Equipment_Attributes.Find(c => c.be_id == BaseEquipment.be_id && c.be_star == 0 && c.be_quality == BaseEquipment.be_quality);
        AttributeType.text = GameLanguage.AttributeText[baee.be_attribute_type];
        AttributeValue.text = baee.be_attribute_value.ToString();

        // This Attribute starts fresh and holds only the one attribute, so the GetFC result
        // reflects that attribute alone.
        GameServer.ShareModel.Attribute att = new GameServer.ShareModel.Attribute();
        CommonMethod.GetAttribute(att, baee.be_attribute_type, baee.be_attribute_value);
        labelFC.text = CommonMethod.GetFC(att).ToString();

        labelCondition.text = "船长等级达到" + mData.bis_level_lower_limit + "可进行兑换";
        labelPrice.text = "消耗奥义残页" + mData.bis_price;

        // The button is greyed out while the player level is below bis_level_lower_limit, but it
        // still receives clicks, so OnClickExchange repeats the check.
        if (GameRoleData.RoleData.PlayerLevel >= mData.bis_level_lower_limit)
        {
            CommonMethod.SetSpriteColor(BtnExchange.GetComponentInChildren<UISprite>(), Color.white);
            CommonMethod.SetLabelColor(BtnExchange.GetComponentInChildren<UILabel>(), "ffffff", UILabel.Effect.Outline, "7a4522");
        }
        else
        {
            CommonMethod.SetSpriteColor(BtnExchange.GetComponentInChildren<UISprite>(), Color.black);
            CommonMethod.SetLabelColor(BtnExchange.GetComponentInChildren<UILabel>(), "ffffff", UILabel.Effect.None, "ffffff");
        }
    }

    void OnClickExchange()
    {
        // Checks run in order and the first one to fail returns, so a player lacking both level
        // and pages only sees the level message.
        if (GameRoleData.RoleData.PlayerLevel < mData.bis_level_lower_limit)
        {
            WindowsManager.ShowMessage.Show("船长等级不足.");
            return;
        }
        else if (GameRoleData.RoleData.roleInfo.Sys_User_Internals.sui_residual_page < mData.bis_price)
        {
            WindowsManager.ShowMessage.Show("奥义残页不足.");
            return;
        }
        else if (!CommonMethod.HaveEnoughPack(10904, 1))
        {
            return;
        }
        CommonMethod.SendMsg(ServerCommand.BuyItem, new object[] { mData.bis_id }, true);
    }
}
