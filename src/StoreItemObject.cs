/*
 * Shows one entry of the player's store. Setting UserItemStore looks up the matching base store
 * row by bis_id and assigns it to BaseItemStore. That setter builds an ItemValue for the Item
 * component on the same object and redraws the entry. UpdateInfo hides the entry when there is no
 * base row; otherwise it shows the currency icon, discount badge, price and a buy button styled by
 * the remaining purchase count. OnClickBuy checks the count, pack space and money before sending
 * BuyStoreItem with the entry's suis_id.
 */
using UnityEngine;
using GameServer.Model;
using GameServer.IService;
using GameServer.BaseModel;
using GameServer.ShareModel;
using Client;

public class StoreItemObject : MonoBehaviour
{
    /// <summary>
    /// 玩家信息
    /// </summary>
    private Sys_User_Item_Store userItemStore;
    public Sys_User_Item_Store UserItemStore
    {
        set
        {
            userItemStore = value;
            // The getter returns the field assigned just above, so this tests the new value; null
            // clears the base row, which hides the entry.
            if (UserItemStore == null)
            {
                BaseItemStore = null;
            }
            else
            {
                // When no base row has this bis_id, Find yields null and the entry is hidden
                // instead of drawn.
                BaseItemStore = GameBaseData.BaseDatas.Base_Item_Stores.Find(c => c.bis_id == UserItemStore.bis_id);
            }
        }
        get
        {
            return userItemStore;
        }
    }
    private Base_Item_Store baseItemStore;
    /// <summary>
    /// 物品信息
    /// </summary>
    public Base_Item_Store BaseItemStore
    {
        set
        {
            baseItemStore = value;
            ItemValue itemValue = null;
            if (BaseItemStore != null)
            {
                itemValue = new ItemValue()
                {
                    nType = BaseItemStore.bis_item_type,
                    nItemID = BaseItemStore.bis_item_id,
                    nValue = BaseItemStore.bis_item_num,
                };
            }
            // Needs an Item component on this GameObject; it receives null when there is no base
            // row.
            GetComponent<Item>().mItemValue = itemValue;
            // Redrawing happens only here, so assigning UserItemStore redraws through this setter.
            UpdateInfo();
        }
        get
        {
            return baseItemStore;
        }
    }
    public UISprite MoneyIcon;
    public UILabel labelPrice;
    public GameObject BtnBuy;
    public GameObject Discount;
    public string buyStr = "购买";

    /// <summary>
    /// 更新界面
    /// </summary>
    void UpdateInfo()
    {
        if (BaseItemStore == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        CommonMethod.SetMoneyIcon(BaseItemStore.bis_price_type, MoneyIcon);
        // A discount of 10 or more means no badge, which is hidden by zero scale rather than
        // deactivated; a discount of 8 shows "8折".
        if (UserItemStore.suis_discount >= 10)
        {
            Discount.transform.localScale = Vector3.zero;
        }
        else
        {
            Discount.transform.localScale = Vector3.one;
            Discount.GetComponentInChildren<UILabel>().text = UserItemStore.suis_discount + "折";
        }
        labelPrice.text = CommonMethod.SwapNum(UserItemStore.suis_price);
        // With purchases left the button looks normal; at zero the label gets the "已" prefix, the
        // sprite turns black and the outline is removed, but the button still takes clicks.
        if (UserItemStore.suis_buy_count > 0)
        {
            UILabel buttonLabel = BtnBuy.GetComponentInChildren<UILabel>();
            buttonLabel.text = buyStr;
            CommonMethod.SetSpriteColor(BtnBuy.GetComponentInChildren<UISprite>(), Color.white);
            CommonMethod.SetLabelColor(buttonLabel, "ffffff", UILabel.Effect.Outline, "7a4522");
        }
        else
        {
            UILabel buttonLabel = BtnBuy.GetComponentInChildren<UILabel>();
            buttonLabel.text = "已" + buyStr;
            CommonMethod.SetSpriteColor(BtnBuy.GetComponentInChildren<UISprite>(), Color.black);
            CommonMethod.SetLabelColor(buttonLabel, "ffffff", UILabel.Effect.None, "ffffff");
        }
    }

    void OnClickBuy()
    {
        // Repeated here because a greyed-out button still calls this method.
        if (UserItemStore.suis_buy_count <= 0)
        {
            WindowsManager.ShowMessage.Show("购买次数不足.");
            return;
        }
        // The money check runs only when the pack has room, because && short-circuits; if either
        // check fails, nothing is sent from this method.
        if (CommonMethod.HaveEnoughPack(BaseItemStore.bis_item_type, 1) && CommonMethod.HaveEnoughMoney(BaseItemStore.bis_price_type, UserItemStore.suis_price))
        {
            CommonMethod.SendMsg(ServerCommand.BuyStoreItem, new object[] { UserItemStore.suis_id }, true);
        }
    }
}
