/*
 * Drives the crew screens of the game client and checks their labels, popups and the matching
 * server records. Most tests start from OpenMyBaby, which opens the line-up on its first member
 * and returns the account name. Tests use that name to reach the server-side player under
 * World.Lock, where they push level changes, hand out items with Give, or set coins and level
 * through the harness helpers. Each server change is awaited on the client with Until before the
 * screen is checked again.
 */
using System.Collections.Generic;
using GameServer.IService;
using GameServer.ShareModel;
using UnityEngine;
using Xunit;
using static Game.Tests.Harness;

namespace Game.Tests
{
    // The crew: recruit, line-up, formation, help-fight, level up, rank up, training, lock, details.
    public class CrewTests
    {
        /// <summary>
        /// Path prefixes, each ending in a slash so child names append directly.
        /// </summary>
        const string Home = "UI Root/UICamera/UI/Home/";
        const string MyBaby = "UI Root/WindowCamera/MyBabyPanel/";
        const string Pop = "UI Root/PopUpCamera/";

        // Enters the game and opens the line-up on its first crew member; returns the account's name.
        static string OpenMyBaby()
        {
            Start();
            string name = EnterGame();
            Click(Home + "Buttons/302_MyBaby GameManager.OnClickButtomButtons");
            // Waiting for the first member's name ensures the panel is filled before any test
            // reads it.
            Until(() => Text(MyBaby + "LabelBabyName") == "见习水手");
            return name;
        }

        [Fact]
        public void RecruitDrawsOneFreeThenTenAndPreviewsThePool()
        {
            Start();
            EnterGame();
            const string get = "UI Root/WindowCamera/GetBabyPanel/";
            Click(Home + "Buttons/103_GetBaby GameManager.OnClickCenterButtons");
            // The single draw on Enlist02 is free at first.
            Until(() => Text(get + "EnlistParent/Enlist02/PriceLabel") == "免费");
            Assert.Equal("宝石:100", Text(get + "labelIngot"));
            Click(get + "EnlistParent/Enlist02 EnlistObject.OnClickEnlist");
            // The drawn card shows the new member's HP.
            Until(() => Text(get + "AnimationPanel/Single/BabyCardObject/labelHP") == "300");
            // Once the free draw is used, the same draw costs 10.
            Assert.Equal("10", Text(get + "EnlistParent/Enlist02/PriceLabel"));
            Click(get + "AnimationPanel GetBabyController.OnClickAnimation");
            Click(get + "EnlistParent/Enlist03 EnlistObject.OnClickEnlist");
            // The ten-draw takes the gems from 100 to 10, so it costs 90.
            Until(() => Text(get + "labelIngot") == "宝石:10");
            // Baby09 is the tenth card, so its being shown means the whole ten-draw has been laid
            // out.
            Until(() => Active(get + "AnimationPanel/Ten/Baby09"));
            Assert.EndsWith("航海士", Text(get + "AnimationPanel/Ten/Baby09/ItemName"));

            Click(get + "BtnPreview GetBabyController.OnClickPreview");
            Click(get + "PreviewPanel/Tab1 GetBabyController.OnCheck1");
            // Tab1 of the preview lists a different pool, whose first entry is a cook.
            Assert.EndsWith("厨师", Text(get + "PreviewPanel/List/Baby01/ItemName"));
        }

        [Fact]
        public void LineUpShowsTheCrewAndTheirStats()
        {
            string name = OpenMyBaby();
            Assert.Equal("Lv1", Text(MyBaby + "LabelBabyLevel"));
            Assert.Equal("定位:攻击", Text(MyBaby + "LabelType"));
            Assert.Equal("生命:300", Text(MyBaby + "LabelBabyHP"));
            // The third formation slot stays locked until level 5.
            Assert.Equal("5级解锁", Text(MyBaby + "FormationBabys/Baby3/Locked/LabelValue"));
            Click(MyBaby + "FormationBabys/Baby1");
            Assert.Equal("航海士", Text(MyBaby + "LabelBabyName"));
            // The second member has 350 HP, against 300 for the first.
            Assert.Equal("生命:350", Text(MyBaby + "LabelBabyHP"));

            // Reopened on the second member after it gained a level while the line-up was closed.
            Click("UI Root/UICamera/UI/Buttons/303_Venture GameManager.OnClickButtomButtons");
            lock (World.Lock)
                World.FindPlayer(name).Push(ClientCommand.UpdateSysUserDataValue, DataType.BabyExp, new List<long> { 2, 0, 2 });
            Until(() => Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Find(c => c.sub_id == 2).sub_level == 2);
            Click("UI Root/UICamera/UI/Buttons/302_MyBaby GameManager.OnClickButtomButtons");
            Assert.Equal("Lv2", Text(MyBaby + "LabelBabyLevel"));
        }

        [Fact]
        public void FormationFieldsAPickedMemberUntilFull()
        {
            OpenMyBaby();
            const string form = MyBaby + "OtherFunction/Formation/";
            // Clicking the empty third slot opens the formation panel with two of three places
            // filled.
            Click(MyBaby + "FormationBabys/Baby2 MyBabyController.OnClickBaby");
            Until(() => Text(form + "LabelBabyCount") == "2/3");
            Assert.Equal("5级上阵人数+1", Text(form + "LabelDesc"));
            Click(form + "BtnClose FormationController.OnClickClose");
            Click(MyBaby + "Background/Buttons/BtnFormation MyBabyController.OnClickFormation");
            Assert.True(Active(form.TrimEnd('/')));
            // Reopening through the button leaves one panel under OtherFunction, not a second
            // copy.
            Assert.Equal(1, Engine.Lookup(MyBaby + "OtherFunction", false).transform.childCount);

            // 4096 is a slot in the formation list, and clicking it opens the member picker.
            Click(form + "BabyList/4096");
            Until(() => Active(Pop + "SelectBaby"));
            // Filters the picker to quality 10502.
            Click(Pop + "SelectBaby/UIToggles/10502 SelectBabyController.OnClickCheckQuality");
            Assert.EndsWith("厨师", Text(Pop + "SelectBaby/BabyList/Baby00/LabelName"));
            Assert.Equal("525", Text(Pop + "SelectBaby/BabyList/Baby00/LabelFC"));
            Click(Pop + "SelectBaby/BabyList/Baby00 SelectBabyObject.OnClickChange");
            // Fielding the cook fills the formation to 3/3 and closes the picker.
            Until(() => Text(form + "LabelBabyCount") == "3/3");
            Assert.False(Active(Pop + "SelectBaby"));
            Click(form + "BabyList/8192");
            // With 3/3 filled, another slot gives the full-formation message.
            Assert.True(Said("阵型已满"));
            // Reopened on the same quality, the list no longer offers the member just fielded.
            Click(form + "BabyList/4096");
            Until(() => Active(Pop + "SelectBaby"));
            Assert.False(Active(Pop + "SelectBaby/BabyList/Baby00"));
            Click(form + "BtnClose FormationController.OnClickClose");
            // The fielded cook now shows in the line-up's third slot.
            Assert.EndsWith("厨师", Text(MyBaby + "FormationBabys/Baby2/Baby/ItemName"));
        }

        [Fact]
        public void HelpFightOpensAtLevel15AndFieldsASupport()
        {
            Start();
            string name = EnterGame();
            Click(Home + "Buttons/304_HelpFight GameManager.OnClickButtomButtons");
            // Below level 15 the button only gives a message. Level then raises the account to 15.
            Assert.True(Said("该功能15级开放"));
            Level(name, 15);

            const string help = "UI Root/WindowCamera/HelpFightPanel/";
            const string details = help + "OtherFunction/HelpFightDetails/";
            Click(Home + "Buttons/304_HelpFight GameManager.OnClickButtomButtons");
            // The second support slot needs level 20.
            Until(() => Text(help + "FormationBabys/Baby1/Locked/LabelValue") == "20级解锁");
            Click(help + "FormationBabys/Baby0 MyBabyController.OnClickBaby");
            // The support rate shown is 50%.
            Until(() => Text(details + "LabelRate") == "50%");
            Click(details + "BabyList/Baby0 HelpFightDetailsController.OnClickBaby");
            Click(Pop + "SelectBaby/BabyList/Baby00 SelectBabyObject.OnClickChange");
            Until(() => Text(details + "Attribute0/Value") == "400");
            // The added 200 is half of the 400, in line with the 50% rate.
            Assert.Equal("200", Text(details + "Attribute0/Add"));
        }

        [Fact]
        public void LevelUpUsesExperienceItems()
        {
            string name = OpenMyBaby();
            const string up = Pop + "BabyLevelUp/";
            Click(MyBaby + "Background/Buttons/BtnLevelUp MyBabyController.OnClickLevelUp");
            // Level 2 needs 100 experience.
            Until(() => Text(up + "LabelDeltaExp") == "100");
            Click(up + "ItemList/1");
            // Five of item 1 are held.
            Assert.Equal("剩余:5", Text(up + "ItemList/1/LabelCount"));
            Click(up + "Btn10 BabyLevelUpController.OnClickLevelUp");
            // Ten uses fail with only five items.
            Assert.True(Said("道具不足"));
            Click(up + "Btn1 BabyLevelUpController.OnClickLevelUp");
            Until(() => Said("船员升级!"));
            Assert.Equal("Lv2", Text(up + "LabelLevel1"));
            // Level 2 raises the HP from 300 to 330.
            Assert.Equal("生命: 330", Text(up + "LabelHP"));
            Click(up + "Btn1 BabyLevelUpController.OnClickLevelUp");
            Until(() => Said("使用成功，船员经验增加"));
            // Two items used, so 5 becomes 3.
            Assert.Equal("剩余:3", Text(up + "ItemList/1/LabelCount"));

            lock (World.Lock)
                World.FindPlayer(name).Push(ClientCommand.UpdateSysUserDataValue, DataType.BabyExp, new List<long> { 1, 0, 11 });
            Until(() => Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Find(c => c.sub_id == 1).sub_level == 11);
            Click(up + "Btn1 BabyLevelUpController.OnClickLevelUp");
            Assert.True(Said("船员等级不能超过船队等级10级"));
        }

        [Fact]
        public void RankUpRaisesStarThenQuality()
        {
            string name = OpenMyBaby();
            const string q = Pop + "BabyQualityUp/";
            const string btn = q + "BtnQualityUp BabyQualityUpController.OnClickQualityUp";
            Click(MyBaby + "Background/Buttons/BtnQualityUp MyBabyController.OnClickQualityUp");
            // Rank-up requires level 1, so the first member qualifies for that rule.
            Until(() => Text(q + "LabelNeedLevel") == "进阶要求等级：1");
            Click(btn);
            // Without the item, the first attempt fails.
            Assert.True(Said("道具不足."));
            lock (World.Lock)
                World.FindPlayer(name).Give(new List<ItemValue> { new ItemValue { nType = (int)GameItemType.Item, nItemID = 3, nValue = 2 } });
            // The label reads held over needed: 2 items against 1.
            Until(() => Text(q + "ItemList/Item0/Label") == "(2/1)");
            Coins(name, 500);
            Click(btn);
            // With the items in hand, 500 coins are still too few.
            Assert.True(Said("贝里不足."));
            Coins(name, 10000);
            Click(btn);
            // The first successful rank-up adds a star.
            Until(() => Said("船员星级增加."));
            Click(btn);
            // The next one raises the quality to C.
            Until(() => Said("船员升阶!船员升到了C级品质"));
            Click(btn);
            // The next attempt is refused.
            Assert.True(Said("不能进阶."));

            Click(q + "BtnClose BabyQualityUpController.OnClickClose");
            Click(MyBaby + "FormationBabys/Baby1");
            Click(MyBaby + "Background/Buttons/BtnQualityUp MyBabyController.OnClickQualityUp");
            Click(btn);
            // The second member is level 1, so it is refused for needing level 2.
            Assert.True(Said("船员2级可进阶."));
        }

        [Fact]
        public void TrainingPreviewsThenSavesUpToTheCap()
        {
            string name = OpenMyBaby();
            const string c = Pop + "BabyCulture/";
            Click(MyBaby + "Background/Buttons/BtnCulture MyBabyController.OnClickCulture");
            // The training screen shows 4.
            Until(() => Text(c + "LabelCultureLimit") == "4");
            Click(c + "toggles0");
            Click(c + "CultureBtn/Btn10 BabyCultureController.OnClickCulture");
            // Ten trainings fail for lack of fruit.
            Assert.True(Said("培养果实不足."));
            // With the fruits, ten trainings would pass the cap: the server refuses them.
            lock (World.Lock)
                World.FindPlayer(name).Give(new List<ItemValue> { new ItemValue { nType = (int)GameItemType.Item, nItemID = 2, nValue = 9 } });
            // 12 fruits after 9 were given means 3 were held before.
            Until(() => Text(c + "LabelItemNum") == "12");
            Click(c + "CultureBtn/Btn10 BabyCultureController.OnClickCulture");
            Until(() => Said("已达培养上限."));
            // The refused ten opens no save panel.
            Assert.False(Active(c + "SavePanel"));
            Click(c + "CultureBtn/Btn1 BabyCultureController.OnClickCulture");
            Until(() => Active(c + "SavePanel"));
            // A single training only previews its gain until saved.
            Assert.Equal("+1", Text(c + "LabelHP/ExtraValue"));
            Click(c + "SavePanel/BtnSave BabyCultureController.OnClickSave");
            Until(() => Said("保存成功."));
            // Saving adds the previewed 1 HP to 300 and spends one fruit, 12 to 11.
            Assert.Equal("301", Text(c + "LabelHP/CurrValue"));
            Assert.Equal("11", Text(c + "LabelItemNum"));
            // Cleared so that Said can only match the cap message from the click below, not the
            // earlier one.
            lock (Output) Output.Clear();
            Click(c + "CultureBtn/Btn1 BabyCultureController.OnClickCulture");
            Assert.True(Said("已达培养上限."));
        }

        [Fact]
        public void LockTogglesTheCrewMemberOnTheServer()
        {
            string name = OpenMyBaby();
            const string lockBtn = MyBaby + "ItemDetails/babyDetails/Buttons/BtnLock";
            Click(MyBaby + "Background/Buttons/BtnDetail MyBabyController.OnClickDetail");
            Assert.Equal("锁定", Text(lockBtn + "/Label"));
            Click(lockBtn + " BabyDetails.OnClickLock");
            // The label flips at once on the client, while the server flag is awaited separately
            // under World.Lock.
            Assert.Equal("解锁", Text(lockBtn + "/Label"));
            // Sys_User_Babys[0] is the first member, the one whose details are open.
            Until(() => { lock (World.Lock) return World.FindPlayer(name).Role.Sys_User_Babys[0].sub_is_lock == 1; });
            Click(lockBtn + " BabyDetails.OnClickLock");
            Assert.Equal("锁定", Text(lockBtn + "/Label"));
            Until(() => { lock (World.Lock) return World.FindPlayer(name).Role.Sys_User_Babys[0].sub_is_lock == 0; });
        }

        [Fact]
        public void DetailsShowTheCrewMemberAndItsGear()
        {
            OpenMyBaby();
            const string d = MyBaby + "ItemDetails/";
            Click(MyBaby + "Background/Buttons/BtnDetail MyBabyController.OnClickDetail");
            // The name carries a white color code and the member's role in brackets.
            Assert.Equal("[ffffff]见习水手(攻击)", Text(d + "babyDetails/LabelName"));
            Assert.Equal("攻击:60", Text(d + "babyDetails/LabelATC"));
            Assert.Equal("重击", Text(d + "babyDetails/LabelSkillName"));
            Click(MyBaby + "BabyEquipments/10801 MyBabyController.OnClickEquipment");
            Assert.Equal("装备详情", Text(d + "equipmentDetails/LabelTitle"));
            // An equipment slot that is filled opens details with a change button.
            Assert.Equal("更换", Text(d + "equipmentDetails/btnSell/Label"));
        }
    }
}
