// What the gear and warehouse windows' prefabs hold (305 Warehouse, 405, 406, 409), as the Unity editor would have
// wired them; written from their callers in src/ (WarehouseController and its lists, sort and batch-sell panels,
// the item details, EquipmentQualityUpController, UpanishadLevelUpController, SelectEquipmentController).
using GameServer.ShareModel;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void RegisterGear()
        {
            Engine.RegisterPrefab("Prefabs/WarehousePanel", go =>
            {
                WarehouseController w = go.AddComponent<WarehouseController>();
                // The sort panel's two rows of buttons Btn<i> tell the warehouse which filter they picked.
                SortController sort = w.SortPanel.AddComponent<SortController>();
                for (int i = 0; i < 8; i++)
                {
                    sort.TopButtonMessages.Add(GearButton(w.SortPanel, "Top/Btn" + i, go));
                    if (i < 4)
                        sort.BottomButtonMessages.Add(GearButton(w.SortPanel, "Bottom/Btn" + i, go));
                }
                BatchSellController sell = w.BatchSellPanel.AddComponent<BatchSellController>();
                for (int i = 0; i < 4; i++)
                {
                    sell.BtnLabels.Add(w.BatchSellPanel.transform.Find("Btn" + i + "/Label").GetComponent<UILabel>());
                    GearButton(w.BatchSellPanel, "Btn" + i, w.BatchSellPanel).functionName = "OnClickSell";
                }
                w.SortPanel.SetActive(false);
                w.BatchSellPanel.SetActive(false);
                // The four tabs, each showing its list; the equipment tab is the one open at first.
                foreach (GameItemType type in new[] { GameItemType.Equipment, GameItemType.Baby, GameItemType.Internal, GameItemType.Item })
                {
                    GameObject list = go.transform.Find("Lists/" + type).gameObject;
                    list.AddComponent<WarehouseTypeController>().Type = type;
                    list.SetActive(type == GameItemType.Equipment);
                    GameObject tab = go.transform.Find("Tabs/" + type).gameObject;
                    UIToggle toggle = tab.AddComponent<UIToggle>();
                    toggle.group = 305;
                    toggle.startsActive = type == GameItemType.Equipment;
                    ToggleController c = tab.AddComponent<ToggleController>();
                    c.target = list;
                    c.ReceiveFunction = null;
                }
                ItemDetailsController details = go.transform.Find("ItemDetails").gameObject.AddComponent<ItemDetailsController>();
                // The details' second button sells or changes, as EquipmentDetails sets its message.
                details.equipmentDetails.btnSell.GetComponent<UIButtonMessage>().target = details.equipmentDetails.gameObject;
                details.equipmentDetails.gameObject.SetActive(false);
                details.goodsDetails.gameObject.SetActive(false);
                details.babyDetails.gameObject.SetActive(false);
                go.SetActive(false);
            });
            Engine.RegisterPrefab("Prefabs/MyBaby/EquipmentQualityUp", go => GearWindow<EquipmentQualityUpController>(go));
            Engine.RegisterPrefab("Prefabs/MyBaby/UpanishadLevelUp", go => GearWindow<UpanishadLevelUpController>(go));
            Engine.RegisterPrefab("Prefabs/MyBaby/SelectEquipment", go => GearWindow<SelectEquipmentController>(go));
        }

        // A window's prefab is kept inactive, so its script starts when the window is shown, named, under its camera.
        static void GearWindow<T>(GameObject go) where T : MonoBehaviour
        {
            go.AddComponent<T>();
            go.SetActive(false);
        }

        static UIButtonMessage GearButton(GameObject panel, string path, GameObject target)
        {
            UIButtonMessage b = panel.transform.Find(path).gameObject.AddComponent<UIButtonMessage>();
            b.target = target;
            return b;
        }
    }
}
