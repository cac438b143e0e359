/*
 * End-to-end tests drive the client's chat, rank, reward, gift-code, activity, mail and help
 * screens by clicking paths, typing into inputs and reading labels. Server-side state is changed
 * directly, and client commands are pushed the way the server would push them. Each test calls
 * Start and EnterGame first. After that, it alternates between World changes made under World.Lock
 * and Until waits for the screen to catch up. Several tests rely on the first entry opening the
 * reward window, and on closing that window opening the activities.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GameServer.IService;
using GameServer.Model;
using GameServer.ShareModel;
using UnityEngine;
using Xunit;
using static Game.Tests.Harness;

namespace Game.Tests
{
    // Chat, ranks, daily rewards, gift codes, activities, mail and help.
    public class SocialTests
    {
        /// <summary>
        /// Home ends with a slash so child names append directly, while Reward and Act are joined
        /// either with a slash or with a space and a handler name.
        /// </summary>
        const string Home = "UI Root/UICamera/UI/Home/";
        const string Reward = "UI Root/WindowCamera/RewardPanel";
        const string Act = "UI Root/WindowCamera/ActivityPanel";

        [Fact]
        public void SystemMessagesScrollAndChatLinesComeBack()
        {
            Start();
            string name = EnterGame();
            // World state is changed only while holding World.Lock, so the changes don't
            // interleave with other users of the same state.
            lock (World.Lock)
                World.FindPlayer(name).Push(ClientCommand.ReceiveSystemMessage, "今晚维护");
            // The label must first show the pushed text and then hide by itself, and the second
            // wait returns only once it is hidden.
            Until(() => Active(Home + "SysLabel") && Text(Home + "SysLabel") == "今晚维护");
            Until(() => !Active(Home + "SysLabel"));
            // Lines that arrive on Home are still in the chat window's history.
            lock (World.Lock)
                foreach (string line in new[] { "yo", "ho", "hi" })
                    World.FindPlayer(name).Push(ClientCommand.ReceiveChatMessage, new ChatInfo { PlayerName = "rival", ChatContent = line, ChatTime = DateTime.Now });
            // Of the three pushed lines, only the last stays on the Home label, written as sender,
            // colon and content.
            Until(() => Text(Home + "ChatLabel") == "rival:hi");

            const string Chat = "UI Root/WindowCamera/ChatPanel";
            // Each click string is an object path followed by the handler that the click calls.
            Click(Home + "Buttons/306_Chat GameManager.OnClickButtomButtons");
            // A line that comes while the list is still being filled is shown with the rest.
            lock (World.Lock)
                World.FindPlayer(name).Push(ClientCommand.ReceiveChatMessage, new ChatInfo { PlayerName = "rival", ChatContent = "late", ChatTime = DateTime.Now });
            // The short sleep lets the pushed line arrive while the chat list is still being
            // filled, which is the case under test.
            Thread.Sleep(100);
            Until(() => Said("late"));
            // Stripped of spaces and brackets to nothing, a line is not sent.
            Type(Chat + "/ChatInput", "[ ]");
            Click(Chat + " ChatPanelController.OnClickSend");
            Type(Chat + "/ChatInput", "hello world");
            Click(Chat + " ChatPanelController.OnClickSend");
            // Spaces are stripped as well, so "hello world" is sent and shown as helloworld.
            Until(() => Said("helloworld"));
            // The five rows are yo, ho, hi, late and helloworld; the bracket-and-space line added
            // none.
            Assert.Equal(5, Engine.Lookup(Chat + "/ChatList", false).transform.childCount);
            // The player's own lines are mirrored to the Home label, prefixed with the name
            // returned by EnterGame.
            Assert.Equal(name + ":helloworld", Text(Home + "ChatLabel"));
        }

        [Fact]
        public void RanksShowMyPlaceAndAnotherPlayersCrew()
        {
            Start();
            string name = EnterGame();
            // Both windows opened by the first entry are closed before the rank button is used.
            Click(Reward + " RewardUIMgr.CloseRewardUI");
            Click(Act + " ActivityUIMgr.CloseActivityUI");
            lock (World.Lock)
            {
                // A second account gives the rank list someone placed above this player.
                World.Register("rival", "secret1");
                var rival = World.PlayerOf(World.Accounts["rival"]);
                var me = World.FindPlayer(name);
                // The server strengthens both crews and pushes them, as a command would.
                rival.Role.Sys_User_Babys.ForEach(c => { c.sub_level = 9; c.sub_ATC += 2000000; });
                me.Role.Sys_User_Babys.ForEach(c => c.sub_ATC += 1000000);
                rival.Push(ClientCommand.UpdateSysUserBaby, rival.Role.Sys_User_Babys);
                me.Push(ClientCommand.UpdateSysUserBaby, me.Role.Sys_User_Babys);
            }
            // Two fielded members with 1000000 more attack each.
            Until(() => Text(Home + "PlayerFC") == "2000965");
            const string Rank = "UI Root/WindowCamera/RankPanel/";
            Click(Home + "Buttons/205_Rank GameManager.OnClickCenterButtons");
            Click(Rank + "CheckBox/Toggle1 RankController.OnClickCheck");
            // Toggle1 selects the board on which this player is second, behind the rival.
            Until(() => Said("我的排名    第2名"));
            Assert.Equal("rival", Text(Rank + "RankList/Rank00/LabelPlayerName"));
            // The server's combat power is the one the client computes.
            Assert.Equal("2000965", Text(Rank + "RankList/Rank01/LabelPlayerFC"));

            // Viewing row 00 opens the rival's crew, and the wait requires both the back button
            // and the rival's level.
            Click(Rank + "RankList/Rank00 RankObject.OnClickView");
            // The rival's crew, read-only.
            Until(() => Active("UI Root/WindowCamera/MyBabyPanel/Background/BtnBack") && Said("Lv9"));
            Click("UI Root/WindowCamera/MyBabyPanel MyBabyController.OnClickBack");

            // On the Toggle2 board this player has no place, and the my-rank line shows the
            // unranked text instead.
            Click(Rank + "CheckBox/Toggle2 RankController.OnClickCheck");
            Until(() => Said("我的排名    暂未上榜"));
        }

        [Fact]
        public void DailyTaskAndMonthCardRewardsAreClaimed()
        {
            Start();
            string name = EnterGame();
            // The first entry opens the reward window: no month card, a finished task above an unfinished one.
            Until(() => Said("未购买"));
            // The finished login task is listed first. Claiming it adds 1000 to the 10000 starting
            // coins, giving 11000, and the unfinished boss task moves into row 0.
            Assert.Equal("每日登录", Text(Reward + "/grids0/gos0(Clone)/Label0"));
            Click(Reward + "/grids0/gos0(Clone)/Btn0");
            Until(() => Text(Reward + "/grids0/gos0(Clone)/Label0") == "挑战BOSS" && Text(Home + "PlayerMoney") == "11000");
            Assert.Equal("未完成", Text(Reward + "/grids0/gos0(Clone)/Label5"));

            // The recharge is added on the server without a push, and the window is then closed
            // and reopened from its Home button before the card button is expected.
            lock (World.Lock)
                World.FindPlayer(name).Role.Sys_User_Recharges.Add(new Sys_User_Recharge { br_id = 1, sur_time = DateTime.Now });
            Click(Reward + " RewardUIMgr.CloseRewardUI");
            Click(Home + "Buttons/204_Reward GameManager.OnClickCenterButtons");
            Until(() => Active(Reward + "/btns0"));
            // The remaining days count from sur_time, which was set to now, giving 30.
            Assert.Equal("(剩余30天)", Text(Reward + "/labels1"));
            Click(Reward + "/btns0 RewardUIMgr.ClickMonthCardBtn");
            // Claiming the card hides its button and adds 100 gems to the starting 100, giving
            // 200.
            Until(() => Said("已领取") && !Active(Reward + "/btns0") && Text(Home + "PlayerIngot") == "200");
        }

        [Fact]
        public void GiftCodeIsRedeemedOnce()
        {
            Start();
            EnterGame();
            // The gift-code panel opens over the reward window with UI/DI inactive.
            Click(Reward + " RewardUIMgr.OnClickCDK");
            Assert.True(Active(Reward + "/GiftCardPanel") && !Active(Reward + "/UI/DI"));
            Click(Reward + "/GiftCardPanel GiftCardController.OnClickOK");
            // The empty-input warning is asserted right after the click, without waiting, so it is
            // raised before any reply.
            Assert.True(Said("请输入兑换码."));
            Type(Reward + "/GiftCardPanel/input", "WELCOME");
            Click(Reward + "/GiftCardPanel GiftCardController.OnClickOK");
            // Redeeming adds 1000 coins to the 10000 start.
            Until(() => Said("兑换成功") && Text(Home + "PlayerMoney") == "11000");
            // The code is still in the input, so pressing OK again sends it a second time, and the
            // reply is the used-code message.
            Click(Reward + "/GiftCardPanel GiftCardController.OnClickOK");
            Until(() => Said("兑换码已使用"));
        }

        [Fact]
        public void ActivityRewardIsClaimedAndAFriendsInviteCodeTaken()
        {
            Start();
            EnterGame();
            string code;
            lock (World.Lock)
            {
                World.Register("friend", "secret1");
                // The friend's invite code is read from server state while the lock is held.
                code = World.PlayerOf(World.Accounts["friend"]).Role.Sys_User.su_invite_code;
            }
            // Closing the first entry's reward window opens the activities.
            Click(Reward + " RewardUIMgr.CloseRewardUI");
            Click(Act + "/grids0/items0(Clone)");
            // The first activity has no end time, and its goal is not yet reached, while its
            // second list still offers a claimable reward.
            Assert.True(Said("活动剩余时间：永久") && Said("未达成"));
            Assert.Equal("领取", Text(Act + "/grids1/items1(Clone)/Btn0/Label"));
            Click(Act + "/grids1/items1(Clone)/Btn0");
            // Claiming relabels the button and adds 1000 coins.
            Until(() => Text(Act + "/grids1/items1(Clone)/Btn0/Label") == "已领取" && Text(Home + "PlayerMoney") == "11000");

            // OpenNextUI moves to the invite page, where Btn0 first offers code entry and opens
            // the Go5 input.
            Click(Act + " ActivityUIMgr.OpenNextUI");
            Assert.Equal("输入邀请码", Text(Act + "/Go4/Mid/Btn0/Label"));
            Click(Act + "/Go4/Mid/Btn0");
            Assert.True(Active(Act + "/Go5"));
            Type(Act + "/input", code);
            Click(Act + " ActivityUIMgr.ClickSendCodeBtn");
            // Once the friend's code is accepted, the input closes and the same button becomes a
            // claim button.
            Until(() => !Active(Act + "/Go5") && Text(Act + "/Go4/Mid/Btn0/Label") == "领取");
        }

        [Fact]
        public void ActivityStoreSellsWithinItsLimitAndTheMoney()
        {
            Start();
            EnterGame();
            Click(Home + "Buttons/203_Activity GameManager.OnClickCenterButtons");
            // The activity store is reached by opening the first activity and moving forward
            // twice, and it allows three purchases.
            Click(Act + "/grids0/items0(Clone)");
            Click(Act + " ActivityUIMgr.OpenNextUI");
            Click(Act + " ActivityUIMgr.OpenNextUI");
            Until(() => Said("购买次数: 0/3"));
            Click(Act + "/grids4/items3(Clone)/Btn0");
            // Each purchase costs 40 gems, 100 → 60 → 20, so the third attempt fails on gems
            // before the limit of 3 is reached.
            Until(() => Said("购买次数: 1/3") && Text(Home + "PlayerIngot") == "60");
            Click(Act + "/grids4/items3(Clone)/Btn0");
            Until(() => Said("购买次数: 2/3"));
            Click(Act + "/grids4/items3(Clone)/Btn0");
            Assert.True(Said("宝石不足."));
            // The 80 gems count toward the accumulated spend (seeded at 100).
            Click(Act + " ActivityUIMgr.OpenNextUI");
            Click(Act + " ActivityUIMgr.OpenNextUI");
            // The seeded 100 plus 2 × 40 spent gives 180, two pages further on.
            Until(() => Text(Act + "/labels3") == "180");
        }

        [Fact]
        public void MailListFollowsPushesAndAReputationPushIsTaken()
        {
            Start();
            string name = EnterGame();
            const string Mail = "UI Root/WindowCamera/EmailPanel/EmailList/";
            Click(Home + "Buttons/202_Email GameManager.OnClickCenterButtons");
            // The welcome mail fills row 00, with its title shown as sender, colon and content.
            Until(() => Text(Mail + "Email00/LabelTitle") == "系统:欢迎来到大海!");
            lock (World.Lock)
            {
                var p = World.FindPlayer(name);
                // Reputation travels in the generic data-value push, as a one-element list.
                p.Push(ClientCommand.UpdateSysUserDataValue, DataType.Reputation, new List<long> { 30 });
                // The new mail borrows the welcome mail's reward and is added to the role before
                // being pushed, so server and client both hold it.
                Sys_User_Email mail = new Sys_User_Email { suem_id = 2, sender_su_name = "船长", suem_content = "明天见", suem_reward = p.Role.Sys_User_Emails[0].suem_reward };
                p.Role.Sys_User_Emails.Add(mail);
                p.Push(ClientCommand.UpdateSysUserEmail, new List<Sys_User_Email> { mail });
            }
            // The pushed mail appears in the second row, after the welcome mail.
            Until(() => Text(Mail + "Email01/LabelTitle") == "船长:明天见");
            // No ladder screen takes the reputation (window 104 is blank); the push only stores it.
            Assert.Equal(30, Client.GameRoleData.RoleData.roleInfo.Sys_User.su_reputation);
            // Any engine error whose stack trace mentions Reputation fails the test.
            Assert.DoesNotContain(Engine.Errors, e => e.StackTrace.Contains("Reputation"));
        }

        [Fact]
        public void HelpPagesShowTheHelpRows()
        {
            Start();
            EnterGame();
            Click(Home + "Buttons/206_Help GameManager.OnClickCenterButtons");
            // Both a section title and a row's text must appear before the help window is
            // considered filled.
            Until(() => Said("挂机战斗") && Said("船员可以通过升级、进阶和培养提升属性。"));
            Click("UI Root/WindowCamera/HelpPanel HelpUIMgr.CloseHelpUI");
            // The panel is inactive right after the close click, with no wait needed.
            Assert.False(Active("UI Root/WindowCamera/HelpPanel"));
        }
    }
}
