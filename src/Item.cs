/*
 * Fills one NGUI reward or inventory cell (icon, name label, count label, quality background and a
 * row of up to five stars) from an ItemValue, and builds coloured name strings for such values
 * elsewhere. Assigning mItemValue runs the parameterless ShowItem. That method treats the value's
 * nType as either a GameItemType or a DataType. Items, equipment and babies are looked up in
 * Client.GameBaseData by nItemID and, for equipment and babies, in the player's role data by
 * nUserID, then passed to the matching typed overload. Currency-like values are drawn directly.
 * The static helpers map quality codes to colour tags and background sprites, and are shared by
 * the instance methods.
 */
using UnityEngine;
using System.Linq;
using GameServer.BaseModel;
using GameServer.ShareModel;

public class Item : MonoBehaviour
{
    /// <summary>
    /// Icon sprite, which is passed to CommonMethod.SetSprite without a null check. ItemName,
    /// ItemNum, background, Stars and LabelType are each null-checked before use, so a prefab may
    /// leave any of them unassigned.
    /// </summary>
    public UISprite ItemIcon;
    public UILabel ItemName;
    public UILabel ItemNum;
    public UISprite background;
    /// <summary>
    /// Parent of star children named "1" to "5". If it also carries a UIGrid, whole stars are
    /// hidden and the grid is repositioned; otherwise each star's "Light" child is toggled.
    /// </summary>
    public Transform Stars;
    public UILabel LabelType;
    /// <summary>
    /// Chooses how GetLevelString places the level next to a name.
    /// </summary>
    public ShowLevelType LevelType;
    /// <summary>
    /// When false, names are written without a leading NGUI colour tag.
    /// </summary>
    public bool isShowNameColor = true;
    GameServer.ShareModel.ItemValue itemValue;

    /// <summary>
    /// Every assignment redraws the cell at once, so setting the same value again still refreshes
    /// it from current game data.
    /// </summary>
    public GameServer.ShareModel.ItemValue mItemValue
    {
        get { return itemValue; }
        set
        {
            itemValue = value;
            ShowItem();
        }
    }

    /// <summary>
    /// Central dispatcher. A null value hides the whole GameObject. Otherwise the object is
    /// activated before the switch, so an unknown nType, or an ID that isn't found in the base
    /// tables, leaves it visible with whatever the widgets showed before.
    /// </summary>
    public void ShowItem()
    {
        if (mItemValue == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        else
        {
            this.gameObject.SetActive(true);
        }
        // nType holds values of both GameItemType and DataType, so the cases cast members of each
        // enum to int.
        switch (mItemValue.nType)
        {
            case (int)GameItemType.Item: //物品
                {
                    // The first base-table row whose bi_id matches nItemID is used. A miss only
                    // logs.
                    var baseItem = Client.GameBaseData.BaseDatas.Base_Items.FirstOrDefault(c => c.bi_id == mItemValue.nItemID);
                    if (baseItem != null)
                    {
                        ShowItem(baseItem);
                    }
                    else
                    {
                        Debug.Log("查询不到物品:" + mItemValue.nItemID);
                    }
                }
                break;
            case (int)GameItemType.Equipment://装备
            case (int)GameItemType.Internal://专属装备
                {
                    var baseEquipment = Client.GameBaseData.BaseDatas.Base_Equipments.FirstOrDefault(c => c.be_id == mItemValue.nItemID);
                    // Equipment owned by the player is matched on sue_id against nUserID. If
                    // nothing matches, userEquipment is null and the overload falls back to base
                    // quality and shows no lit stars.
                    var userEquipment = Client.GameRoleData.RoleData.roleInfo.Sys_User_Equipments.FirstOrDefault(c => c.sue_id == mItemValue.nUserID);
                    if (baseEquipment != null)
                    {
                        ShowItem(baseEquipment,userEquipment);
                    }
                    else
                    {
                        Debug.Log("查询不到装备:" + mItemValue.nItemID);
                    }
                }
                break;
            case (int)GameItemType.Baby://宝宝
                {
                    var baseBaby = Client.GameBaseData.BaseDatas.Base_Babys.FirstOrDefault(c => c.bb_id == mItemValue.nItemID);
                    // Same fallback as equipment: if no owned baby matches nUserID, the base
                    // baby's quality, star count and plain name are shown.
                    var userBaby = Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.FirstOrDefault(c => c.sub_id == mItemValue.nUserID);
                    if (baseBaby != null)
                    {
                        ShowItem(baseBaby, userBaby);
                    }
                    else
                    {
                        Debug.Log("查询不到宝宝:" + mItemValue.nItemID);
                    }
                }
                break;
            case (int)DataType.Coin:
                {
                    CommonMethod.SetSprite("Atlas/Common/UI/UI_1", "money", ItemIcon);
                    // If there is a count label, the amount goes there, formatted by SwapNum, and
                    // the name stays bare. If not, the raw amount is appended to the name. For
                    // example, nValue 1500 with no ItemNum gives "[ffffff]贝里1500", because
                    // GetQualityColor(10501) falls to its white default.
                    if (ItemNum != null)
                    {
                        ItemNum.text = CommonMethod.SwapNum(mItemValue.nValue);
                        if (ItemName != null)
                        {
                            ItemName.text = (isShowNameColor ? GetQualityColor(10501) : string.Empty) + "贝里";
                        }
                    }
                    else if (ItemName != null)
                    {
                        ItemName.text = (isShowNameColor ? GetQualityColor(10501) : string.Empty) + "贝里" + mItemValue.nValue;
                    }
                    if (Stars != null)
                    {
                        Stars.gameObject.SetActive(false);
                    }
                    // Currency cells always use the background chosen for code 10501, which is
                    // ShowItemQualityBG's default "ui_public_07".
                    ShowItemQualityBG(10501, background);
                    break;
                }
            case (int)DataType.Gold:
                {
                    CommonMethod.SetSprite("Atlas/Common/UI/UI_1", "gold", ItemIcon);
                    if (ItemNum != null)
                    {
                        ItemNum.text = CommonMethod.SwapNum(mItemValue.nValue);
                        if (ItemName != null)
                        {
                            ItemName.text = (isShowNameColor ? GetQualityColor(10501) : string.Empty) + "宝石";
                        }
                    }
                    else if (ItemName != null)
                    {
                        ItemName.text = (isShowNameColor ? GetQualityColor(10501) : string.Empty) + "宝石" + mItemValue.nValue;
                    }

                    if (Stars != null)
                    {
                        Stars.gameObject.SetActive(false);
                    }
                    ShowItemQualityBG(10501, background);
                    break;
                }
            case (int)DataType.UserExp:
                {
                    // Unlike Coin and Gold, whose sprite names are given inline, the icon here is
                    // chosen by CommonMethod.SetMoneyIcon from the DataType value.
                    CommonMethod.SetMoneyIcon((int)DataType.UserExp, ItemIcon);
                    if (ItemNum != null)
                    {
                        ItemNum.text = CommonMethod.SwapNum(mItemValue.nValue);
                        if (ItemName != null)
                        {
                            ItemName.text = (isShowNameColor ? GetQualityColor(10501) : string.Empty) + "经验";
                        }
                    }
                    else if (ItemName != null)
                    {
                        ItemName.text = (isShowNameColor ? GetQualityColor(10501) : string.Empty) + "经验" + mItemValue.nValue;
                    }
                    if (Stars != null)
                    {
                        Stars.gameObject.SetActive(false);
                    }
                    ShowItemQualityBG(10501, background);
                    break;
                }
            case (int)DataType.Reputation:
                {
                    CommonMethod.SetMoneyIcon((int)DataType.Reputation, ItemIcon);
                    if (ItemNum != null)
                    {
                        ItemNum.text = CommonMethod.SwapNum(mItemValue.nValue);
                        if (ItemName != null)
                        {
                            ItemName.text = (isShowNameColor ? GetQualityColor(10501) : string.Empty) + "声望";
                        }
                    }
                    else if (ItemName != null)
                    {
                        ItemName.text = (isShowNameColor ? GetQualityColor(10501) : string.Empty) + "声望" + mItemValue.nValue;
                    }
                    if (Stars != null)
                    {
                        Stars.gameObject.SetActive(false);
                    }
                    ShowItemQualityBG(10501, background);
                    break;
                }
        }
    }

    /// <summary>
    /// Draws equipment from its base row plus an optional owned record. The owned record's quality
    /// colours the name, but the background and LabelType still use the base be_quality.
    /// </summary>
    public void ShowItem(GameServer.BaseModel.Base_Equipment mBaseEquipment, GameServer.Model.Sys_User_Equipment mUserEquipment = null)
    {
        if (mBaseEquipment == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        else
        {
            this.gameObject.SetActive(true);
        }
        CommonMethod.SetSprite("Atlas/Common/" + mBaseEquipment.be_atlas, mBaseEquipment.be_sprite, ItemIcon);
        if (ItemName != null)
        {
            // An owned record's sue_quality takes precedence over the base quality for the name
            // colour.
            var quality = mUserEquipment == null ? mBaseEquipment.be_quality : mUserEquipment.sue_quality;
            // Types below EquipType.TypeLine show the base be_level. Types at or above it show the
            // owned sue_level, or only the name when there is no owned record.
            if (mBaseEquipment.be_equip_type < (int)EquipType.TypeLine)
            {
                ItemName.text = (isShowNameColor ? GetQualityColor(quality) : string.Empty) + GetLevelString(mBaseEquipment.be_level, mBaseEquipment.be_name);
            }
            else
            {
                ItemName.text = (isShowNameColor ? GetQualityColor(quality) : string.Empty) + (mUserEquipment != null ? GetLevelString(mUserEquipment.sue_level, mBaseEquipment.be_name) : mBaseEquipment.be_name);
            }
        }

        if (ItemNum != null)
        {
            // Equipment never shows a count, so any text left from an earlier value is cleared.
            ItemNum.text = string.Empty;
        }

        if (LabelType != null)
        {
            // A short type label is shown only for types at or above TypeLine, read from
            // GameLanguage.ShortUpanishadTypeText by be_equip_type. Base quality 10501 then
            // replaces it with "[000000]碎".
            if (mBaseEquipment.be_equip_type >= (int)EquipType.TypeLine)
            {
                LabelType.text = GameLanguage.ShortUpanishadTypeText[mBaseEquipment.be_equip_type];
                if (mBaseEquipment.be_quality == 10501)
                {
                    LabelType.text = "[000000]碎";
                }
            }
        }
        ShowItemQualityBG(mBaseEquipment.be_quality, background);

        if (Stars != null)
        {
            Stars.gameObject.SetActive(true);
            UIGrid mGridStars = Stars.GetComponent<UIGrid>();

            // Lights stars 1 through be_star. For example, be_star 3 turns on stars 1 to 3 and
            // turns off 4 and 5. With no owned record, all five are off.
            for (int i = 1; i <= 5; i++)
            {
                if (mGridStars == null)
                {
                    Stars.FindChild(i.ToString()).FindChild("Light").gameObject.SetActive(mUserEquipment == null ? false : i > mUserEquipment.be_star ? false : true);
                }
                else
                {
                    Stars.FindChild(i.ToString()).gameObject.SetActive(mUserEquipment == null ? false : i > mUserEquipment.be_star ? false : true);
                }
            }
            // After whole stars are hidden, Reposition repacks the visible ones in the grid.
            if (mGridStars != null)
            {
                mGridStars.Reposition();
            }
        }
    }

    /// <summary>
    /// Baby version of the equipment overload. Here the owned record, when present, supplies the
    /// name colour, level, star count and background quality alike.
    /// </summary>
    public void ShowItem(GameServer.BaseModel.Base_Baby mBaseBaby, GameServer.Model.Sys_User_Baby mUserBaby = null)
    {
        if (mBaseBaby == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        else
        {
            this.gameObject.SetActive(true);
        }
        // The icon's local size is read before SetSprite runs, so the call receives the size the
        // icon had before the new sprite is applied.
        var defIconSize = ItemIcon.localSize;
        CommonMethod.SetSprite("Atlas/Common/" + mBaseBaby.bb_atlas, mBaseBaby.bb_sprite, ItemIcon, defIconSize);
        if (ItemName != null)
        {
            var quality = mUserBaby == null ? mBaseBaby.bb_quality : mUserBaby.sub_quality;
            // A level is added to the name only for an owned baby. A base-only baby shows bb_name
            // alone.
            ItemName.text = (isShowNameColor ? GetQualityColor(quality) : string.Empty) + (mUserBaby == null ? mBaseBaby.bb_name : GetLevelString(mUserBaby.sub_level, mBaseBaby.bb_name));
        }
        if (ItemNum != null)
        {
            ItemNum.text = string.Empty;
        }

        if (Stars != null)
        {
            Stars.gameObject.SetActive(true);
            UIGrid mGridStars = Stars.GetComponent<UIGrid>();

            // Star count comes from sub_star for an owned baby, or from bb_star otherwise. Unlike
            // equipment, base-only babies still show lit stars.
            for (int i = 1; i <= 5; i++)
            {
                if (mGridStars == null)
                {
                    if (mUserBaby == null)
                    {
                        Stars.FindChild(i.ToString()).FindChild("Light").gameObject.SetActive(i <= mBaseBaby.bb_star);
                    }
                    else
                    {
                        Stars.FindChild(i.ToString()).FindChild("Light").gameObject.SetActive(i <= mUserBaby.sub_star);
                    }
                }
                else
                {
                    if (mUserBaby == null)
                    {
                        Stars.FindChild(i.ToString()).gameObject.SetActive(i <= mBaseBaby.bb_star);
                    }
                    else
                    {
                        Stars.FindChild(i.ToString()).gameObject.SetActive(i <= mUserBaby.sub_star);
                    }
                }
            }
            if (mGridStars != null)
            {
                mGridStars.Reposition();
            }
        }

        // Babies use ShowBabyQualityBG, whose sprite set differs from the one used for items and
        // equipment.
        if (mUserBaby == null)
        {
            ShowBabyQualityBG(mBaseBaby.bb_quality, background);
        }
        else
        {
            ShowBabyQualityBG(mUserBaby.sub_quality, background);
        }
    }

    /// <summary>
    /// Plain items have no owned record. The count comes from the current mItemValue rather than
    /// from the base row, so this overload reads the field set through the property.
    /// </summary>
    public void ShowItem(GameServer.BaseModel.Base_Item mBaseItem)
    {
        if (mBaseItem == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        else
        {
            this.gameObject.SetActive(true);
        }
        CommonMethod.SetSprite("Atlas/Common/" + mBaseItem.bi_atlas, mBaseItem.bi_sprite, ItemIcon);
        if (ItemName != null)
        {
            ItemName.text = (isShowNameColor ? GetQualityColor(mBaseItem.bi_quality) : string.Empty) + mBaseItem.bi_name;
        }
        if (ItemNum != null)
        {           
            ItemNum.text = CommonMethod.SwapNum(mItemValue.nValue);
        }
        if (Stars != null)
        {
            Stars.gameObject.SetActive(false);
        }
        ShowItemQualityBG(mBaseItem.bi_quality, background);
    }

    /// <summary>
    /// The static overloads draw only an icon and a quality background into caller-supplied
    /// sprites, for widgets that aren't an Item cell. No name, count or stars are set.
    /// </summary>
    public static void ShowItem(GameServer.BaseModel.Base_Item mBaseItem, UISprite mIcon, UISprite mBackground)
    {
        CommonMethod.SetSprite("Atlas/Common/" + mBaseItem.bi_atlas, mBaseItem.bi_sprite, mIcon);
        ShowItemQualityBG(mBaseItem.bi_quality, mBackground);
    }

    public static void ShowItem(GameServer.BaseModel.Base_Baby mBaseBaby, UISprite mIcon, UISprite mBackground)
    {
        CommonMethod.SetSprite("Atlas/Common/" + mBaseBaby.bb_atlas, mBaseBaby.bb_sprite, mIcon);
        ShowBabyQualityBG(mBaseBaby.bb_quality, mBackground);
    }

    public static void ShowItem(GameServer.BaseModel.Base_Equipment mBaseEquipment, UISprite mIcon, UISprite mBackground)
    {
        CommonMethod.SetSprite("Atlas/Common/" + mBaseEquipment.be_atlas, mBaseEquipment.be_sprite, mIcon);
        ShowItemQualityBG(mBaseEquipment.be_quality, mBackground);
    }

    /// <summary>
    /// Builds one coloured name for rich text. The result is an opening colour tag, the name, "*"
    /// plus the amount when showNum is set, and a closing "[-]". For example, Coin with showNum and
    /// nValue 50 gives "[21ee34]贝里*50[-]".
    /// </summary>
    public static string GetItemName(GameServer.ShareModel.ItemValue mItemValue, bool isPopUpPanel = false, bool showNum = false)
    {
        string mItemName = string.Empty;
        switch (mItemValue.nType)
        {
            case (int)GameItemType.Item:
                {
                    var baseItem = Client.GameBaseData.BaseDatas.Base_Items.FirstOrDefault(c => c.bi_id == mItemValue.nItemID);
                    if (baseItem != null)
                    {
                        // isPopUpPanel picks GetPopQualityColor instead of GetQualityColor. Both
                        // currently return the same tag for each quality.
                        mItemName = (isPopUpPanel ? GetPopQualityColor(baseItem.bi_quality) : GetQualityColor(baseItem.bi_quality)) + baseItem.bi_name + (showNum ? "*" + mItemValue.nValue : string.Empty);
                    }
                    else
                    {
                        // On a lookup miss mItemName stays empty, so the method returns just the
                        // closing "[-]".
                        Debug.Log("查询不到物品:" + mItemValue.nItemID);
                    }
                }
                break;
            case (int)GameItemType.Equipment:
            case (int)GameItemType.Internal:
                {
                    var baseEquipment = Client.GameBaseData.BaseDatas.Base_Equipments.FirstOrDefault(c => c.be_id == mItemValue.nItemID);
                    if (baseEquipment != null)
                    {
                        mItemName = (isPopUpPanel ? GetPopQualityColor(baseEquipment.be_quality) : GetQualityColor(baseEquipment.be_quality)) + baseEquipment.be_name + (showNum ? "*" + mItemValue.nValue : string.Empty);
                    }
                    else
                    {
                        Debug.Log("查询不到装备:" + mItemValue.nItemID);
                    }
                }
                break;
            case (int)GameItemType.Baby:
                {
                    var baseBaby = Client.GameBaseData.BaseDatas.Base_Babys.FirstOrDefault(c => c.bb_id == mItemValue.nItemID);
                    if (baseBaby != null)
                    {
                        mItemName = (isPopUpPanel ? GetPopQualityColor(baseBaby.bb_quality) : GetQualityColor(baseBaby.bb_quality)) + baseBaby.bb_name + (showNum ? "*" + mItemValue.nValue : string.Empty);
                    }
                    else
                    {
                        Debug.Log("查询不到宝宝:" + mItemValue.nItemID);
                    }
                }
                break;
            // The remaining resource types use fixed colour tags and ignore both quality and
            // isPopUpPanel.
            case (int)DataType.FushionValue:
                mItemName = "[21ee34]熔炼值" + (showNum ? "*" + mItemValue.nValue : string.Empty);
                break;
            case (int)DataType.Coin:
                mItemName = "[21ee34]贝里" + (showNum ? "*" + mItemValue.nValue : string.Empty);
                break;
            case (int)DataType.Gold:
                mItemName = "[21ee34]宝石" + (showNum ? "*" + mItemValue.nValue : string.Empty);
                break;
            case (int)DataType.Reputation:
                mItemName = "[21ee34]声望" + (showNum ? "*" + mItemValue.nValue : string.Empty);
                break;
            case (int)DataType.UnionWeath:
                mItemName = "[21ee34]贡献" + (showNum ? "*" + mItemValue.nValue : string.Empty);
                break;
            case (int)DataType.UserExp:
                mItemName = "[21ee34]经验" + (showNum ? "*" + mItemValue.nValue : string.Empty);
                break;
            case (int)DataType.BabyExp:
                mItemName = "[21ee34]船员经验" + (showNum ? "*" + mItemValue.nValue : string.Empty);
                break;
            case (int)DataType.LadderExp:
                mItemName = "[21ee34]决斗经验" + (showNum ? "*" + mItemValue.nValue : string.Empty);
                break;
            case (int)DataType.BOSSFight:
                mItemName = "[21ee34]BOSS挑战次数" + (showNum ? "*" + mItemValue.nValue : string.Empty);
                break;
            case (int)DataType.BabyFushionBlueValue:
                mItemName = "[63e8f8]蓝色魂石" + (showNum ? "*" + mItemValue.nValue : string.Empty);
                break;
            case (int)DataType.BabyFushionPurpleValue:
                mItemName = "[fa66f8]紫色魂石" + (showNum ? "*" + mItemValue.nValue : string.Empty);
                break;

            default:
                // An unrecognised type is shown as its numeric nType in white, so it can still be
                // seen on screen.
                mItemName = "[ffffff]" + mItemValue.nType;
                break;
        }
        // "[-]" pops the colour pushed by the opening tag, so the text that follows returns to the
        // label's own colour.
        return mItemName + "[-]";
    }

    /// <summary>
    /// Only codes 10503 to 10506 get a colour. Every other code, 10501 included, gets white
    /// "[ffffff]".
    /// </summary>
    public static string GetQualityColor(int nQuality)
    {
        string mStr = string.Empty;
        switch (nQuality)
        {
            case 10506://橙色
                mStr = "[fced04]";
                break;
            case 10505://紫色
                mStr = "[fa66f8]";
                break;
            case 10504://蓝色
                mStr = "[63e8f8]";
                break;
            case 10503://绿色
                mStr = "[21ee34]";
                break;
            default:
                mStr = "[ffffff]";
                break;
        }
        return mStr;
    }

    public static string GetPopQualityColor(int nQuality)
    {
        string mStr = string.Empty;
        switch (nQuality)
        {
            case 10506://橙色
                mStr = "[fced04]";
                break;
            case 10505://紫色
                mStr = "[fa66f8]";
                break;
            case 10504://蓝色
                mStr = "[63e8f8]";
                break;
            case 10503://绿色
                mStr = "[21ee34]";
                break;
            default:
                mStr = "[ffffff]";
                break;
        }
        return mStr;
    }

    /// <summary>
    /// Takes the same quality codes as ShowItemQualityBG but returns the baby-specific frame
    /// sprites. A null sprite makes the call do nothing.
    /// </summary>
    public static void ShowBabyQualityBG(int nQuality, UISprite mSprite)
    {
        if (mSprite != null)
        {
            switch (nQuality)
            {
                case 10506://橙色
                    mSprite.spriteName = "ui_public_50";
                    break;
                case 10505://紫色
                    mSprite.spriteName = "ui_public_11";
                    break;
                case 10504://蓝色
                    mSprite.spriteName = "ui_public_03";
                    break;
                case 10503://绿色
                    mSprite.spriteName = "ui_public_12";
                    break;
                default:
                    mSprite.spriteName = "ui_public_10";
                    break;
            }
        }
    }

    /// <summary>
    /// Background frame for items, equipment and currency cells. Codes other than 10503 to 10506
    /// fall to "ui_public_07".
    /// </summary>
    public static void ShowItemQualityBG(int nQuality, UISprite mSprite)
    {
        if (mSprite != null)
        {
            switch (nQuality)
            {
                case 10506://橙色
                    mSprite.spriteName = "ui_public_20";
                    break;
                case 10505://紫色
                    mSprite.spriteName = "ui_public_08";
                    break;
                case 10504://蓝色
                    mSprite.spriteName = "ui_public_55";
                    break;
                case 10503://绿色
                    mSprite.spriteName = "ui_public_09";
                    break;
                default:
                    mSprite.spriteName = "ui_public_07";
                    break;
            }
        }
    }

    void OnClick()
    {
        
    }

    /// <summary>
    /// Combines a level and a name according to LevelType. For level 12 and name "X", InFrontName
    /// gives "Lv12X" and InNewLine gives "X\nLv12". disable returns the name unchanged.
    /// </summary>
    string GetLevelString(int level, string name)
    {
        var str = string.Empty;
        switch (LevelType)
        {
            case ShowLevelType.disable:
                str = name;
                break;
            case ShowLevelType.InFrontName:
                str = "Lv" + level + name;
                break;
            case ShowLevelType.InNewLine:
                str = name + "\nLv" + level;
                break;
        }

        return str;
    }
}
