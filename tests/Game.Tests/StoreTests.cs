/*
 * End-to-end tests drive the store and smelting windows. Each test opens a window from its Home
 * button, clicks items and handlers by path, and reads coin, gem and purchase-state labels.
 * Server-side cases are set up by changing player state under World.Lock and pushing a client
 * command. Pack size is the exception: it is changed on the client's own copy of role data.
 * Messages asserted right after a click are shown by the click itself, while results that need the
 * server's reply are awaited with Until.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer.BaseModel;
using GameServer.IService;
using GameServer.ShareModel;
using Xunit;
using static Game.Tests.Harness;

namespace Game.Tests
{
    // The store and smelting windows, from their buttons through the stand-in server and back.
    public class StoreTests
    {
        const string Buttons = "UI Root/UICamera/UI/Home/Buttons/";
        const string Store = "UI Root/WindowCamera/StorePanel";
        const string Smelting = "UI Root/WindowCamera/SmeltingPanel";
        /// <summary>
        /// Buy0 is the first item's buy button, whose label switches between the buy and bought
        /// texts.
        /// </summary>
        const string Buy0 = Store + "/ItemList/Item00/BtnBuy";

        /// <summary>
        /// Clicks a Home center button and returns only once the given panel is active.
        /// </summary>
        static void Open(string button, string panel)
        {
            Click(Buttons + button + " GameManager.OnClickCenterButtons");
            Until(() => Active(panel));
        }

        /// <summary>
        /// Builds the reward message with Item.GetItemName for the given type, id and count, so it
        /// matches the shown item name.
        /// </summary>
        static bool Got(int type, int id, int n)
        {
            return Said("恭喜获得" + Item.GetItemName(new ItemValue { nType = type, nItemID = id, nValue = n }, true, true));
        }

        [Fact]
        public void StoreSellsOneItemOrAll()
        {
            Start();
            string name = EnterGame();
            Open("102_Store", Store);
            // Item00 costs 1000 coins, only two items are listed, and the money tree part is
            // hidden on this tab.
            Assert.Equal("1000", Text(Store + "/ItemList/Item00/labelPrice"));
            Assert.False(Active(Store + "/MoneyTree"));
            Assert.False(Active(Store + "/ItemList/Item02"));

            Click(Store + "/ItemList/Item00 StoreItemObject.OnClickBuy");
            // Buying takes 1000 of the 10000 coins and marks the button as bought.
            Until(() => Text(Buy0) == "已购买" && Text(Store + "/labelMoney") == "贝里:9000" && Got((int)GameItemType.Item, 1, 1));
            Click(Store + "/ItemList/Item00 StoreItemObject.OnClickBuy");
            // Each item sells once, and the second attempt is refused immediately.
            Assert.True(Said("购买次数不足."));

            // The gems spent elsewhere, then a full item pack.
            lock (World.Lock)
            {
                // Gems are zeroed on the server and pushed so that the client's gem label follows.
                World.FindPlayer(name).Role.Sys_User.su_gold = 0;
                World.FindPlayer(name).Push(ClientCommand.UpdateSysUserDataValue, DataType.Gold, new List<long> { 0 });
            }
            Until(() => Text(Store + "/labelIngot") == "宝石:0");
            // Buy-all with no gems is refused immediately.
            Click(Store + " StoreController.OnClickBuyAll");
            Assert.True(Said("宝石不足."));
            lock (World.Lock)
                World.FindPlayer(name).Give(new List<ItemValue> { new ItemValue { nType = (int)DataType.Gold, nValue = 100 } });
            Until(() => Text(Store + "/labelIngot") == "宝石:100");
            // Pack size is changed only on the client's copy, so the full-pack refusal comes
            // before any request; it is restored to 50 before the real purchase.
            Client.GameRoleData.RoleData.roleInfo.Sys_User_Packs.Find(c => c.sup_type == (int)GameItemType.Item).sup_num = 2;
            Click(Store + "/ItemList/Item01 StoreItemObject.OnClickBuy");
            Assert.True(Said("仓库已满."));
            Client.GameRoleData.RoleData.roleInfo.Sys_User_Packs.Find(c => c.sup_type == (int)GameItemType.Item).sup_num = 50;

            // Buy-all buys only the unbought Item01, which costs 50 of the 100 gems.
            Click(Store + " StoreController.OnClickBuyAll");
            Until(() => Text(Store + "/ItemList/Item01/BtnBuy") == "已购买" && Text(Store + "/labelIngot") == "宝石:50" && Got((int)GameItemType.Item, 2, 1));
        }

        [Fact]
        public void StoreRefreshesForGemsAndOnTheServersTimer()
        {
            Start();
            string name = EnterGame();
            Open("102_Store", Store);
            // The item-store tab is selected before its refresh countdown is read.
            Click(Store + " StoreController.OnCheckItemStore");
            // Restocked at login, the store counts down to the next timer time.
            Assert.NotEqual("00:00:00", Text(Store + "/RefreshTime"));
            // So it does when the restock is recorded at a timer time itself.
            DateTime last = World.Data.BaseData.Base_Timers.Max(t => Servers.World.LastTime(t.bt_time, DateTime.Now));
            lock (World.Lock)
            {
                // The record for ItemStoreID is given that time and pushed, and the wait confirms
                // the client holds it before the countdown is read again.
                var s = World.FindPlayer(name).Role.Sys_User_Store.Find(c => c.bs_id == StoreController.ItemStoreID);
                s.sus_refresh_time = last;
                World.FindPlayer(name).Push(ClientCommand.UpdateSysUserStore, new List<GameServer.Model.Sys_User_Store> { s });
            }
            Until(() => Client.GameRoleData.RoleData.roleInfo.Sys_User_Store.Exists(c => c.sus_refresh_time == last));
            Assert.NotEqual("00:00:00", Text(Store + "/RefreshTime"));
            Click(Store + "/ItemList/Item00 StoreItemObject.OnClickBuy");
            Until(() => Text(Buy0) == "已购买");

            Click(Store + " StoreController.OnClickRefresh");
            // A paid refresh resets the bought item and costs 20 gems, 100 → 80.
            Until(() => Text(Buy0) == "购买" && Text(Store + "/labelIngot") == "宝石:80");
            Assert.NotEqual("00:00:00", Text(Store + "/RefreshTime"));

            Click(Store + "/ItemList/Item00 StoreItemObject.OnClickBuy");
            Until(() => Text(Buy0) == "已购买");
            // A timer time that comes within a second: the server tells the client, which asks for the refresh.
            Base_Timer soon = new Base_Timer { bt_time = DateTime.Now.AddSeconds(1).ToString("HH:mm:ss") };
            lock (World.Lock)
                World.Data.BaseData.Base_Timers.Add(soon);
            Until(() => Text(Buy0) == "购买", 10000);
            lock (World.Lock)
                World.Data.BaseData.Base_Timers.Remove(soon);
            // The timer refresh leaves gems at 80, so it cost nothing.
            Assert.Equal("宝石:80", Text(Store + "/labelIngot"));
        }

        [Fact]
        public void MoneyTreeSellsCoinsForGems()
        {
            Start();
            EnterGame();
            Open("102_Store", Store);
            Click(Store + "/Tabs/MoneyTree");
            Assert.False(Active(Store + "/ItemList"));
            // The buy-count label is MoneyTreeText filled with 1, the purchases available.
            Assert.Equal(string.Format(StoreController.MoneyTreeText, 1), Text(Store + "/MoneyTree/labelBuyCount"));
            Assert.Equal("10", Text(Store + "/MoneyTree/labelPrice"));

            // One purchase trades 10 gems for 1000 coins (100 → 90 gems, 10000 → 11000 coins),
            // after which the count is 0 and the buy button hides.
            Click(Store + "/MoneyTree/BtnBuy StoreController.OnClickBuyMoneyTree");
            Until(() => Said("购买成功"));
            Assert.Equal("贝里:11000", Text(Store + "/labelMoney"));
            Assert.Equal("宝石:90", Text(Store + "/labelIngot"));
            Assert.Equal(string.Format(StoreController.MoneyTreeText, 0), Text(Store + "/MoneyTree/labelBuyCount"));
            Assert.False(Active(Store + "/MoneyTree/BtnBuy"));
        }

        [Fact]
        public void SmeltedEquipmentPaysForTheForge()
        {
            Start();
            EnterGame();
            Open("101_Smelting", Smelting);
            // Smelting with nothing selected is refused immediately.
            Click(Smelting + " SmeltingController.OnClickSmelting");
            Assert.True(Said("请放入装备"));
            Click(Smelting + "/ItemList/Item00 SmeltingController.OpenSelectItemPanel");
            // The picker allows up to six selections, and choosing one shows 1/6.
            Assert.Equal("已选择:0/6", Text(Smelting + "/SelectItemPanel/Label"));
            Click(Smelting + "/SelectItemPanel/ItemList/Item00");
            Assert.Equal("已选择:1/6", Text(Smelting + "/SelectItemPanel/Label"));
            Click(Smelting + "/SelectItemPanel SelectItemController.OnClickDefine");
            Click(Smelting + " SmeltingController.OnClickSmelting");
            // Smelting the single selected piece gives 10 fusion value.
            Until(() => Text(Smelting + "/labelFusionValue") == "10" && Got((int)DataType.FushionValue, 0, 10));
            // The smelted equipment is gone from the picker.
            Click(Smelting + "/ItemList/Item00 SmeltingController.OpenSelectItemPanel");
            Assert.False(Active(Smelting + "/SelectItemPanel/ItemList/Item00"));
            Click(Smelting + "/SelectItemPanel SelectItemController.OnClickClose");

            string forge = Smelting + "/ForgePanel";
            Click(Smelting + "/BtnForge SmeltingController.OnClickForge");
            // The forge first offers the wooden sword, and forging it spends the fusion value and
            // moves on to the next equipment.
            Assert.Equal("木剑", Text(forge + "/EquipmentName"));
            Click(forge + " ForgeController.OnClickForge");
            Until(() => Text(forge + "/EquipmentName") == "皮帽" && Got((int)GameItemType.Equipment, 1, 1));
            Click(forge + " ForgeController.OnClickForge");
            // With the 10 fusion value spent, a second forge is refused immediately.
            Assert.True(Said("熔炼值不足"));
            // A refresh returns the forge to the first equipment for 10 gems, 100 → 90.
            Click(forge + " ForgeController.OnClickRefresh");
            Until(() => Text(forge + "/EquipmentName") == "木剑" && Text("UI Root/UICamera/UI/Home/PlayerIngot") == "90");
        }

        [Fact]
        public void SmeltedCrewBuysCrewInTheExchange()
        {
            Start();
            EnterGame();
            Open("101_Smelting", Smelting);
            // Toggle2 switches to crew smelting and relabels the forge button as the exchange.
            Click(Smelting + "/Toggle2 SmeltingController.OnClickCheck");
            Assert.Equal("兑换", Text(Smelting + "/BtnForge/Label"));
            Click(Smelting + " SmeltingController.OnClickSmelting");
            Assert.True(Said("请放入船员"));
            // Auto-add fills the selection with crew, and smelting them gives 10 blue value.
            Click(Smelting + " SmeltingController.OnClickAutoAdd");
            Click(Smelting + " SmeltingController.OnClickSmelting");
            Until(() => Text(Smelting + "/LabelLanseValue") == "10");

            string shop = Smelting + "/BabyExchange";
            Click(Smelting + "/BtnForge SmeltingController.OnClickForge");
            Assert.Equal("10", Text(shop + "/LanseHunshi"));
            // The crew costs all 10 blue and can be bought only once.
            Click(shop + "/ItemList/Item00 StoreItemObject.OnClickBuy");
            Until(() => Text(shop + "/ItemList/Item00/BtnBuy") == "已购买" && Text(shop + "/LanseHunshi") == "0" && Got((int)GameItemType.Baby, 1, 1));
            Click(shop + "/ItemList/Item00 StoreItemObject.OnClickBuy");
            Assert.True(Said("购买次数不足."));

            Click(shop + " BabyExchangeController.OnClickRefresh");
            Until(() => Text(shop + "/ItemList/Item00/BtnBuy") == "购买");
            // After a refresh, the next refresh time shown is either 09:00 or 21:00.
            Assert.Matches("^下次刷新时间:(09|21):00:00$", Text(shop + "/RefreshTime"));
            Click(shop + "/ItemList/Item00 StoreItemObject.OnClickBuy");
            // With 0 blue left, buying the restocked crew is refused.
            Until(() => Said("蓝色魂石不足."));
        }
    }
}
