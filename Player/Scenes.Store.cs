// What the store and smelting window prefabs hold (windows 102 and 101), as the Unity editor would have wired
// them; written from their scripts in src/.
using GameServer.ShareModel;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void RegisterStore()
        {
            // Six goods slots, as Base_Stores.bs_item_count.
            Engine.RegisterPrefab("Prefabs/StorePanel", go =>
            {
                StoreController store = go.AddComponent<StoreController>();
                Goods(store.ItemList);
                // The money tree's part, and the two tabs as the warehouse's: the item store's is on at opening.
                GameObject tree = go.transform.Find("MoneyTree").gameObject;
                foreach (Component c in new Component[] { store.labelPrice, store.labelBuyCount, store.labelDesc, store.MoneyIcon, store.BtnBuy.transform })
                    c.transform.parent = tree.transform;
                tree.SetActive(false);
                StoreTab(go, "Item", store.ItemList.gameObject, "OnCheckItemStore");
                StoreTab(go, "MoneyTree", tree, "OnCheckMoneyTree");
            });
            Engine.RegisterPrefab("Prefabs/SmeltingPanel", go =>
            {
                SmeltingController smelting = go.AddComponent<SmeltingController>();
                // The panel opens on the equipment tab; six slots (MaxNum).
                smelting.nType = GameItemType.Equipment;
                for (int i = 0; i < 6; i++)
                    smelting.ItemList.Find("Item" + i.ToString("00") + "/Item").gameObject.AddComponent<Item>();
                smelting.ForgePanel.AddComponent<ForgeController>();
                Goods(smelting.BabyExchange.AddComponent<BabyExchangeController>().ItemList);
                smelting.SelectItemPanel.gameObject.SetActive(false);
                smelting.ForgePanel.SetActive(false);
                smelting.BabyExchange.SetActive(false);
                smelting.HelpPanel.SetActive(false);
            });
        }

        static void StoreTab(GameObject panel, string name, GameObject part, string handler)
        {
            GameObject tab = panel.transform.Find("Tabs/" + name).gameObject;
            UIToggle toggle = tab.AddComponent<UIToggle>();
            toggle.group = 102;
            toggle.startsActive = part.activeSelf;
            ToggleController c = tab.AddComponent<ToggleController>();
            c.target = part;
            c.ReceiveFunction = panel;
            c.functionName = handler;
        }

        static void Goods(Transform list)
        {
            for (int i = 0; i < 6; i++)
            {
                GameObject slot = list.Find("Item" + i.ToString("00")).gameObject;
                slot.AddComponent<Item>();
                slot.AddComponent<StoreItemObject>();
            }
        }
    }
}
