/*
 * Toggles an item slot's selection on click by asking SelectItemController, and keeps the
 * outline's visibility in step with the flag.
 */
using UnityEngine;
using GameServer.IService;
using Client;
using GameServer.ShareModel;
using GameServer.Model;
using GameLib.GameService;
using GameServer.BaseModel;

public class SelectItemObject : MonoBehaviour {

    private bool select;
    public GameObject SelectOutLine;
    public bool mSelect
    {
        get { return select; }
        set
        {
            select = value;
            SelectOutLine.SetActive(mSelect);
        }
    }


    private ItemValue itemValue
    {
        get { return transform.GetComponent<Item>().mItemValue; }
    }


    /// <summary>
    /// Selecting sticks only when SelectItem(…, true) returns true; a deselect that returns false
    /// leaves the slot selected.
    /// </summary>
    void OnClick()
    {
        if (!mSelect)
        {
            mSelect = SelectItemController.mInstance.SelectItem(itemValue, true);
        }
        else
        {
            mSelect = !SelectItemController.mInstance.SelectItem(itemValue, false);
        }
    }
}
