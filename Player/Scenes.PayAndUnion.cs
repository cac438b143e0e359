// What the pay window's (201) and the union window's (106) prefabs hold, as the Unity editor would have wired
// them; written from their callers in src/ (PayUIMgr; UnionUIMgr, UnionListMgr, UnionCreatMgr, UnionBaseMgr,
// UnionFacilityMgr).
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void RegisterPayAndUnion()
        {
            Engine.RegisterCount(typeof(PayUIMgr), "gos", 4);
            Engine.RegisterCount(typeof(PayUIMgr), "sprites", 1);
            Engine.RegisterCount(typeof(PayUIMgr), "labels", 7);
            // The first-recharge rewards and the normal recharge tiers of the base data.
            Engine.RegisterCount(typeof(PayUIMgr), "rewardItems", 2);
            Engine.RegisterCount(typeof(PayUIMgr), "rechargeItems", 2);
            // The VIP privileges (gos[1]) open from the main panel.
            Engine.RegisterPrefab("Prefabs/PayPanel", go => go.AddComponent<PayUIMgr>().gos[1].SetActive(false));

            Engine.RegisterCount(typeof(UnionUIMgr), "gos", 2);
            Engine.RegisterCount(typeof(UnionListMgr), "gos", 3);
            Engine.RegisterCount(typeof(UnionListMgr), "grids", 1);
            Engine.RegisterCount(typeof(UnionListMgr), "labels", 2);
            Engine.RegisterCount(typeof(UnionCreatMgr), "labels", 1);
            Engine.RegisterCount(typeof(UnionBaseMgr), "gos", 9);
            Engine.RegisterCount(typeof(UnionBaseMgr), "labels", 5);
            Engine.RegisterCount(typeof(UnionBaseMgr), "grids", 2);
            Engine.RegisterCount(typeof(UnionBaseMgr), "inputs", 1);
            Engine.RegisterCount(typeof(UnionFacilityMgr), "gos", 3);
            Engine.RegisterCount(typeof(UnionFacilityMgr), "labels", 9);
            Engine.RegisterCount(typeof(UnionFacilityMgr), "storeItems", 10);
            Engine.RegisterCount(typeof(UnionFacilityMgr), "inputs", 3);
            Engine.RegisterPrefab("Prefabs/GroupPanel", go =>
            {
                UnionUIMgr ui = go.AddComponent<UnionUIMgr>();
                // The create dialog (the list's gos[1]) holds UnionCreatMgr and its name input; the union view hides it.
                GameObject creat = ui.unionListMgr.gos[1];
                UnionCreatMgr creatMgr = creat.AddComponent<UnionCreatMgr>();
                creat.transform.Find("Name").gameObject.AddComponent<UIInput>().onChange.Add(new EventDelegate(creatMgr, "HandleInput"));
                creat.SetActive(false);
                ui.gos[1] = creat;
                UnionBaseMgr baseMgr = ui.unionBaseMgr;
                // The member and base admin pop-ups and the edit dialog, whose OK button has one callback that the code replaces.
                for (int i = 4; i <= 6; i++)
                    baseMgr.gos[i].SetActive(false);
                baseMgr.gos[6].transform.Find("Btn1").gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(baseMgr, "EditUnionDesc"));
                UnionFacilityMgr facility = ui.unionFacilityMgr;
                // The incense panel is the one the code finds as "Go0".
                facility.gos[0].name = "Go0";
                facility.inputs[0].onSubmit.Add(new EventDelegate(facility, "OnSubmit0"));
                facility.inputs[1].onSubmit.Add(new EventDelegate(facility, "OnSubmit1"));
            });
        }
    }
}
