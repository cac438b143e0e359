// What the adventure windows' prefabs hold (303 Venture, 401 world map, 407 offline gains), as the Unity editor
// would have wired them; written from their callers in src/ (BattleController and its dialogs, BattleCopyController,
// BattleCopyObject, SelectDifficultController, OutLineFightInfoController).
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// Hands Engine.RegisterPrefab one builder per prefab path; each builder adds the window's
        /// scripts to the GameObject it is given and sets up their children, so the scripts' fields
        /// can be read right after AddComponent.
        /// </summary>
        static partial void RegisterAdventure()
        {
            Engine.RegisterPrefab("Prefabs/VenturePanel", go =>
            {
                go.AddComponent<BattleController>();
                // The fighters' slots, Pos1 to Pos7 on each side, animate the blows.
                foreach (string side in new[] { "Left/Pos", "Right/Pos" })
                {
                    // Seven slots per side, so fourteen AttackAniMgr components in all.
                    for (int i = 1; i <= 7; i++)
                    {
                        AttackAniMgr ani = go.transform.Find(side + i).gameObject.AddComponent<AttackAniMgr>();
                        ani.framesPerSecond = 10;
                        ani.frames = new[] { 0 };
                    }
                }
                // The info dialog is made before the fast-fight dialog because
                // GameFastController.gos takes it as its only entry.
                GameObject info = Dialog(go, "GameFastFightInfo");
                info.AddComponent<GameFastFightInfoController>();
                Dialog(go, "GameFastFight").AddComponent<GameFastController>().gos = new[] { info };
                Dialog(go, "GameTip").AddComponent<GameTipController>();
                Dialog(go, "GameCount").AddComponent<GameCountController>();
                // The settings controller is kept so Toggle can point each checkbox's onChange at
                // its methods.
                GameSettingController setting = Dialog(go, "GameSetting").AddComponent<GameSettingController>();
                // Auto-sell checkboxes named by quality, and the chat on (1) / off (0) pair.
                foreach (int quality in GameLanguage.QualityText.Keys)
                    Toggle(setting, "AutoSellEquip/" + quality, 0, "OnClickSettingSellEqiup");
                // Both chat toggles share group 303, so checking one clears the other, and both
                // call OnClickIsOpenChat.
                Toggle(setting, "ChatSetting/1", 303, "OnClickIsOpenChat");
                Toggle(setting, "ChatSetting/0", 303, "OnClickIsOpenChat");
            });

            Engine.RegisterPrefab("Prefabs/WorldMapPanel", go =>
            {
                // The controller sits on the CopyPanel child, not the root, and its
                // selectDifficult field is used by the loops below.
                BattleCopyController map = go.transform.Find("CopyPanel").gameObject.AddComponent<BattleCopyController>();
                // The tabs: boss maps, daily copies, challenge copies.
                for (int i = 1; i <= 3; i++)
                {
                    GameObject tab = go.transform.Find("CheckBox/Toggle" + i).gameObject;
                    UIToggle t = tab.AddComponent<UIToggle>();
                    t.group = 401;
                    // Only Toggle1 of the three tabs in group 401 starts checked.
                    t.startsActive = i == 1;
                    ToggleController c = tab.AddComponent<ToggleController>();
                    c.ReceiveFunction = map.gameObject;
                    c.functionName = "OnClickCheck";
                }
                // Three difficulty buttons.
                for (int i = 0; i < 3; i++)
                {
                    // Button0 to Button2 all send OnClickButtons to the difficulty panel, not to
                    // the map.
                    UIButtonMessage m = map.selectDifficult.Buttons.Find("Button" + i).gameObject.AddComponent<UIButtonMessage>();
                    m.target = map.selectDifficult.gameObject;
                    m.functionName = "OnClickButtons";
                }
                // The difficulty panel is hidden only after its buttons are wired.
                map.selectDifficult.gameObject.SetActive(false);
            });
            Engine.RegisterPrefab("BattleCopyController.CopyPrefab", go => go.AddComponent<BattleCopyObject>());

            Engine.RegisterPrefab("Prefabs/OutLineFightInfo", go => go.AddComponent<OutLineFightInfoController>());

            // The Venture panel's dialogs start closed.
            GameObject Dialog(GameObject panel, string name)
            {
                // For example, Dialog(go, "GameTip") returns the child at "Dialog/GameTip" and
                // leaves it inactive.
                GameObject d = panel.transform.Find("Dialog/" + name).gameObject;
                d.SetActive(false);
                return d;
            }

            void Toggle(MonoBehaviour panel, string path, int group, string handler)
            {
                UIToggle t = panel.transform.Find(path).gameObject.AddComponent<UIToggle>();
                t.group = group;
                // EventDelegate calls handler by name on panel whenever the toggle's state
                // changes.
                t.onChange.Add(new EventDelegate(panel, handler));
            }
        }
    }
}
