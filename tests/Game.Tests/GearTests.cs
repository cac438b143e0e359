/*
 * Drives the warehouse and crew screens by clicks and waits, then checks the gear rules through
 * labels, logged output and the client's role data. Each test starts a fresh game with a new
 * account through the harness, so every test begins with the same starting gear, coins and pack
 * sizes. OpenWarehouse adds the Home button press and waits for the equipment list. Changes a
 * normal flow would make on the server are made directly on the shared World under its lock,
 * followed by the push the server would send, and the test then waits for the client to show them.
 */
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
    // Gear on crew and the warehouse: equip, star up, upanishad level, browse, sell, buy slots.
    public class GearTests
    {
        const string Warehouse = "UI Root/WindowCamera/WarehousePanel/";
        const string MyBaby = "UI Root/WindowCamera/MyBabyPanel/";
        const string Pop = "UI Root/PopUpCamera/";
        /// <summary>
        /// Path of the details panel inside whichever window opens it; it is appended to both the
        /// warehouse and crew screen paths.
        /// </summary>
        const string Details = "ItemDetails/equipmentDetails/";

        /// <summary>
        /// Shared start for the warehouse tests: a fresh game, a new account, Home's warehouse
        /// button, then a wait until the equipment tab list is active.
        /// </summary>
        static void OpenWarehouse()
        {
            Start();
            EnterGame();
            Click("UI Root/UICamera/UI/Home/Buttons/305_Warehouse GameManager.OnClickButtomButtons");
            Until(() => Active(Warehouse + "Lists/Equipment"));
        }

        [Fact]
        public void CrewWearsAndTakesOffGearThroughTheChooser()
        {
            Start();
            EnterGame();
            Click("UI Root/UICamera/UI/Home/Buttons/302_MyBaby GameManager.OnClickButtomButtons");
            // Waiting for the 300 HP label means the crew screen has loaded its first member
            // before any slot is clicked; the later 400 and 300 checks are measured from it.
            Until(() => Text(MyBaby + "LabelBabyHP") == "生命:300");
            Click(MyBaby + "BabyEquipments/10802 MyBabyController.OnClickEquipment");
            // Helmet slot 10802 starts empty, so the chooser shows no current piece, and its first
            // candidate is of the helmet type.
            Assert.False(Active(Pop + "SelectEquipment/currEquipment"));
            Assert.Equal("头盔系", Text(Pop + "SelectEquipment/EquipmentList/Equipment00/LabelEquipmentType"));
            Click(Pop + "SelectEquipment/EquipmentList/Equipment00 SelectEquipmentObject.OnClickEquip");
            // A frame's time: the server's pushes arrive together, as on a device.
            Thread.Sleep(100);
            // Wearing the helmet raises the shown HP from 300 to 400 and the FC from 470 to 570,
            // and the chooser must also have closed.
            Until(() => Text(MyBaby + "LabelBabyHP") == "生命:400");
            Until(() => Text(MyBaby + "LabelBabyFC") == "570" && !Active(Pop + "SelectEquipment"));
            // The other member no longer has the helmet suggested for its slot.
            Click(MyBaby + "FormationBabys/Baby1");
            // A zero x scale on the slot's Hint is how the check reads the hint as hidden for the
            // second member once the helmet went to the first.
            Assert.Equal(0, Engine.Lookup(MyBaby + "BabyEquipments/10802/Hint", false).transform.localScale.x);
            // Back on the first member the slot now holds the helmet, so the details button reads
            // 更换 (change) instead of sell.
            Click(MyBaby + "FormationBabys/Baby0");

            Click(MyBaby + "BabyEquipments/10802 MyBabyController.OnClickEquipment");
            Assert.Equal("更换", Text(MyBaby + Details + "btnSell/Label"));
            Click(MyBaby + Details + "btnSell EquipmentDetails.OnClickChange");
            // Taking the piece off through the chooser's current row reverses both numbers, to 300
            // HP and 470 FC, and leaves the slot without its Equipment child.
            Click(Pop + "SelectEquipment/currEquipment SelectEquipmentObject.OnClickUnEquip");
            Thread.Sleep(100);
            Until(() => Text(MyBaby + "LabelBabyHP") == "生命:300");
            Until(() => Text(MyBaby + "LabelBabyFC") == "470" && !Active(MyBaby + "BabyEquipments/10802/Equipment"));

            // The worn weapon has no next star.
            Click(MyBaby + "BabyEquipments/10801 MyBabyController.OnClickEquipment");
            Click(MyBaby + Details + "btnUp EquipmentDetails.OnClickUp");
            Click(Pop + "EquipmentQualityUp EquipmentQualityUpController.OnClickQualityUp");
            // The refusal appears within the click's own frame, so it is asserted without a wait.
            Assert.True(Said("无法升星"));
        }

        [Fact]
        public void StarUpTakesTheMaterialsUntilTheyFallShort()
        {
            OpenWarehouse();
            Click(Warehouse + "Lists/Equipment/ParentList/Equipment00");
            Click(Warehouse + Details + "btnUp EquipmentDetails.OnClickUp");
            const string up = Pop + "EquipmentQualityUp/";
            // Before the first star-up it costs 100 coins out of the 10000 a new account holds.
            Assert.Equal("[ffffff]需要[21ee34]贝里[-]:100(当前拥有10000)\n[-]", Text(up + "LabelCondition"));
            Click(up + " EquipmentQualityUpController.OnClickQualityUp");
            Until(() => Said("升星成功!"));
            // After it, value and FC both read 150, and the next star needs 100000 while 10000 −
            // 100 = 9900 remain, so the second click is refused as short of materials at once.
            Until(() => Text(up + "LabelCurrAttribute/Value") == "150");
            Assert.Equal("150", Text(up + "LabelCurrAttribute/FC"));
            Assert.Equal("[ffffff]需要[21ee34]贝里[-]:100000(当前拥有9900)\n[-]", Text(up + "LabelCondition"));
            Click(up + " EquipmentQualityUpController.OnClickQualityUp");
            Assert.True(Said("材料不足"));
        }

        [Fact]
        public void UpanishadLevelsUpWithTheHoneValueOfAComprehendedOne()
        {
            OpenWarehouse();
            Click(Warehouse + "Tabs/Internal");
            const string up = Pop + "UpanishadLevelUp/";
            Click(Warehouse + "Lists/Internal/ParentList/Upanishad00");
            // For an upanishad the details button reads 升级 (level up) rather than offering a
            // star-up.
            Assert.Equal("升级", Text(Warehouse + Details + "btnUp/Label"));
            Click(Warehouse + Details + "btnUp EquipmentDetails.OnClickUp");
            // Upanishad00 needs 50 upanishad value and the player holds 0, so the first try is
            // refused.
            Assert.Equal("[ff0000]奥义  0/50", Text(up + "LabelCondition"));
            Click(up + " UpanishadLevelUpController.OnClickLevelUp");
            Assert.True(Said("材料不足"));
            Click(up + " UpanishadLevelUpController.OnClickClose");

            Click(Warehouse + "Lists/Internal/ParentList/Upanishad01");
            // Selling the second upanishad through the same btnSell used for gear is what yields
            // the 50 value.
            Click(Warehouse + Details + "btnSell");
            Until(() => Said("获得奥义50"));
            Click(Warehouse + "Lists/Internal/ParentList/Upanishad00");
            Click(Warehouse + Details + "btnUp EquipmentDetails.OnClickUp");
            // With 50 of 50 the same level-up now succeeds and the chosen piece shows Lv2.
            Click(up + " UpanishadLevelUpController.OnClickLevelUp");
            Until(() => Said("升级成功!"));
            Until(() => Text(up + "currEquipment/ItemName") == "[21ee34]生命奥义\nLv2");

            // The piece leaves role data (as a smelting takes it); the next gear push closes the window.
            Client.GameRoleData.RoleData.roleInfo.Sys_User_Equipments.RemoveAll(c => c.sue_id == UpanishadLevelUpController.mUserEquipment.sue_id);
            lock (World.Lock)
            {
                Servers.Player p = World.FindPlayer(Client.GameRoleData.RoleData.roleInfo.Sys_User.su_name);
                p.Push(ClientCommand.UpdateSysUserEquipment, new List<Sys_User_Equipment> { p.Role.Sys_User_Equipments[0] }, new List<Sys_User_Equipment_Extra_Attribute>());
            }
            Until(() => !Active(up.TrimEnd('/')));
        }

        [Fact]
        public void WarehouseTabsCountTheirPacksAndSortFilters()
        {
            OpenWarehouse();
            // A new account holds one piece in its 50-slot equipment pack and two in the upanishad
            // pack; the tabs are exclusive, so the equipment list hides while the other shows.
            Assert.Equal("1/50", Text(Warehouse + "Lists/Equipment/labelNum"));
            Click(Warehouse + "Tabs/Internal");
            Assert.Equal("2/50", Text(Warehouse + "Lists/Internal/labelNum"));
            Assert.False(Active(Warehouse + "Lists/Equipment"));
            Click(Warehouse + "Tabs/Equipment");
            Click(Warehouse + " WarehouseController.OnClickSort");
            // The sort panel's second button counts one helmet; picking the first filter closes
            // the panel and leaves the only piece out of the list.
            Assert.Equal("头盔*1", Text(Warehouse + "SortPanel/Top/Btn1"));
            Click(Warehouse + "SortPanel/Top/Btn0");
            Assert.False(Active(Warehouse + "SortPanel"));
            Assert.False(Active(Warehouse + "Lists/Equipment/ParentList/Equipment00"));
        }

        [Fact]
        public void SellingOnePieceOrAQualityPaysForIt()
        {
            Start();
            string name = EnterGame();
            // The crew screen's details, shown first, do not take the warehouse's sale reply too.
            Click("UI Root/UICamera/UI/Home/Buttons/302_MyBaby GameManager.OnClickButtomButtons");
            Until(() => Text(MyBaby + "LabelBabyHP") == "生命:300");
            // Opening slot 10801's details on the crew screen keeps that screen's details panel
            // around when switching to the warehouse; the single matching output line below checks
            // the sale reply is shown once only.
            Click(MyBaby + "BabyEquipments/10801 MyBabyController.OnClickEquipment");
            Click("UI Root/UICamera/UI/Buttons/305_Warehouse GameManager.OnClickButtomButtons");
            Until(() => Active(Warehouse + "Lists/Equipment"));
            Click(Warehouse + "Lists/Equipment/ParentList/Equipment00");
            Assert.Equal("卖出", Text(Warehouse + Details + "btnSell/Label"));
            Click(Warehouse + Details + "btnSell");
            Until(() => Said("获得贝里100"));
            lock (Output) Assert.Single(Output, l => l.EndsWith(" = 获得贝里100"));
            // The sold piece empties the equipment pack, 1/50 to 0/50, and the warehouse's details
            // panel closes.
            Assert.Equal("0/50", Text(Warehouse + "Lists/Equipment/labelNum"));
            Assert.False(Active(Warehouse + Details.TrimEnd('/')));

            // One of the two C-quality upanishads is at level 2 (as a level-up leaves it): the bulk sale keeps it.
            lock (World.Lock)
            {
                Servers.Player p = World.FindPlayer(name);
                // Piece id 4 is one of the new account's two C-quality upanishads; its server copy
                // is set to level 2 and be_id 4 and then pushed.
                Sys_User_Equipment levelled = p.Role.Sys_User_Equipments.Find(c => c.sue_id == 4);
                levelled.sue_level = 2;
                levelled.be_id = 4;
                p.Push(ClientCommand.UpdateSysUserEquipment, new List<Sys_User_Equipment> { levelled }, new List<Sys_User_Equipment_Extra_Attribute>());
            }
            Click(Warehouse + "Tabs/Internal");
            Click(Warehouse + " WarehouseController.OnClickSell");
            // The bulk-sale button still counts two C-quality upanishads, but the sale takes only
            // the level-1 one: it pays 50 and the pack drops from 2/50 to 1/50.
            Assert.Equal("C级奥义*2", Text(Warehouse + "BatchSellPanel/Btn1/Label"));
            Click(Warehouse + "BatchSellPanel/Btn1");
            Until(() => Said("获得50奥义"));
            Assert.Equal("1/50", Text(Warehouse + "Lists/Internal/labelNum"));
            Assert.False(Active(Warehouse + "BatchSellPanel"));
        }

        [Fact]
        public void BuyingSlotsAsksFirstAndStopsWhenFullOrShortOfMoney()
        {
            OpenWarehouse();
            Click(Warehouse + " WarehouseController.OnClickAdd");
            // The prompt asks for 100 coins for 5 more slots and says one purchase remains; after
            // it the pack reads 1/55 and a further add is refused as full.
            Assert.Equal("[f8e8cc]是否花费 [fced04]100贝里[-] 增加装备仓库 [fcbb4b]5[-] 格?\n\n您还可以购买 [fcbb4b]1[-] 次[-]", Text("UI Root/PopUpCamera/PopUp/PopUpLabel"));
            Click("UI Root/PopUpCamera/PopUp PopUpController.OnClickOK");
            Until(() => Said("购买成功"));
            Assert.Equal("1/55", Text(Warehouse + "Lists/Equipment/labelNum"));
            Click(Warehouse + " WarehouseController.OnClickAdd");
            Assert.True(Said("该仓库已开满."));

            Click(Warehouse + "Tabs/Baby");
            // With the coins left after the first purchase, confirming the crew pack's purchase is
            // refused for money.
            Click(Warehouse + " WarehouseController.OnClickAdd");
            Click("UI Root/PopUpCamera/PopUp PopUpController.OnClickOK");
            Assert.True(Said("贝里不足."));

            // With the coins, the reply comes after the player has left for the crew screen.
            lock (World.Lock)
                World.FindPlayer(Client.GameRoleData.RoleData.roleInfo.Sys_User.su_name).Give(new List<ItemValue> { new ItemValue { nType = (int)DataType.Coin, nValue = 100000 } });
            // Waiting for the client's own coin value makes sure the next purchase is checked
            // against the new balance.
            Until(() => Client.GameRoleData.RoleData.roleInfo.Sys_User.su_coin >= 100000);
            Click(Warehouse + " WarehouseController.OnClickAdd");
            // Confirming and leaving while holding the World lock is how the test makes the reply
            // arrive after the warehouse has closed.
            lock (World.Lock)
            {
                Click("UI Root/PopUpCamera/PopUp PopUpController.OnClickOK");
                Click("UI Root/UICamera/UI/Buttons/302_MyBaby GameManager.OnClickButtomButtons");
                Assert.False(Active(Warehouse.TrimEnd('/')));
            }
            // The crew pack reaching 55 slots shows the late reply was applied, and no logged
            // error may come from BuyPackCount while handling it.
            Until(() => Client.GameRoleData.RoleData.roleInfo.Sys_User_Packs.Find(c => c.sup_type == (int)GameItemType.Baby).sup_num == 55);
            Assert.DoesNotContain(Engine.Errors, e => e.StackTrace.Contains("BuyPackCount"));
        }
    }
}
