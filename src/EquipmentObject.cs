/*
 * Binds a slot to an equipment piece. Setting UserEquipment looks up the base record by be_id, and
 * setting BaseEquipment rebuilds the item value, with quantity and type both 1, then redraws the
 * slot with both records.
 */
using UnityEngine;
using System.Linq;
using GameServer.BaseModel;
using GameServer.Model;
using GameServer.ShareModel;
using Client;

public class EquipmentObject : Item
{
    private Base_Equipment baseEquipment;
    public Base_Equipment BaseEquipment
    {
        get { return baseEquipment; }
        set
        {
            baseEquipment = value;
            if (BaseEquipment != null)
            {
                mItemValue = new ItemValue { nItemID = BaseEquipment.be_id, nValue = 1,nType=1 };
            }
            else
            {
                mItemValue = null;
            }
            ShowItem(BaseEquipment, UserEquipment);
        }
    }

    private Sys_User_Equipment userEquipment;
    public Sys_User_Equipment UserEquipment
    {
        get { return userEquipment; }
        set
        {
            userEquipment = value;
            if (UserEquipment != null)
            {
                // No matching be_id gives null here, which clears the item value the same way a
                // null user record does.
                BaseEquipment = GameBaseData.BaseDatas.Base_Equipments.FirstOrDefault(c => c.be_id == UserEquipment.be_id);
            }
            else
            {
                BaseEquipment = null;
            }
        }
    }
    public bool showDetails = true;

    void OnClick()
    {
        if (UserEquipment == null) return;
        if (!showDetails) return;
        // Clicks do nothing for a slot that only has a base record or has showDetails turned off.
        ItemDetailsController.Open(UserEquipment,false);
    }
}
