/*
 * Drives the game client through the upanishad window by clicking UI paths and checking visible
 * text, toasts and active objects. Each test first calls OpenUpanishad, which starts the game,
 * logs in, and raises the player to level 20 so the window opens. Server-side state changes go
 * through Change. Change edits the player under the world lock and pushes the new value, so the
 * client's labels can be awaited with Until.
 */
using System;
using System.Linq;
using GameServer.IService;
using GameServer.ShareModel;
using Xunit;
using static Game.Tests.Harness;

namespace Game.Tests
{
    // Upanishad, window 105: visit masters, summon, collect, comprehend, exchange residual pages.
    public class UpanishadTests
    {
        const string Home = "UI Root/UICamera/UI/Home/";
        const string Panel = "UI Root/WindowCamera/UpanishadPanel/";
        /// <summary>
        /// Bag slots are addressed by appending a two-digit index, from "00" up to "09" when the
        /// bag is full.
        /// </summary>
        const string Bag = Panel + "UpanishadList/Upanishad";

        // Window 105 opens from level 20: the server raises the player's level and pushes it, as on a level-up.
        static string OpenUpanishad()
        {
            Start();
            string name = EnterGame();
            // The first click happens before the level is raised, so it must produce the level-20
            // refusal toast.
            Click(Home + "Buttons/105_Upanishad GameManager.OnClickCenterButtons");
            Assert.True(Said("该功能20级开放"));
            Level(name, 20);
            Click(Home + "Buttons/105_Upanishad GameManager.OnClickCenterButtons");
            // Master 1 being clickable is the sign that the panel has loaded.
            Until(() => Active(Panel + "MasterList/Avatar1/CanClick"));
            return name;
        }

        /// <summary>
        /// The edit and the push both run inside the World.Lock block, so the client is sent the
        /// value that was just written. The values are pushed as the new figures for the given
        /// DataType.
        /// </summary>
        static void Change(string name, Action<Servers.Player> change, DataType type, params long[] values)
        {
            lock (World.Lock)
            {
                Servers.Player p = World.FindPlayer(name);
                change(p);
                p.Push(ClientCommand.UpdateSysUserDataValue, type, values.ToList());
            }
        }

        static void Visit(string slot)
        {
            // Visit only passes once the named slot becomes active, so callers must name the next
            // empty slot.
            Click(Panel + " VisitController.OnClickVisitMaster");
            Until(() => Active(Bag + slot));
        }

        [Fact]
        public void VisitingMastersFindsUpanishadsOnceOrByAutoVisit()
        {
            string name = OpenUpanishad();
            Assert.Equal("贝里:10000", Text(Panel + "labelMoney"));
            Visit("00");
            Assert.EndsWith("攻击奥义", Text(Bag + "00/ItemName"));
            // One visit costs 100 berries (10000 to 9900) and moves the clickable master from
            // Avatar1 to Avatar2.
            Until(() => Active(Panel + "MasterList/Avatar2/CanClick") && Text(Panel + "labelMoney") == "贝里:9900");
            Assert.False(Active(Panel + "MasterList/Avatar1/CanClick"));

            // Finds of quality 10502 (攻击奥义, from masters 1 and 3) are comprehended at once; it stops when the bag holds 10.
            Click(Panel + " VisitController.OnClickAutoVisit");
            Click(Panel + "AutoVisitPanel/Quality/10502");
            Click(Panel + "AutoVisitPanel/Money/10000");
            Click(Panel + "AutoVisitPanel UpanishadAutoVisitController.OnClickDefine");
            Until(() => Said("恭喜获得80奥义") && Active(Bag + "09"));
            Assert.Equal("奥义:80", Text(Panel + "labelHone"));
            Assert.False(Active(Panel + "AutoVisitPanel"));
            Click(Panel + " VisitController.OnClickVisitMaster");
            // With all ten slots filled, a further visit is refused with the bag-full message.
            Assert.True(Said("寻访背包不足."));

            // Setting the coin to zero on the server and pushing it lets the client show 0. The
            // next visit is then refused for lack of berries.
            Change(name, p => p.Role.Sys_User.su_coin = 0, DataType.Coin, 0);
            Until(() => Text(Panel + "labelMoney") == "贝里:0");
            Click(Panel + " VisitController.OnClickVisitMaster");
            Assert.True(Said("贝里不足."));
        }

        [Fact]
        public void SummoningTheTopMasterMakesHimCurrent()
        {
            OpenUpanishad();
            Click(Panel + " VisitController.OnClickCallMaster");
            // After the summon, master 4 is the current one and the visit price is shown as 400.
            Until(() => Said("召唤成功.") && Text(Panel + "labelIngot") == "宝石:50");
            Assert.True(Active(Panel + "MasterList/Avatar4/CanClick"));
            Assert.False(Active(Panel + "MasterList/Avatar1/CanClick"));
            Assert.Equal("400", Text(Panel + "VisitPriceValue"));
        }

        [Fact]
        public void FoundUpanishadsAreCollectedOneOrAll()
        {
            OpenUpanishad();
            Visit("00");
            Visit("01");
            Click(Bag + "00");
            Assert.Equal("拾取", Text(Panel + "ItemDetails/equipmentDetails/btnUp/Label"));
            // Picking up slot 00 shifts the remaining find up, so slot 01 disappears and its
            // defence upanishad now sits in 00.
            Click(Panel + "ItemDetails/equipmentDetails EquipmentDetails.OnClickUp");
            Until(() => !Active(Bag + "01"));
            Assert.EndsWith("防御奥义", Text(Bag + "00/ItemName"));
            Click(Panel + " VisitController.OnClickAutoGet");
            Until(() => !Active(Bag + "00"));
            // Both went to the warehouse's upanishads.
            Assert.Equal(2, Client.GameRoleData.RoleData.roleInfo.Sys_User_Equipments.Count(c => c.be_id > 300));
        }

        [Fact]
        public void UpanishadsInTheBagAreComprehendedOneOrByQuality()
        {
            OpenUpanishad();
            Visit("00");
            Visit("01");
            Click(Bag + "00");
            // The detail panel shows the comprehension yield of this find before it is
            // comprehended.
            Assert.Equal("领悟获得奥义:10", Text(Panel + "ItemDetails/equipmentDetails/SellPrice"));
            Click(Panel + "ItemDetails/equipmentDetails EquipmentDetails.OnClickSell");
            Until(() => Said("恭喜获得10奥义") && Text(Panel + "labelHone") == "奥义:10");

            Click(Panel + " VisitController.OnClickAutoSell");
            Click(Panel + "AutoSellPanel/Quality/10503");
            Click(Panel + "AutoSellPanel UpanishadAutoSellController.OnClickDefine");
            // Comprehending by quality 10503 yields 20 more, so the total goes from 10 to 30 and
            // the bag is left empty.
            Until(() => Said("恭喜获得20奥义") && !Active(Panel + "AutoSellPanel"));
            Assert.Equal("奥义:30", Text(Panel + "labelHone"));
            Assert.False(Active(Bag + "00"));
        }

        [Fact]
        public void ResidualPagesAreExchangedForAnUpanishad()
        {
            string name = OpenUpanishad();
            const string Rows = Panel + "Exchange/ExchangeList/Exchange";
            // Row 01 needs captain level 30, and the player is only at level 20, so its exchange
            // is refused.
            Assert.Equal("船长等级达到30可进行兑换", Text(Rows + "01/labelCondition"));
            Click(Rows + "01 UpanishadExchangeObject.OnClickExchange");
            Assert.True(Said("船长等级不足."));
            Click(Rows + "00 UpanishadExchangeObject.OnClickExchange");
            Assert.True(Said("奥义残页不足."));

            // Twenty pages cover exactly two exchanges. Each exchange costs 10, so the loop runs
            // with left = 10 and then left = 0.
            Change(name, p => p.Role.Sys_User_Internals.sui_residual_page = 20, DataType.ResidualPage, 20);
            Until(() => Text(Panel + "Exchange/labelNum") == "20");
            // Each exchange's toast reuses the first one, gone by then, and is printed again.
            for (int left = 10; left >= 0; left -= 10)
            {
                // The check waits until the previous toast is gone before clicking again, so each
                // exchange's message is a fresh one.
                Until(() => !Active("UI Root/PopUpCamera/ShowMessage"));
                Click(Rows + "00 UpanishadExchangeObject.OnClickExchange");
                Until(() => Text(Panel + "Exchange/labelNum") == left.ToString());
            }
            // Output is read under its own lock. The test passes once exactly two success lines
            // have been printed, one per exchange.
            Until(() => { lock (Output) return Output.Count(l => l.EndsWith(" = 兑换成功")) == 2; });
        }
    }
}
