/*
 * Checks the Home screen after a new game is entered: its status labels, their updates from server
 * pushes, and the level gate on a window button.
 */
using System.Collections.Generic;
using GameServer.ShareModel;
using GameServer.Service.Fight.RoleDatas;
using Xunit;
using static Game.Tests.Harness;

namespace Game.Tests
{
    // The Home screen: the player's status, the buttons that open windows, the level gates and the pushes.
    public class MainScreenTests
    {
        const string Home = "UI Root/UICamera/UI/Home/";

        [Fact]
        public void HomeShowsThePlayerAndFollowsPushes()
        {
            Start();
            string name = EnterGame();
            // The FC the client computes from its crew, equipment and fates, shown once its count-up ends.
            int fc = new UserData(Client.GameRoleData.RoleData.roleInfo).sys_user.su_FC;
            Assert.True(fc > 0);
            Until(() => Text(Home + "PlayerFC") == fc.ToString());
            Assert.Equal("10000", Text(Home + "PlayerMoney"));
            Assert.Equal("100", Text(Home + "PlayerIngot"));
            Assert.Equal("等级:1", Text(Home + "PlayerLevel"));
            Assert.Equal("0/100", Text(Home + "PlayerExp"));

            lock (World.Lock)
                World.FindPlayer(name).Give(new List<ItemValue> { new ItemValue { nType = (int)DataType.Coin, nValue = 500 }, new ItemValue { nType = (int)DataType.Gold, nValue = 5 } });
            Until(() => Text(Home + "PlayerMoney") == "10500" && Text(Home + "PlayerIngot") == "105");
        }

        [Fact]
        public void ButtonsOpenTheirWindowOnlyFromTheirLevel()
        {
            Start();
            EnterGame();

            // The Fighting window opens from level 10, so at level 1 the click only shows the
            // message and the window stays closed.
            Click(Home + "Buttons/104_Fighting GameManager.OnClickCenterButtons");
            Assert.True(Said("该功能10级开放"));
            Assert.False(Active("UI Root/WindowCamera/FightingPanel"));

            Click(Home + "Buttons/302_MyBaby GameManager.OnClickButtomButtons");
            Until(() => Active("UI Root/WindowCamera/MyBabyPanel"));
            // Opening the crew window hides Home.
            Assert.False(Active(Home.TrimEnd('/')));
        }
    }
}
