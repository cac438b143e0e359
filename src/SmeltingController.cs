/*
 * Runs the smelting window, where up to six equipment pieces or crew are gathered into slots and
 * sent to the server for fusion, or the forge or exchange panel is opened. The selection lives in
 * ItemValueList, whose setter redraws every slot, so replacing the list is how most actions
 * refresh the window. Tab toggles set nType and clear the selection. Slots are filled by auto-add
 * or by the picker's AddItem callback, and emptied by clicking a filled slot. The server's Fusion
 * reply updates the fusion value, drops the consumed items from the role's data and clears the
 * selection.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using GameServer.IService;
using Client;
using GameServer.ShareModel;
using GameServer.Model;
using GameLib.GameService;
using GameServer.BaseModel;
using System;

public class SmeltingController : WindowObject {

    public static SmeltingController mInstance;
    /// <summary>
    /// Slot limit used by auto-add and passed to the selection panel.
    /// </summary>
    int MaxNum = 6;
    List<ItemValue> itemValueList = new List<ItemValue>();
    /// <summary>
    /// Active tab; only Equipment and Baby fill or count items, so the Internal tab leaves every
    /// slot empty.
    /// </summary>
    public GameItemType nType = GameItemType.Internal;
    public Transform ItemList;
    public SelectItemController SelectItemPanel;
    public GameObject ForgePanel;
    public GameObject BabyExchange;

    public GameObject HelpPanel;

    public GameObject BtnForge;

    public UILabel labelFusionValue;
    public UILabel LabelLanseValue;
    public UILabel LabelZiseValue;

    /// <summary>
    /// Assigning a list redraws the slots, but changing the list in place does not, so in-place
    /// edits must call UpdateItemList themselves.
    /// </summary>
    List<ItemValue> ItemValueList
    {
        get { return itemValueList; }
        set
        {
            itemValueList = value;
            UpdateItemList();
        }
    }

    private void Awake()
    {
        // Registers Fusion as the handler for the server's Fusion reply, matched by method name
        // and parameter types.
        Env.TheU3DClient.RegisterInvokeInstance(null, this, "Fusion", new Type[] { typeof(List<ItemValue>), typeof(int) });

    }

    void OnEnable()
    {
        mInstance = this;
        // Only the equipment tab is cleared on enable; other tabs keep their previous selection,
        // and their slots are not redrawn here.
        if (nType == GameItemType.Equipment)
        {
            ItemValueList = new List<ItemValue>();
        }

        WindowsManager.CheckNewPlayerGuide(101);
    }
    void OnDisable()
    {
        mInstance = null;
    }

    [CommandID(ServerCommand.Fusion)]
    [MethodType(MethodTypeEnum.Receive)]
    public void Fusion(List<ItemValue> mItemValue, int nValue)
    {

        // nValue is the role's new fusion total, and mItemValue is what the fusion returned.
        GameRoleData.RoleData.roleInfo.Sys_User_Fusion.suf_fusion_value = nValue;
        WindowsManager.ShowMessage.ShowItemList(mItemValue);
        // No push removes them, so the fused equipment or crew leave the role's lists here.
        GameRoleData.RoleData.roleInfo.Sys_User_Equipments.RemoveAll(c => ItemValueList.Exists(v => v.nType == (int)GameItemType.Equipment && v.nUserID == c.sue_id));
        GameRoleData.RoleData.roleInfo.Sys_User_Babys.RemoveAll(c => ItemValueList.Exists(v => v.nType == (int)GameItemType.Baby && v.nUserID == c.sub_id));

        // Cleared only after the removals above, because they read the selection to find the
        // consumed items.
        ItemValueList = new List<ItemValue>();
    }


    public void UpdateHunshiValue()
    {
        labelFusionValue.text = GameRoleData.RoleData.roleInfo.Sys_User_Fusion.suf_fusion_value.ToString();
        LabelLanseValue.text = GameRoleData.roleData.roleInfo.Sys_User_Fusion.suf_baby_fusion_blue_value.ToString();
    }
    public void UpdateItemList()
    {

        var fusionPanel = transform.FindChild("Background/Fushion");
        fusionPanel.gameObject.SetActive(nType == GameItemType.Equipment);
        var exchangePanel = transform.FindChild("Background/Exchange");
        exchangePanel.gameObject.SetActive(nType == GameItemType.Baby);

        LabelZiseValue.text = GameRoleData.roleData.roleInfo.Sys_User_Fusion.suf_baby_fusion_purple_value.ToString();
        UpdateHunshiValue();
        int packCount = 0;

        switch (nType)
        {
            case GameItemType.Equipment:
                // Eligible equipment is unequipped (sub_id 0) and of a type below TypeLine.
                packCount = GameRoleData.RoleData.roleInfo.Sys_User_Equipments.Where(c => c.sub_id == 0 && c.sue_equip_type < (int)EquipType.TypeLine).Count();
                BtnForge.transform.FindChild("Label").GetComponent<UILabel>().text = "锻造";
                break;
            case GameItemType.Baby:
                // Eligible crew are neither placed (sub_equip_pos 0) nor locked.
                packCount = GameRoleData.RoleData.roleInfo.Sys_User_Babys.Where(c => c.sub_equip_pos == 0 && c.sub_is_lock == 0).Count();
                BtnForge.transform.FindChild("Label").GetComponent<UILabel>().text = "兑换";
                break;
        }

        for (int i = 0; i < ItemList.childCount; i++)
        {
            // Slots are named Item00, Item01 and so on, so the loop index matches the slot number.
            Transform tran = ItemList.FindChild("Item" + i.ToString("00"));
            tran.FindChild("Item").GetComponent<Item>().mItemValue = i < ItemValueList.Count ? ItemValueList[i] : null;

            // The hint label shows on empty slots while eligible items remain. With 2 selected and
            // 4 eligible, slots 2 and 3 show it.
            tran.FindChild("label").localScale = i >= ItemValueList.Count && i < packCount ? Vector3.one : Vector3.zero;

            tran.FindChild("Item/Icon").localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Callback from the selection panel. The list is copied, and a null list leaves the selection
    /// as it is.
    /// </summary>
    public void AddItem(List<ItemValue> mItemValueList)
    {
        if (mItemValueList != null)
        {
            ItemValueList = new List<ItemValue>(mItemValueList);
        }
    }

    void OnClickAutoAdd()
    {
        List<ItemValue> list = new List<ItemValue>();
        if (nType == GameItemType.Equipment)
        {
            // Sorted by lowest quality, then lowest level, so auto-add takes the weakest pieces,
            // at most MaxNum of them.
            var roleEquipList = GameRoleData.RoleData.roleInfo.Sys_User_Equipments.Where(c => c.sub_id == 0 && c.sue_equip_type < (int)EquipType.TypeLine).OrderBy(c => c.sue_quality).ThenBy(c => c.sue_level).ToList();
            for (int i = 0; i < MaxNum; i++)
            {

                if (i < roleEquipList.Count)
                {
                    list.Add(new ItemValue { nType = (int)GameItemType.Equipment, nItemID = roleEquipList[i].be_id, nValue = 1, nUserID = roleEquipList[i].sue_id });
                }
            }
        }
        else if (nType == GameItemType.Baby)
        {
            var roleBabyList = GameRoleData.RoleData.roleInfo.Sys_User_Babys.Where(c => c.sub_equip_pos == 0 && c.sub_is_lock == 0).OrderBy(c => c.sub_quality).ToList();
            for (int i = 0; i < MaxNum; i++)
            {

                if (i < roleBabyList.Count)
                {
                    list.Add(new ItemValue { nType = (int)GameItemType.Baby, nItemID = roleBabyList[i].bb_id, nValue = 1, nUserID = roleBabyList[i].sub_id });
                }
            }

        }
        // On the Internal tab the list is empty, so auto-add clears the selection.
        ItemValueList = new List<ItemValue>(list);
    }

    void OnClickSmelting()
    {
        if (ItemValueList.Count <= 0)
        {
            WindowsManager.ShowMessage.Show("请放入" + (nType == GameItemType.Equipment ? "装备" : "船员"));
            return;
        }
        // Only user IDs go to the server; nType tells it whether they are equipment or crew.
        List<Int64> userIds = new List<Int64>();
        foreach (var itemValue in ItemValueList)
        {
            userIds.Add(itemValue.nUserID);
        }
        CommonMethod.SendMsg(ServerCommand.Fusion, new object[] { userIds, nType }, true);
    }

    void OnClickForge()
    {
        if (nType == GameItemType.Equipment)
        {
            ForgePanel.gameObject.SetActive(true);

        }
        else if (nType == GameItemType.Baby)
        {
            BabyExchange.gameObject.SetActive(true);
        }
    }



    void OnClickHelp()
    {
        Base_Data baseData = GameBaseData.BaseDatas.Base_Datas.FirstOrDefault(c => c.bd_id == (int)BaseDataType.FusionHelp);
        HelpPanel.transform.FindChild("Title").GetComponent<UILabel>().text = baseData.bd_desc;
        // The stored help text holds literal backslash-n sequences, which are turned into line
        // breaks here.
        HelpPanel.transform.FindChild("ScrollView/Context").GetComponent<UILabel>().text = baseData.bd_str_value.Replace("\\n", "\n");
        NGUITools.AddWidgetCollider(HelpPanel.transform.FindChild("ScrollView/Context").gameObject);
        HelpPanel.gameObject.SetActive(true);
    }

    void OnClickCloseHelp()
    {
        HelpPanel.gameObject.SetActive(false);
    }

    void OpenSelectItemPanel(GameObject go)
    {
        // Slot name Item03 gives 3. Clicking a filled slot removes its item and shifts later items
        // down one slot; clicking an empty slot opens the picker.
        int nPos = int.Parse(go.name.Replace("Item", string.Empty));
        if (nPos <= ItemValueList.Count - 1)
        {

            ItemValueList.RemoveAt(nPos);
            // RemoveAt bypasses the property setter, so the redraw is called here.
            UpdateItemList();
        }
        else
        {
            // The picker receives the current list and the limit, and reports back through
            // AddItem.
            SelectItemPanel.Open(nType, ItemValueList, MaxNum, AddItem);
        }
    }

    void OnClickCheck(GameObject go)
    {
        // Any other sender name is ignored, leaving the tab and selection unchanged.
        if (go.name == "Toggle1")
        {
            nType = GameItemType.Equipment;
            ItemValueList = new List<ItemValue>();
        }
        else if (go.name == "Toggle2")
        {
            nType = GameItemType.Baby;
            ItemValueList = new List<ItemValue>();
        }
        else if (go.name == "Toggle3")
        {
            nType = GameItemType.Internal;
            ItemValueList = new List<ItemValue>();
        }
    }
}
