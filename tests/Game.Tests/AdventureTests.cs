/*
 * Drives the game client through its adventure screens and checks the labels, popups and
 * server-side role records that result. Every test first calls Start and EnterGame, then clicks
 * scene paths built from the Home, Venture and Map prefixes. A path may carry a Class.Method name
 * after a space. Replies arrive asynchronously, so checks wait with Until on a condition,
 * sometimes with a larger limit as a second argument. Messages are matched in the shared Output
 * log with Said or Count, and server records are read or edited only while holding World.Lock.
 */
using System;
using System.Linq;
using GameServer.ShareModel;
using UnityEngine;
using Xunit;
using static Game.Tests.Harness;

namespace Game.Tests
{
    // Adventure and battle: the idle fight, the world map, copies, boss attempts, quick fight,
    // statistics, settings and the offline gains.
    public class AdventureTests
    {
        /// <summary>
        /// Home, Venture and Map end in a slash so child names can be appended directly; Pop is the
        /// full path of the popup's label itself.
        /// </summary>
        const string Home = "UI Root/UICamera/UI/Home/", Venture = "UI Root/WindowCamera/VenturePanel/";
        const string Map = "UI Root/WindowCamera/WorldMapPanel/CopyPanel/", Pop = "UI Root/PopUpCamera/PopUp/PopUpLabel";

        /// <summary>
        /// The part after the space is a handler name passed along with the path, as in every Click
        /// that carries one.
        /// </summary>
        static void OpenVenture()
        {
            Click(Home + "Buttons/303_Venture GameManager.OnClickButtomButtons");
        }

        /// <summary>
        /// The map button sits under the battle panel, so that panel is opened first; waiting for
        /// the first copy's name ensures the list has rows before a test reads them.
        /// </summary>
        static void OpenMap()
        {
            OpenVenture();
            Click(Venture + "ButtonBottom/ButtonBattleMap BattleController.OnButtonBattleMapClick");
            Until(() => Text(Map + "CopyList/Copy00/LabelCopyName") != null);
        }

        /// <summary>
        /// Counts the log lines that end in " = " plus the text, so the same message can be counted
        /// as it repeats; Output is locked because it is shared. For example, two encounters on the
        /// starter map give 2.
        /// </summary>
        static int Count(string text)
        {
            lock (Output) return Output.Count(l => l.EndsWith(" = " + text));
        }

        [Fact]
        public void IdleFightPlaysOneFightAfterAnother()
        {
            Start();
            EnterGame();
            OpenVenture();
            // The encounter message for the starter map, reused below to tell a second fight from
            // the first.
            const string Met = "[ffffff]您遇到了[-][21ee34] LV.1 新手海域 敌人数:2[-]";
            Until(() => Said(Met));
            Until(() => Said("[ffffff]怪物掉落[-][21ee34]贝里*10[-]"), 600);
            // A starting balance of 10000 plus the 10 dropped gives 10010.
            Assert.Equal("10010", Text(Home + "PlayerMoney"));
            Until(() => Said("[ffffff]您已经打败了对手。[-]") && Text(Venture + "FightFlagNum") == "1", 600);
            // A second encounter with no further click shows that the idle fight restarts on its
            // own after a win.
            Until(() => Count(Met) == 2, 600);

            Click(Venture + "ButtonTip BattleController.OnButtonTipClick");
            Assert.StartsWith("此副本推荐战斗力为100，达到5000战斗力可", Text(Venture + "Dialog/GameTip/LabelTip"));
            Click(Venture + "ButtonType BattleController.OnButtonBattleTypeClick");
            // Switching the battle type hides the tip button.
            Assert.False(Active(Venture + "ButtonTip"));
        }

        [Fact]
        public void WorldMapMovesTheIdleFightOrChallengesTheBoss()
        {
            Start();
            EnterGame();
            OpenMap();
            Assert.Equal("新手海域", Text(Map + "CopyList/Copy00/LabelCopyName"));
            // Boss attempts left; the challenge below takes it from 3 to 2.
            Assert.Equal("3", Text(Map + "labelNum"));
            // To the second map and back: every row gets the reply, and the clicked one marks where the fight stays.
            const string Met = "[ffffff]您遇到了[-][21ee34] LV.1 新手海域 敌人数:2[-]";
            Click(Map + "CopyList/Copy01 BattleCopyObject.OnCopyBGClick");
            Until(() => Said("[ffffff]您遇到了[-][21ee34] LV.1 珊瑚海域 敌人数:2[-]"), 2000);
            // Taken before going back to the first map, so the wait below needs a new encounter
            // rather than the one already logged.
            int met = Count(Met);
            Click(Venture + "ButtonBottom/ButtonBattleMap BattleController.OnButtonBattleMapClick");
            Click(Map + "CopyList/Copy00 BattleCopyObject.OnCopyBGClick");
            Until(() => Count(Met) > met, 2000);
            Click(Venture + "ButtonBottom/ButtonBattleMap BattleController.OnButtonBattleMapClick");
            // LabelGuaji is shown only on the row where the idle fight stays, which is the last
            // clicked row.
            Until(() => Active(Map + "CopyList/Copy00/ItemBOSS/LabelGuaji") && !Active(Map + "CopyList/Copy01/ItemBOSS/LabelGuaji"));

            Click(Map + "CopyList/Copy00/ItemBOSS/Icon BattleCopyObject.OnBossIconClick");
            // The boss challenge switches back to the battle window, and the flag names the boss.
            Until(() => WindowsManager.WindowsType == WindowsType.Venture && Text(Venture + "Flag/LabelName") == "海盗船长");
            Assert.Equal("2", Text(Map + "labelNum"));
            Until(() => Said("[ffffff]您遇到了[-][21ee34] LV.5 海盗船长 敌人数:1[-]"), 2000);
            Until(() => Said("[ffffff]您被打败了！[-]"), 1000);
            // After the defeat, the boss flag is hidden again.
            Assert.False(Active(Venture + "Flag"));
        }

        [Fact]
        public void DailyCopiesByDifficultyAndChallengesFromLevel20()
        {
            Start();
            EnterGame();
            // A VIP level without a daily boss-fight row opens the map without an error.
            Client.GameBaseData.BaseDatas.Base_Vip_Rewards.RemoveAll(c => c.bvr_type == (int)VipRewardType.DailyBossFight);
            OpenMap();
            // Fails if any error logged by the engine has a stack trace through
            // BattleCopyController.
            Assert.DoesNotContain(Engine.Errors, e => e.StackTrace.Contains("BattleCopyController"));
            Click("UI Root/WindowCamera/WorldMapPanel/CheckBox/Toggle3");
            // The challenge tab stays shut below level 20, and only a message appears.
            Assert.True(Said("20级开发此功能"));

            Click("UI Root/WindowCamera/WorldMapPanel/CheckBox/Toggle2");
            Until(() => Text(Map + "CopyList/Copy00/LabelCopyDescribe") == "今日剩余次数:5");
            Click(Map + "CopyList/Copy00 BattleCopyObject.OnCopyBGClick");
            // Difficulty 102 needs level 5, so clicking it leaves the selector open, while 101
            // starts the copy.
            Assert.Equal("5级可挑战", Text(Map + "selectDifficult/Buttons/102/LabelCondition"));
            Click(Map + "selectDifficult/Buttons/102");
            Assert.True(Active(Map + "selectDifficult"));
            Click(Map + "selectDifficult/Buttons/101");
            Until(() => WindowsManager.WindowsType == WindowsType.Venture && Text(Venture + "Flag/LabelName") == "铜贝森林·初级");
            // Entering the copy uses one daily try, so 5 becomes 4.
            Assert.Equal("今日剩余次数:4", Text(Map + "CopyList/Copy00/LabelCopyDescribe"));
            // Won, the copy ranks the player on the rank window's copy tab.
            Until(() => Said("恭喜获得[21ee34]贝里*100[-]"), 3000);
            Click("UI Root/UICamera/UI/Buttons/205_Rank GameManager.OnClickCenterButtons");
            Click("UI Root/WindowCamera/RankPanel/CheckBox/Toggle2 RankController.OnClickCheck");
            Until(() => Said("我的排名    第1名"));
        }

        [Fact]
        public void BossAttemptsAreBoughtWithGemsUpToTheDailyLimit()
        {
            Start();
            EnterGame();
            OpenMap();
            Click(Map + " BattleCopyController.OnClickBuyCount");
            // Buying an attempt costs 20 gems, and VIP0 allows one purchase a day.
            Assert.Contains("20宝石", Text(Pop));
            Assert.Contains("(您是VIP0,今日剩余购买次数1次)", Text(Pop));
            Click("UI Root/PopUpCamera/PopUp PopUpController.OnClickOK");
            // Confirming raises the attempts from 3 to 4 and lowers the gems from 100 to 80.
            Until(() => Text(Map + "labelNum") == "4" && Text(Home + "PlayerIngot") == "80");

            Click(Map + " BattleCopyController.OnClickBuyCount");
            // The second purchase is refused with the daily count at 0.
            Assert.Equal("今日剩余购买次数为0", Text(Pop));
        }

        [Fact]
        public void QuickFightGivesAnHourOfGainsUpToTheDailyLimit()
        {
            Start();
            EnterGame();
            OpenVenture();
            Click(Venture + "ButtonFast BattleController.OnButtonBattleFastClick");
            Assert.Equal("(您是VIP0,今天剩余购买次数1次)", Text(Venture + "Dialog/GameFastFight/LabelVIP"));
            // A quick fight costs 10 gems.
            Assert.Equal("10", Text(Venture + "Dialog/GameFastFight/LabelZhuanShiValue"));
            Click(Venture + "Dialog/GameFastFight GameFastController.OnBtnSaveClick");
            // One hour of gains on the starter map: 480 coins and 48 experience pills.
            Until(() => Text(Venture + "Dialog/GameFastFightInfo/ScrollView/LabelTip") == "[ffffff]此次战斗\n\n[21ee34]贝里*480[-]\n[ffffff]经验丹*48[-][-]");
            // 100 gems minus the 10 paid gives 90.
            Assert.Equal("90", Text(Home + "PlayerIngot"));

            Click(Venture + "ButtonFast BattleController.OnButtonBattleFastClick");
            Assert.Equal("(您是VIP0,今天剩余购买次数0次)", Text(Venture + "Dialog/GameFastFight/LabelVIP"));
            Click(Venture + "Dialog/GameFastFight GameFastController.OnBtnSaveClick");
            // The single daily purchase is spent, so the second quick fight is refused.
            Assert.True(Said("今天剩余购买次数不足！"));
        }

        [Fact]
        public void StatisticsShowTheMapsRatesPerHour()
        {
            Start();
            EnterGame();
            OpenVenture();
            Click(Venture + "ButtonCount BattleController.OnButtonCountClick");
            const string C = Venture + "Dialog/GameCount/";
            // 60 fights an hour at 60 seconds a fight. The 480 coins an hour match the quick
            // fight's hour.
            Until(() => Text(C + "LabelBattleNum") == "60/小时");
            Assert.Equal("80%", Text(C + "LabelWinning"));
            Assert.Equal("480/小时", Text(C + "LabelGoldGet"));
            Assert.Equal("60秒/场", Text(C + "LabelBattleTime"));
            Assert.Equal("100", Text(C + "LabelExperience"));
        }

        [Fact]
        public void SettingsSaveAutoSellAndChat()
        {
            Start();
            string name = EnterGame();
            OpenVenture();
            Click(Venture + "ButtonSetting BattleController.OnButtonBattleSettingClick");
            const string S = Venture + "Dialog/GameSetting";
            // Toggle 10503 is labelled as grade C. Saving it stores sell quality 2 on the server,
            // and clearing chat toggle 0 stores chat as 0.
            Assert.Equal("C级", Text(S + "/AutoSellEquip/10503/Label"));
            Click(S + "/AutoSellEquip/10503");
            Click(S + "/ChatSetting/0");
            Click(S + " GameSettingController.OnBtnSaveClick");
            Until(() => Said("游戏设置成功！"));
            // A successful save closes the settings dialog.
            Assert.False(Active(S));
            lock (World.Lock)
            {
                Assert.Equal(2, World.FindPlayer(name).Role.Sys_User_Seting.sus_sell_quality);
                Assert.Equal(0, World.FindPlayer(name).Role.Sys_User_Seting.sus_chat_open);
            }
            // A box ticked and cancelled shows as saved when the dialog opens again.
            Click(Venture + "ButtonSetting BattleController.OnButtonBattleSettingClick");
            Click(S + "/AutoSellEquip/10504");
            Click(S + " GameSettingController.OnBtnCancelClick");
            Click(Venture + "ButtonSetting BattleController.OnButtonBattleSettingClick");
            // Checks the toggle component directly, since the label text does not change with the
            // tick.
            Assert.False(Engine.Lookup(S + "/AutoSellEquip/10504", false).GetComponent<UIToggle>().value);
        }

        [Fact]
        public void OfflineGainsShowAfterTheRewardAndActivityWindows()
        {
            Start();
            string name = EnterGame();
            const string Off = "UI Root/PopUpCamera/OutLineFightInfo";
            Click("UI Root/WindowCamera/RewardPanel RewardUIMgr.CloseRewardUI");
            Click("UI Root/WindowCamera/ActivityPanel ActivityUIMgr.CloseActivityUI");
            // A new player has fought nowhere yet: the popup closes at once.
            Until(() => Engine.Lookup(Off, false) != null && !Active(Off));

            // Restarts the client. The server's fight time is then set two hours back, so the next
            // entry finds two hours offline.
            Restart();
            lock (World.Lock)
                World.FindPlayer(name).Role.Sys_User_Fight_Notes.sufn_fight_time = DateTime.Now.AddHours(-2);
            // Enters with the login script instead of EnterGame, keeping the same account; the
            // wait below checks this by the player name.
            Click("SceneController LoginScript.OnEnterGame");
            Until(() => Application.loadedLevelName == "MainGame" && Text(Home + "PlayerName") == name);
            Click("UI Root/WindowCamera/RewardPanel RewardUIMgr.CloseRewardUI");
            Click("UI Root/WindowCamera/ActivityPanel ActivityUIMgr.CloseActivityUI");
            Until(() => Active(Off) && Text(Off + "/ScrollView/LabelTip") != null);
            string tip = Text(Off + "/ScrollView/LabelTip");
            Assert.Contains("在您离线的[21ee34]2小时0分钟", tip);
            // Two hours at 60 fights an hour gives 120 fights. The 80% win rate gives 96 wins.
            Assert.Contains("您在地图[21ee34]新手海域战斗了120次[-]\n战胜：[21ee34]96[-]", tip);
            // 480 coins an hour for two hours gives 960.
            Assert.Contains("贝里*960", tip);
        }
    }
}
