/*
 * Binds a slot to an item stack. Setting UserGoods looks up the base item by bi_id, and setting
 * BaseGoods rebuilds the item value and redraws the slot from the base record.
 */
using UnityEngine;
using GameServer.BaseModel;
using GameServer.Model;
using System.Linq;
using Client;
using GameServer.ShareModel;

public class GoodsObject : Item
{
    private Base_Item baseGoods;
    public Base_Item BaseGoods
    {
        get { return baseGoods; }
        set 
        { 
            baseGoods = value;
            if (BaseGoods != null)
            {
                // The quantity comes from the owned stack's sui_num, or 1 when only a base item is
                // set. Because UserGoods is stored before its setter assigns BaseGoods, the owned
                // count is already visible here.
                mItemValue = new ItemValue { nItemID = BaseGoods.bi_id, nValue = UserGoods == null ? 1 : UserGoods.sui_num, nType = 1 };
            }
            else
            {
                mItemValue = null;
            }
            ShowItem(BaseGoods); 
        }
    }

    private Sys_User_Item userGoods;
    public Sys_User_Item UserGoods
    {
        get { return userGoods; }
        set 
        { 
            userGoods = value;
            if (userGoods != null)
            {
                BaseGoods = GameBaseData.BaseDatas.Base_Items.FirstOrDefault(c => c.bi_id == UserGoods.bi_id);
            }
            else
            {
                BaseGoods = null;
            }
        }
    }
    public bool showDetails = true;

    void OnClick()
    {
        if (!showDetails) return;
        if (UserGoods == null) return;
        ItemDetailsController.Open(UserGoods);
    }
}
