// What the crew windows' prefabs hold (103 recruit, 302 line-up, 304 help-fight, the formation panels, 402, 403,
// 404, 408), as the Unity editor would have wired them; written from their callers in src/ (GetBabyController,
// EnlistObject, MyBabyController, FormationController, HelpFightDetailsController, SelectBabyController,
// BabyLevelUpController, BabyQualityUpController, BabyCultureController, ItemDetailsController). A window's prefab
// is kept inactive, so its scripts start when it is shown under its camera, named.
using GameServer.ShareModel;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void RegisterCrew()
        {
            Engine.RegisterPrefab("Prefabs/GetBabyPanel", go =>
            {
                GetBabyController c = go.AddComponent<GetBabyController>();
                // One option per Base_Baby_Stroe_Prices row, Enlist<bbsp_id>.
                for (int i = 1; i <= 3; i++)
                    c.EnlistParent.Find("Enlist0" + i).gameObject.AddComponent<EnlistObject>();
                // The reveal's card is shown by setting its crew member.
                GameObject card = c.AnimationPanel.transform.Find("Single/BabyCardObject").gameObject;
                card.AddComponent<BabyCardObject>();
                card.SetActive(false);
                c.AnimationPanel.transform.Find("Single").gameObject.SetActive(false);
                c.AnimationPanel.transform.Find("Ten").gameObject.SetActive(false);
                c.AnimationPanel.SetActive(false);
                c.PreviewPanel.SetActive(false);
                go.SetActive(false);
            });

            Engine.RegisterPrefab("Prefabs/MyBabyPanel", go => CrewLineUp(go, FormationType.Fight));
            Engine.RegisterPrefab("Prefabs/HelpFightPanel", go => CrewLineUp(go, FormationType.Help));
            // The battle positions Pos1 to Pos4, as many as Base_Formations opens.
            Engine.RegisterPrefab("Prefabs/MyBaby/Formation", go =>
            {
                FormationController c = go.AddComponent<FormationController>();
                foreach (FormationPos p in new[] { FormationPos.Pos1, FormationPos.Pos2, FormationPos.Pos3, FormationPos.Pos4 })
                    c.BabyList.Find(((int)p).ToString()).gameObject.AddComponent<FormationBabyObject>();
                go.SetActive(false);
            });
            Engine.RegisterPrefab("Prefabs/MyBaby/HelpFightDetails", go =>
            {
                HelpFightDetailsController c = go.AddComponent<HelpFightDetailsController>();
                for (int i = 0; i < 4; i++)
                    c.BabyList.Find("Baby" + i);
                go.SetActive(false);
            });
            // The list opens on the "all qualities" filter.
            Engine.RegisterPrefab("Prefabs/MyBaby/SelectBaby", go =>
            {
                go.AddComponent<SelectBabyController>().currQuality = (int)Quality.None;
                go.SetActive(false);
            });

            // One experience item slot (Base_Items of type ExpDan), picked by its toggle.
            Engine.RegisterPrefab("Prefabs/MyBaby/BabyLevelUp", go =>
            {
                GameObject item = go.AddComponent<BabyLevelUpController>().ItemList.Find("Item0").gameObject;
                item.AddComponent<GoodsObject>();
                item.AddComponent<UIToggle>();
                go.SetActive(false);
            });
            // One material slot (the growth rows' material group).
            Engine.RegisterPrefab("Prefabs/MyBaby/BabyQualityUp", go =>
            {
                go.AddComponent<BabyQualityUpController>().ItemList.Find("Item0");
                go.SetActive(false);
            });
            // One toggle per Base_Baby_Cultures row.
            Engine.RegisterCount(typeof(BabyCultureController), "toggles", 1);
            Engine.RegisterPrefab("Prefabs/MyBaby/BabyCulture", go =>
            {
                go.AddComponent<BabyCultureController>().SavePanel.SetActive(false);
                go.SetActive(false);
            });
        }

        // A line-up window: four slots Baby<i> whose toggles report to OnCheckBaby (the first one checked), five
        // stars, the four gear and four upanishad slots of Base_Baby.bb_equipment, its formation panel and the
        // item details.
        static void CrewLineUp(GameObject go, FormationType type)
        {
            MyBabyController c = go.AddComponent<MyBabyController>();
            c.formationType = type;
            for (int i = 0; i < 4; i++)
            {
                GameObject slot = c.FormationBabys.Find("Baby" + i).gameObject;
                UIToggle t = slot.AddComponent<UIToggle>();
                t.group = type == FormationType.Fight ? 302 : 304;
                t.startsActive = i == 0;
                ToggleController tc = slot.AddComponent<ToggleController>();
                tc.ReceiveFunction = go;
                tc.functionName = "OnCheckBaby";
                c.BabyEquipments.Find("Equipment" + i);
                c.BabyUpanishads.Find("Upanishad" + i);
            }
            for (int i = 0; i < 5; i++)
                c.Stars.Find(i.ToString());
            // The formation panel sits closed under OtherFunction, where OnClickFormation looks for it.
            CommonMethod.CreatePrefab("Prefabs/MyBaby/" + (type == FormationType.Fight ? "Formation" : "HelpFightDetails"), c.OtherFunction);
            ItemDetailsController details = go.transform.Find("ItemDetails").gameObject.AddComponent<ItemDetailsController>();
            details.equipmentDetails.gameObject.SetActive(false);
            details.goodsDetails.gameObject.SetActive(false);
            details.babyDetails.gameObject.SetActive(false);
            go.SetActive(false);
        }
    }
}
