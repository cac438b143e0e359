/*
 * Covers the recharge window, where a purchase only opens a URL or logs a channel SDK call and
 * nothing counts until the server holds a paid order, and the union window: list paging, creating,
 * applying, leaving, the leader's member and application controls, the notice, incense, donations
 * and the store. Union states are set up directly on the shared World under its lock, mostly with
 * Rival players made for the purpose, and the test then opens or refreshes the window and waits
 * for its labels. EnterAtLevel15 empties the union lists first, because the World outlives each
 * test, and raises the player to level 15 before any union window opens.
 */
using System;
using System.Collections.Generic;
using GameServer.IService;
using GameServer.Model;
using GameServer.ShareModel;
using Unions = Servers.Unions;
using UnityEngine;
using Xunit;
using static Game.Tests.Harness;

namespace Game.Tests
{
    // Recharge and VIP (billing not rebuilt) and the union window 106.
    public class PayAndUnionTests
    {
        /// <summary>
        /// Group has no trailing slash so it can name the window itself in Active checks; the other
        /// prefixes build on it and add one.
        /// </summary>
        const string Home = "UI Root/UICamera/UI/Home/", Pay = "UI Root/WindowCamera/PayPanel/", Group = "UI Root/WindowCamera/GroupPanel";
        const string List = Group + "/unionListMgr/", Base = Group + "/unionBaseMgr/", Fac = Group + "/unionFacilityMgr/";
        const string OK = "UI Root/PopUpCamera/PopUp PopUpController.OnClickOK";

        [Fact]
        public void RechargeStaysUnpaidAndOnlyADeliveredOrderCounts()
        {
            Start();
            string name = EnterGame();
            Click(Home + "Buttons/201_Pay GameManager.OnClickCenterButtons");
            // labels1 reads 0/60 for a new account, with nothing recharged yet.
            Until(() => Text(Pay + "labels1") == "0/60");
            Assert.Equal("¥25", Text(Pay + "labels6"));
            Assert.Equal("60", Text(Pay + "rechargeItems0/Label1"));
            Click(Pay + "rechargeItems0 PayUIMgr.ClickRechargeBtn");
            // A plain recharge item only opens the payment URL; with the channel package set, the
            // month card logs the SDK pay call for 25 instead, marked not paid.
            Assert.Contains(Output, l => l.StartsWith("OpenURL " + URLHelper.AlipayURL));
            Environment.SetEnvironmentVariable("ANDROID_PACKAGE", URLHelper.UCPkgName);
            Click(Pay + "MonthCard PayUIMgr.ClickBuyMonthCardBtn");
            Environment.SetEnvironmentVariable("ANDROID_PACKAGE", null);
            Assert.Contains(Output, l => l.StartsWith("log UCGameSdk.pay 25 ") && l.EndsWith("|1 (not paid)"));
            // Neither purchase changes the VIP progress.
            Assert.Equal("0/60", Text(Pay + "labels1"));

            // What only a paid month-card order brings: the server's record of it and its pushes.
            lock (World.Lock)
            {
                Servers.Player p = World.FindPlayer(name);
                // A paid month-card order of 25 for 100 gold on br_id 1; VIP 1 with 100 total is
                // pushed as the list {1, 100}, and the order is pushed by itself.
                Sys_User_Recharge paid = new Sys_User_Recharge { sur_id = World.NextId(), su_user_id = p.Account.LoginID, br_id = 1, sur_rmb = 25, sur_gold = 100, sur_time = DateTime.Now };
                p.Role.Sys_User_Recharges.Add(paid);
                p.Role.Sys_User.su_vip = 1;
                p.Role.Sys_User.su_total_recharge = 100;
                p.Push(ClientCommand.UpdateSysUserDataValue, DataType.VIP, new List<long> { 1, 100 });
                p.Push(ClientCommand.UpdateSysUserRecharges, paid);
            }
            // Progress then reads 100/1000, and 1000 − 100 = 900 more are needed for VIP2.
            Until(() => Text(Pay + "labels1") == "100/1000");
            Assert.Equal("再充值 [f7bd4e]900[-] 宝石，即可升级为 [f7bd4e]VIP2", Text(Pay + "labels2"));
            Click(Pay + "Privileges PayUIMgr.OpenVipPowerUI");
            // The privileges button swaps gos0 for gos1, and the first privilege row is VIP1's.
            Assert.True(Active(Pay + "gos1") && !Active(Pay + "gos0"));
            Assert.Equal("VIP1  特权", Text(Pay + "gos3/gos2(Clone)/Label0"));

            // The next session learns of the card (GetMonthCard, from the reward window) and no longer sells it.
            Restart();
            // Entering straight from the Login scene works here, in the data folder kept from the
            // first session.
            Click("SceneController LoginScript.OnEnterGame");
            Until(() => Application.loadedLevelName == "MainGame" && PayUIMgr.monthCardDay == 30);
            Click(Home + "Buttons/201_Pay GameManager.OnClickCenterButtons");
            Until(() => Text(Pay + "labels6") == "已购买");
            Click(Pay + "MonthCard PayUIMgr.ClickBuyMonthCardBtn");
            // With the card bought, the month-card button opens no payment URL.
            Assert.DoesNotContain(Output, l => l.StartsWith("OpenURL "));
        }

        [Fact]
        public void UnionListPagesTenAtATime()
        {
            EnterAtLevel15();
            lock (World.Lock)
            {
                // Eleven unions make two pages of ten; the eleventh, 联盟10, is alone on page 2.
                for (int i = 0; i < 11; i++)
                    Unions.Of(World).Create(Rival("captain" + i), "联盟" + i);
            }
            OpenUnion();
            Until(() => Text(List + "labels0") == "1/2");
            Assert.Equal(10, Engine.Lookup(List + "grids0", false).transform.childCount);
            // Label4 joins the leader's level and name, so captain0 at level 1 reads Lv1captain0.
            Assert.Equal("Lv1captain0", Text(List + "grids0/gos0(Clone)/Label4"));
            Click(List + "Prev UnionListMgr.ClickBtnLastPage");
            Assert.True(Said("已到达第一页!"));
            Click(List + "Next UnionListMgr.ClickBtnNextPage");
            Until(() => Text(List + "labels0") == "2/2" && Text(List + "grids0/gos0(Clone)/Label2") == "联盟10");
            Click(List + "Next UnionListMgr.ClickBtnNextPage");
            Assert.True(Said("已到达最后一页!"));
            // Page 3 lies beyond the two pages and is refused; page 1 goes back to the start.
            Type(List + "input", "3");
            Click(List + "Skip UnionListMgr.ClickBtnSkip");
            Assert.True(Said("输入页数不合法!"));
            Type(List + "input", "1");
            Click(List + "Skip UnionListMgr.ClickBtnSkip");
            Until(() => Text(List + "labels0") == "1/2");
        }

        [Fact]
        public void CreatingAUnionNeedsANameAndItsPrice()
        {
            string name = EnterAtLevel15();
            OpenUnion();
            Until(() => Active(List + "Btn4"));
            Click(List + "Btn4 UnionListMgr.ClickBtnCreat");
            // A union costs 20000 coins: with 10000 the named creation is refused, and after 10000
            // more it succeeds and leaves 0.
            Assert.Equal("20000", Text(List + "gos1/labels0"));
            Click(List + "gos1/Ok UnionCreatMgr.ClickBtnCreat");
            Assert.True(Said("联盟名不能为空"));
            Type(List + "gos1/Name", "草帽团");
            Click(List + "gos1/Ok UnionCreatMgr.ClickBtnCreat");
            Assert.True(Said("贝里不足."));

            lock (World.Lock)
                World.FindPlayer(name).Give(new List<ItemValue> { new ItemValue { nType = (int)DataType.Coin, nValue = 10000 } });
            Until(() => Text(Home + "PlayerMoney") == "20000");
            Click(List + "gos1/Ok UnionCreatMgr.ClickBtnCreat");
            // Creating opens the base screen with one of twenty members and the leader's gos3
            // shown.
            Until(() => Active(Base) && Text(Base + "labels1") == "草帽团");
            Assert.Equal("1/20", Text(Base + "labels2"));
            Assert.True(Active(Base + "gos3"));
            Assert.Equal("0", Text(Home + "PlayerMoney"));
        }

        [Fact]
        public void ApplyingToAUnionCanBeCancelled()
        {
            string name = EnterAtLevel15();
            lock (World.Lock)
                Unions.Of(World).Create(Rival("admiral"), "海军");
            OpenUnion();
            string row = List + "grids0/gos0(Clone)/";
            Until(() => Text(row + "Label2") == "海军");
            Assert.Equal("Lv1admiral", Text(row + "Label4"));
            // Btn0 applies and Btn1 cancels; each click swaps which of the two is shown.
            Assert.False(Active(row + "Btn1"));
            Click(row + "Btn0");
            Until(() => Active(row + "Btn1") && !Active(row + "Btn0"));
            Click(row + "Btn1");
            Until(() => Active(row + "Btn0") && !Active(row + "Btn1"));

            // Taken in, then put out by the leader: the list offers applying and creating again.
            lock (World.Lock)
                Unions.Of(World).Join(World.FindPlayer(name), Unions.Of(World).List[0]);
            // Going back through the Home button and opening the union again makes the window read
            // the new membership.
            Click("UI Root/UICamera/UI/Buttons/301_Home GameManager.OnClickButtomButtons");
            OpenUnion();
            Until(() => Text(Base + "labels1") == "海军");
            lock (World.Lock)
                Unions.Of(World).Leave(World.FindPlayer(name));
            // After the leader puts the player out, refreshing the base info falls back to the
            // union list, with create and apply offered again.
            Click(Base + "Info UnionBaseMgr.CheckBaseUI");
            Until(() => Active(List + "Btn4") && Active(row + "Btn0"));
        }

        [Fact]
        public void LeaderKicksAndHandsOverThenLeavesForHome()
        {
            string name = EnterAtLevel15();
            lock (World.Lock)
            {
                Sys_Union u = Unions.Of(World).Create(World.FindPlayer(name), "草帽团");
                Unions.Of(World).Join(Rival("mate1"), u);
                Unions.Of(World).Join(Rival("mate2"), u);
            }
            OpenUnion();
            // The leader and two mates make 3/20.
            Until(() => Text(Base + "labels2") == "3/20");
            Click(Base + "Members UnionBaseMgr.CheckMemberUI");
            string row = Base + "grids0/gos2(Clone)/";
            // The first member row is the player's, marked 盟主 (leader).
            Until(() => Text(row + "Label1") == name);
            Assert.Equal("盟主", Text(row + "Label0"));
            // The leader's own row has no admin button: the first one is mate1's.
            Click(row + "Btn0");
            Click(Base + "gos4/Btn2 UnionBaseMgr.ClickTickOutBtn");
            Assert.Equal("是否踢出公会", Text("UI Root/PopUpCamera/PopUp/PopUpLabel"));
            Click(OK);
            // The confirmed kick leaves two member rows.
            Until(() => Engine.Lookup(Base + "grids0", false).transform.childCount == 2);
            Click(row + "Btn0");
            // Handing over to the remaining mate and reloading the members makes the player's own
            // row read 成员 (member).
            Click(Base + "gos4/Btn1 UnionBaseMgr.ClickTransferBtn");
            Click(OK);
            Click(Base + "Members UnionBaseMgr.CheckMemberUI");
            Until(() => Text(row + "Label0") == "成员");
            Click(row + "Btn0");
            // As a plain member the player may leave with Btn3 but no longer kick with Btn2;
            // leaving returns to Home with the union window closed.
            Assert.True(Enabled(Base + "gos4/Btn3") && !Enabled(Base + "gos4/Btn2"));
            Click(Base + "gos4/Btn3 UnionBaseMgr.ClickLeaveUnionBtn");
            Click(OK);
            Until(() => Active(Home + "Buttons") && !Active(Group));
        }

        [Fact]
        public void LeaderRefusesOneApplicationAndAgreesToAnother()
        {
            string name = EnterAtLevel15();
            lock (World.Lock)
            {
                Sys_Union u = Unions.Of(World).Create(World.FindPlayer(name), "草帽团");
                foreach (string a in new[] { "sailor1", "sailor2" })
                    Unions.Of(World).Applies.Add(new Sys_Union_Apply { sua_id = World.NextId(), su_user_id = Rival(a).Account.LoginID, su_id = u.su_id });
            }
            OpenUnion();
            Until(() => Text(Base + "labels1") == "草帽团");
            Click(Base + "Applies UnionBaseMgr.CheckApplyUI");
            string row = Base + "grids1/gos7(Clone)/";
            Until(() => Text(row + "Label0") == "sailor1");
            // Refusing the first with Btn1 leaves sailor2 on top; agreeing to it with Btn0 empties
            // the list and raises the members to 2/20.
            Click(row + "Btn1");
            Assert.Equal("sailor2", Text(row + "Label0"));
            Click(row + "Btn0");
            Until(() => Engine.Lookup(Base + "grids1", false).transform.childCount == 0);
            Click(Base + "Info UnionBaseMgr.CheckBaseUI");
            Until(() => Text(Base + "labels2") == "2/20");
        }

        [Fact]
        public void LeaderEditsTheNoticeAndTheDeclaration()
        {
            EnterOwnUnion();
            Click(Base + "gos3 UnionBaseMgr.OpenBaseAdminUI");
            Click(Base + "gos5/Desc UnionBaseMgr.OpenEditDescUI");
            // The notice field's placeholder states a 20-character limit; saving closes the edit
            // box and shows the new notice at once.
            Assert.Equal("公告不得超过20字", Text(Base + "inputs0/label"));
            Type(Base + "inputs0", "明天出海");
            Click(Base + "gos6/Btn1");
            Assert.True(Said("修改成功") && !Active(Base + "gos6"));
            Assert.Equal("明天出海", Text(Base + "labels0"));
            Click(Base + "gos5/Decl UnionBaseMgr.OpenEditDeclUI");
            Type(Base + "inputs0", "同伴至上");
            Click(Base + "gos6/Btn1");
            // The union list shows the declaration the server now holds.
            Click(Base + "List UnionBaseMgr.OpenUnionList");
            // The same edit box and save button serve the declaration, whose value is read back
            // from the union list row.
            Until(() => Text(List + "grids0/gos0(Clone)/Label10") == "同伴至上");
        }

        [Fact]
        public void IncenseIsOfferedOnceADay()
        {
            string name = EnterOwnUnion();
            Click(Base + "Incense UnionBaseMgr.OpenIncenseUI");
            string item = Fac + "Go0/Items/Item0/";
            // The first incense costs 1000 coins and is offered enabled.
            Until(() => Text(item + "Label2") == "1000" && Active(item + "Btn0"));
            Assert.True(Enabled(item + "Btn0"));
            // 520 coins is short of 1000, so the offer is refused; with 10000 it gives 10
            // contribution, leaves 9000, and disables both incense buttons for the day.
            Coins(name, 520);
            Click(item + "Btn0 UnionFacilityMgr.ClickIncense0");
            Until(() => Said("贝里不足."));
            Coins(name, 10000);
            Click(item + "Btn0 UnionFacilityMgr.ClickIncense0");
            Until(() => Text(Fac + "labels3") == name + " 贡献了 [d9ff3c]10[-] 贡献值\n");
            Assert.Equal("10", Text(Fac + "labels1"));
            Assert.False(Enabled(item + "Btn0") || Enabled(Fac + "Go0/Items/Item2/Btn0"));
            Assert.Equal("9000", Text(Home + "PlayerMoney"));
        }

        [Fact]
        public void DonationsAreWholeThousandsWithinTheDailyCaps()
        {
            string name = EnterOwnUnion();
            Click(Base + "Donate UnionBaseMgr.OpenDonateUI");
            // The daily coin cap is 10000.
            Assert.Equal("今日还能捐献10000贝里", Text(Fac + "labels4"));
            Type(Fac + "inputs0", "999");
            // 999 is refused as it is typed, below the 1000 minimum; the click then reports that
            // the amount must be a multiple of 1000.
            Assert.True(Said("捐献金币不能低于1000"));
            Click(Fac + "Coin UnionFacilityMgr.ClickDonateCoin");
            Assert.True(Said("捐献贝里必须为1000的倍数"));
            Type(Fac + "inputs0", "2345");
            Click(Fac + "Coin UnionFacilityMgr.ClickDonateCoin");
            // 2345 is taken as 2000: the remaining cap and the balance both go from 10000 to 8000.
            Until(() => Text(Fac + "labels4") == "今日还能捐献8000贝里" && Text(Home + "PlayerMoney") == "8000");
            Type(Fac + "inputs0", "9000");
            Click(Fac + "Coin UnionFacilityMgr.ClickDonateCoin");
            // 9000 exceeds the 8000 left today.
            Assert.True(Said("今日捐献金币总金额不能超过上限"));
            Type(Fac + "inputs1", "0");
            Click(Fac + "Gold UnionFacilityMgr.ClickDonateGold");
            // Gold needs at least 1; 30 leaves 70 of the 100 daily cap, and 80 then exceeds it.
            Assert.True(Said("捐献宝石不能低于1"));
            Type(Fac + "inputs1", "30");
            Click(Fac + "Gold UnionFacilityMgr.ClickDonateGold");
            Until(() => Text(Fac + "labels5") == "今日还能捐献70宝石");
            Type(Fac + "inputs1", "80");
            Click(Fac + "Gold UnionFacilityMgr.ClickDonateGold");
            Assert.True(Said("今日捐献宝石总金额不能超过上限"));
            // With 520 coins, a 1000 donation within the cap is refused for lack of money.
            Coins(name, 520);
            Type(Fac + "inputs0", "1000");
            Click(Fac + "Coin UnionFacilityMgr.ClickDonateCoin");
            Until(() => Said("贝里不足."));
        }

        [Fact]
        public void UnionStoreSellsForContribution()
        {
            EnterOwnUnion();
            // Incense earns the 10 contribution that the first goods cost.
            Click(Base + "Incense UnionBaseMgr.OpenIncenseUI");
            Until(() => Active(Fac + "Go0/Items/Item0/Btn0"));
            Click(Fac + "Go0/Items/Item0/Btn0 UnionFacilityMgr.ClickIncense0");
            Until(() => Text(Fac + "labels1") == "10");
            Click(Fac + "Close UnionFacilityMgr.CloseFacilityUI");
            Until(() => Active(Base + "labels1"));
            Click(Base + "Store UnionBaseMgr.OpenUnionStoreUI");
            string row = Fac + "storeItems0/";
            // The first goods are 经验丹 with (0/5) bought; with 10 contribution shown, the second
            // item's button is disabled and no third row exists.
            Assert.Equal("[ffffff]经验丹", Text(row + "Label0"));
            Assert.Equal("(0/5)", Text(row + "Label1"));
            Assert.Equal("10", Text(Fac + "labels8"));
            Assert.False(Enabled(Fac + "storeItems1/Btn0"));
            Assert.False(Active(Fac + "storeItems2"));
            Click(Fac + "Next UnionFacilityMgr.ClickBtnNextPage");
            // Both goods fit on one page, so Next reports the last page.
            Assert.True(Said("已到达最后一页!"));
            Click(row + "Btn0 UnionFacilityMgr.ClickBuyBtn");
            // One purchase raises the count to (1/5) and spends the 10 contribution, so a second
            // is refused as short of contribution.
            Until(() => Text(row + "Label1") == "(1/5)");
            Click(row + "Btn0 UnionFacilityMgr.ClickBuyBtn");
            Assert.True(Said("贡献不足."));
        }

        // A new game at level 15 whose player leads the union 草帽团, on its screen.
        static string EnterOwnUnion()
        {
            // Creating the union on the server before opening the window skips the creation flow
            // and its price.
            string name = EnterAtLevel15();
            lock (World.Lock)
                Unions.Of(World).Create(World.FindPlayer(name), "草帽团");
            OpenUnion();
            Until(() => Text(Base + "labels1") == "草帽团");
            return name;
        }

        // A new game at level 15 (the server raises it and pushes it, as a level-up does), in a world without unions.
        static string EnterAtLevel15()
        {
            Start();
            string name = EnterGame();
            lock (World.Lock)
            {
                // The World and its unions outlive a test, so every union list is emptied before
                // the level is pushed to 15.
                Unions all = Unions.Of(World);
                all.List.Clear();
                all.Members.Clear();
                all.Applies.Clear();
                all.Incenses.Clear();
            }
            Level(name, 15);
            return name;
        }

        // Another player of the world, in no union (call under World.Lock).
        static Servers.Player Rival(string name)
        {
            // Register makes the account on the World; its player's union link is cleared so it
            // can join any union or lead one.
            World.Register(name, "secret1");
            Servers.Player p = World.PlayerOf(World.Accounts[name]);
            p.Role.Sys_User_Union = null;
            return p;
        }

        static void OpenUnion()
        {
            // Button 106 on Home opens the union window; callers wait for its labels themselves.
            Click(Home + "Buttons/106_Group GameManager.OnClickCenterButtons");
        }

        static bool Enabled(string path)
        {
            // Expects the path to exist and carry a UIButton; the state read is isEnabled, not
            // whether the object is active.
            return Engine.Lookup(path, false).GetComponent<UIButton>().isEnabled;
        }
    }
}
