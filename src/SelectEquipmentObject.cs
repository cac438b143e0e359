/*
 * Shows one piece of equipment for a selected baby, with its main attribute, fighting capacity,
 * extra attributes and a comparison arrow, and sends equip or unequip requests. Setting
 * mUserEquipment refreshes the view at once and hides the object when the value is null. The
 * equipment is handed to equipmentObject first, because the type and attribute lookups read its
 * BaseEquipment. The arrow and both click handlers read static state on SelectEquipmentController:
 * the baby being edited and the piece it currently wears.
 */
using UnityEngine;
using System.Collections.Generic;
using GameServer.Model;
using GameServer.BaseModel;
using System.Linq;

public class SelectEquipmentObject : MonoBehaviour {

    private Sys_User_Equipment userEquipment;
    public Sys_User_Equipment mUserEquipment
    {
        get { return userEquipment; }
        set
        {
            userEquipment = value;
            UpdateInfo();
        }
    }

    public EquipmentObject equipmentObject;

    public UILabel LabelEquipmentType;
    public UILabel LabelAttributeType;
    public UILabel LabelAttributeValue;
    public UILabel LabelFC;
    public List<UILabel> LabelExtraAttributes;
    public UISprite Arrow;//UI8图集中的箭头
    /// <summary>
    /// Marks the entry that shows the piece already worn, which gets no comparison arrow.
    /// </summary>
    public bool isCurrent = false;

    private void UpdateInfo()
    {
        if (mUserEquipment == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        equipmentObject.UserEquipment = mUserEquipment;

        LabelEquipmentType.text = GameLanguage.EquipmentTypeText[equipmentObject.BaseEquipment.be_series_type];

        // The main attribute row must match the base equipment id and this piece's quality and
        // star level.
        var attribute = Client.GameBaseData.BaseDatas.Base_Equipment_Attributes.Where(c => c.be_id == equipmentObject.BaseEquipment.be_id && c.be_quality == mUserEquipment.sue_quality && c.be_star == mUserEquipment.be_star).FirstOrDefault();
        LabelAttributeType.text = GameLanguage.AttributeText[attribute.be_attribute_type];
        LabelAttributeValue.text = attribute.be_attribute_value.ToString();
        LabelFC.text = mUserEquipment.sue_FC.ToString();

        // Extra attributes are grouped by suea_group_id in the role data.
        var extraAttributes = Client.GameRoleData.RoleData.roleInfo.Sys_User_Equipment_Extra_Attributes.Where(c => c.suea_group_id == mUserEquipment.suea_group_id).ToList();
        // Fills the labels in order and blanks the rest. For example, 4 labels and 2 extras fill
        // labels 0 and 1 and clear labels 2 and 3.
        for (int i = 0; i < LabelExtraAttributes.Count; ++i)
        {
            if (i < extraAttributes.Count)
                LabelExtraAttributes[i].text = GameLanguage.AttributeText[extraAttributes[i].suea_attribute_type] + "+" + extraAttributes[i].suea_attribute_value;
            else
                LabelExtraAttributes[i].text = string.Empty;
        }
        if (Arrow != null)
        {
            // The arrow shows only for entries other than the current one, and only while the baby
            // wears a piece to compare against.
            Arrow.gameObject.SetActive(!isCurrent && SelectEquipmentController.mUserEquipment != null);
            if (!isCurrent && SelectEquipmentController.mUserEquipment != null)
            {
                // A higher fighting capacity than the worn piece picks ui8_10. Equal or lower
                // picks ui8_11.
                if (mUserEquipment.sue_FC > SelectEquipmentController.mUserEquipment.sue_FC)
                {
                    Arrow.spriteName = "ui8_10";
                }
                else
                {
                    Arrow.spriteName = "ui8_11";
                }
                // Resizes the sprite to match its new image.
                Arrow.MakePixelPerfect();
            }
        }
        
    }

    private void OnClickUnEquip()
    {
        if (SelectEquipmentController.mUserBaby == null || mUserEquipment == null)
            return;
        
        // Unequipping sends the equipment type as the slot to clear, not the equipment id.
        CommonMethod.SendMsg(GameServer.IService.ServerCommand.UnEquipEquipment, new object[] { SelectEquipmentController.mUserBaby.sub_id, mUserEquipment.sue_equip_type }, true);
    }

    private void OnClickEquip()
    {
        if (SelectEquipmentController.mUserBaby == null || mUserEquipment == null)
            return;

        // Equipping sends this piece's own id along with the baby id.
        CommonMethod.SendMsg(GameServer.IService.ServerCommand.EquipEquipment, new object[] { SelectEquipmentController.mUserBaby.sub_id, mUserEquipment.sue_id }, true);
    }
}
