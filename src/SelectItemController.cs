/*
 * Shows a pick list of the player's eligible equipment or babies, tracks which ones are selected
 * up to a limit, and hands the selection to a caller-supplied callback on confirm. Open must run
 * first to set the limit, copy the initial selection, store the callback and fill the list.
 * SelectItem then adds or removes entries, and the static mInstance exposes the enabled panel.
 * Rebuilding the list reuses child objects named by index and clears unused ones instead of
 * destroying them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using GameServer.ShareModel;
using GameServer.Model;

public class SelectItemController : MonoBehaviour
{
    /// <summary>
    /// Non-null only while this panel is enabled.
    /// </summary>
    public static SelectItemController mInstance;

    public delegate void DoneDelegate(List<ItemValue> mList);
    /// <summary>
    /// Static, so closing without confirming leaves the last callback stored until the next Open
    /// replaces it.
    /// </summary>
    protected static DoneDelegate doneDelegate;

    public UILabel Label;

    private List<ItemValue> selectItems;
    private int maxNum;

    /// <summary>
    /// Assigning a new list refreshes the count label, but in-place Add or Remove does not, which
    /// is why SelectItem calls UpdateLabel itself.
    /// </summary>
    private List<ItemValue> SelectItems
    {
        get
        {
            return selectItems;
        }
        set
        {
            selectItems = value;
            UpdateLabel();
        }
    }

    private void OnEnable()
    {
        mInstance = this;
    }

    private void OnDisable()
    {
        mInstance = null;
    }

    /// <summary>
    /// Returns false only when an add would exceed maxNum; with maxNum 3 and three selected, a
    /// fourth add is refused. Removal matches on type, item id and user id, removes the first
    /// match, and returns true even if nothing matched.
    /// </summary>
    public bool SelectItem(ItemValue mItemValue, bool isAdd = true)
    {
        if (isAdd)
        {
            if (SelectItems.Count < maxNum)
            {
                SelectItems.Add(mItemValue);
            }
            else
            {
                return false;
            }
        }
        else
        {
            var item = SelectItems.Find(c => c.nType == mItemValue.nType && c.nItemID == mItemValue.nItemID && c.nUserID == mItemValue.nUserID);
            SelectItems.Remove(item);
        }
        UpdateLabel();
        return true;
    }

    public void Open(GameItemType mItemType, List<ItemValue> mSelectItems, int mMaxNum, DoneDelegate mDoneDelegate)
    {
        gameObject.SetActive(true);

        // maxNum is set before SelectItems because the setter's label update reads it.
        maxNum = mMaxNum;
        // Copies the caller's list so selections made here leave the caller's list unchanged.
        SelectItems = new List<ItemValue>(mSelectItems);
        doneDelegate = mDoneDelegate;

        transform.FindChild("ScrollBar").GetComponent<UIScrollBar>().value = 0;

        // Any other item type leaves the list contents as they were.
        if (mItemType == GameItemType.Equipment)
        {
            ShowEquipmentList();
        }
        else if (mItemType == GameItemType.Baby)
        {
            ShowBabyList();
        }
    }

    private void ShowEquipmentList()
    {
        GameObject mPrefab = transform.FindChild("ItemPrefab").gameObject;
        Transform mParent = transform.FindChild("ItemList");

        // Keeps equipment whose type is below TypeLine and whose sub_id is 0, ordered by highest
        // quality first and then highest level.
        var mDatas = Client.GameRoleData.RoleData.roleInfo.Sys_User_Equipments.Where(c => c.sue_equip_type < (int)EquipType.TypeLine && c.sub_id == 0).OrderByDescending(c => c.sue_quality).ThenByDescending(c => c.sue_level).ToList();

        int i = 0;
        for (; i < mDatas.Count; i++)
        {
            // Children are named by a two-digit index, so index 7 gives Item07 and index 12 gives
            // Item12, and are created only when missing.
            Transform temp = mParent.FindChild("Item" + i.ToString("00"));
            if (temp == null)
            {
                temp = CommonMethod.CreatePrefab(mPrefab, mParent, "Item" + i.ToString("00"));
            }
            temp.GetComponent<Item>().mItemValue = new ItemValue()
            {
                nType = (int)GameItemType.Equipment,
                nItemID = mDatas[i].be_id,
                nValue = 1,
                nUserID = mDatas[i].sue_id
            };
            temp.FindChild("Icon").localScale = new Vector3(1f, 1f);
            // Selection is matched by user id alone, which marks the same owned instance that was
            // passed in.
            temp.GetComponent<SelectItemObject>().mSelect = SelectItems.Exists(c => c.nUserID == mDatas[i].sue_id);
        }

        // Slots past the data count stay in the grid with their item cleared; this relies on every
        // child of ItemList being named Item plus its index.
        while (i < mParent.childCount)
        {
            mParent.FindChild("Item" + i.ToString("00")).GetComponent<Item>().mItemValue = null;
            ++i;
        }

        mParent.GetComponent<UIGrid>().Reposition();
    }

    private void ShowBabyList()
    {
        GameObject mPrefab = transform.FindChild("ItemPrefab").gameObject;
        Transform mParent = transform.FindChild("ItemList");

        // Only babies with sub_equip_pos 0 and sub_is_lock 0 are offered, highest quality first.
        var mDatas = Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Where(c => c.sub_equip_pos == 0 && c.sub_is_lock == 0).OrderByDescending(c => c.sub_quality).ToList();

        int i = 0;
        for (; i < mDatas.Count; i++)
        {
            Transform temp = mParent.FindChild("Item" + i.ToString("00"));
            if (temp == null)
            {
                temp = CommonMethod.CreatePrefab(mPrefab, mParent, "Item" + i.ToString("00"));
            }
            temp.GetComponent<Item>().mItemValue = new ItemValue()
            {
                nType = (int)GameItemType.Baby,
                nItemID = mDatas[i].bb_id,
                nValue = 1,
                nUserID = mDatas[i].sub_id
            };
            // Baby icons are drawn at three-quarter scale, compared with full scale for equipment.
            temp.FindChild("Icon").localScale = new Vector3(0.75f, 0.75f);
            temp.GetComponent<SelectItemObject>().mSelect = SelectItems.Exists(c => c.nUserID == mDatas[i].sub_id);
        }

        while (i < mParent.childCount)
        {
            mParent.FindChild("Item" + i.ToString("00")).GetComponent<Item>().mItemValue = null;
            ++i;
        }

        mParent.GetComponent<UIGrid>().Reposition();
    }

    private void UpdateLabel()
    {
        Label.text = "已选择:" + SelectItems.Count + "/" + maxNum;
    }

    /// <summary>
    /// Hides the panel without invoking the callback, so selection changes are not reported.
    /// </summary>
    private void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    private void OnClickDefine()
    {
        // Passes the internal list itself rather than a copy, then hides the panel, which also
        // clears mInstance through OnDisable.
        if (doneDelegate != null)
        {
            doneDelegate(SelectItems);
        }
        gameObject.SetActive(false);
    }
}
