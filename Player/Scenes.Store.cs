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
            Engine.RegisterPrefab("Prefabs/StorePanel", go => Goods(go.AddComponent<StoreController>().ItemList));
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
