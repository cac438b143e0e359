/*
 * Binds a slot to a baby. Setting UserBaby looks up its base record by bb_id, and setting BaseBaby
 * rebuilds the item value and redraws the slot with both records, so assigning the user record
 * alone drives the whole display.
 */
using UnityEngine;
using GameServer.BaseModel;
using GameServer.Model;
using System.Linq;
using Client;
using GameServer.ShareModel;

public class BabyObject : Item
{

    private Base_Baby baseBaby;
    public Base_Baby BaseBaby
    {
        get { return baseBaby; }
        set 
        { 
            baseBaby = value;
            if (BaseBaby != null)
            {
                // Quantity and type are fixed at 1 for a baby entry, and clearing the base record
                // clears the value as well.
                mItemValue = new ItemValue { nItemID = BaseBaby.bb_id, nValue = 1,nType=1 };
            }
            else
            {
                mItemValue = null;
            }
            ShowItem(BaseBaby, UserBaby);
        }
    }

    private Sys_User_Baby userBaby;
    public Sys_User_Baby UserBaby
    {
        get { return userBaby; }
        set 
        { 
            userBaby = value;
            if (UserBaby != null)
            {
                // A bb_id with no match yields null here, which clears the slot the same way a
                // null user record does.
                BaseBaby = GameBaseData.BaseDatas.Base_Babys.FirstOrDefault(c => c.bb_id == UserBaby.bb_id);
            }
            else
            {
                BaseBaby = null;
            }
        }
    }
    public bool showDetails = true;

    void OnClick()
    {
        if (!showDetails) return;
        if (UserBaby == null) return;
        ItemDetailsController.Open(UserBaby);
    }
}
