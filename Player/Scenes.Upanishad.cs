// What the upanishad window's prefab (window 105) holds, as the Unity editor would have wired it; written from
// its callers in src/ (VisitController, the auto-visit and auto-sell panels, the residual-page exchange).
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void RegisterUpanishad()
        {
            Engine.RegisterPrefab("Prefabs/UpanishadPanel", go =>
            {
                VisitController visit = go.AddComponent<VisitController>();
                // The four masters, Avatar<bio_id>.
                for (int i = 1; i <= 4; i++)
                    visit.MasterList.Find("Avatar" + i).gameObject.AddComponent<BabyObject>();
                UpanishadToggles(visit.AutoVisitPanel.AddComponent<UpanishadAutoVisitController>(), "Quality", "OnClickCheckQuality", 1051, "10502", "10503", "10504", "10505");
                UpanishadToggles(visit.AutoVisitPanel.GetComponent<UpanishadAutoVisitController>(), "Money", "OnClickCheckMoney", 1052, "1000", "5000", "10000");
                UpanishadToggles(visit.AutoSellPanel.AddComponent<UpanishadAutoSellController>(), "Quality", "OnClikCheck", 1053, "10502", "10503", "10504", "10505");
                visit.AutoVisitPanel.SetActive(false);
                visit.AutoSellPanel.SetActive(false);
                go.transform.Find("Exchange").gameObject.AddComponent<UpanishadExchangeController>();
                // The found upanishad's details (拾取, 领悟).
                ItemDetailsController details = go.transform.Find("ItemDetails").gameObject.AddComponent<ItemDetailsController>();
                details.equipmentDetails.gameObject.SetActive(false);
                details.goodsDetails.gameObject.SetActive(false);
                details.babyDetails.gameObject.SetActive(false);
            });
        }

        // A row of radio toggles, each named by the value it picks, calling the panel's handler when checked.
        static void UpanishadToggles(MonoBehaviour panel, string row, string handler, int group, params string[] names)
        {
            foreach (string name in names)
            {
                GameObject t = panel.transform.Find(row + "/" + name).gameObject;
                t.AddComponent<UIToggle>().group = group;
                ToggleController c = t.AddComponent<ToggleController>();
                c.ReceiveFunction = panel.gameObject;
                c.functionName = handler;
            }
        }
    }
}
