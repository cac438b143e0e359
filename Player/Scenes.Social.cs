// What the social, reward and information windows' prefabs hold (mail 202, activity 203, reward 204, rank 205,
// help 206, chat 306), as the Unity editor would have wired them; written from their scripts in src/.
using System.Linq;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void RegisterSocial()
        {
            Engine.RegisterPrefab("Prefabs/EmailPanel", go => go.AddComponent<EmailController>());

            Engine.RegisterCount(typeof(ActivityUIMgr), "items", 4);
            Engine.RegisterCount(typeof(ActivityUIMgr), "grids", 5);
            Engine.RegisterCount(typeof(ActivityUIMgr), "labels", 11);
            Engine.RegisterPrefab("Prefabs/ActivityPanel", go =>
            {
                // The panels are the children Go0..Go7 (the invite panel's first row is Go4/Mid); the list Go0 shows
                // first, the activity pages and the invite-code input Go5 are hidden until opened.
                ActivityUIMgr a = go.AddComponent<ActivityUIMgr>();
                a.gos = Enumerable.Range(0, 8).Select(i => go.transform.Find("Go" + i).gameObject).ToArray();
                foreach (int i in new[] { 1, 2, 3, 4, 5, 7 })
                    a.gos[i].SetActive(false);
            });

            Engine.RegisterCount(typeof(RewardUIMgr), "gos", 1);
            Engine.RegisterCount(typeof(RewardUIMgr), "labels", 3);
            Engine.RegisterCount(typeof(RewardUIMgr), "grids", 1);
            Engine.RegisterCount(typeof(RewardUIMgr), "btns", 1);
            Engine.RegisterPrefab("Prefabs/RewardPanel", go =>
            {
                go.AddComponent<RewardUIMgr>();
                GameObject card = go.transform.Find("GiftCardPanel").gameObject;
                card.AddComponent<GiftCardController>();
                card.SetActive(false);
            });

            Engine.RegisterPrefab("Prefabs/RankPanel", go => go.AddComponent<RankController>());
            Engine.RegisterPrefab("RankController.RankPrefab", go => go.AddComponent<RankObject>());

            Engine.RegisterCount(typeof(HelpUIMgr), "gos", 2);
            Engine.RegisterPrefab("Prefabs/HelpPanel", go => go.AddComponent<HelpUIMgr>());

            // The chat input's character limit, which OnClickSend cuts a message to.
            Engine.RegisterPrefab("Prefabs/ChatPanel", go => go.AddComponent<ChatPanelController>().ChatInput.characterLimit = 50);
        }
    }
}
