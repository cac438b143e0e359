/*
 * Runs the Login scene end to end: the base-data download and its cache, registration and login
 * checks, entering from a chosen server, the channel SDK path and recovery from a dropped
 * connection. Start gives each test a fresh data folder while Restart keeps it, which is what
 * separates a first start from a later one. Where a test changes shared state, such as the World's
 * packed tables, the ANDROID_PACKAGE variable or a server port, it puts the value back before
 * ending, because the servers and static client fields outlive a single test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using GameServer.ShareModel;
using UnityEngine;
using Xunit;
using static Game.Tests.Harness;

namespace Game.Tests
{
    // The Login scene: start-up, account, sign-in, server choice and entering the game.
    public class LoginTests
    {
        [Fact]
        public void FirstStartDownloadsTheTablesAndTheNextStartReadsTheCache()
        {
            Start();
            Assert.True(Said("正在更新文件..."));
            // The first start writes the downloaded tables to TTGL_BaseData.data in the new data
            // folder and loads the level-up table from them.
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "TTGL_BaseData.data")));
            Assert.NotEmpty(Client.GameBaseData.BaseDatas.Base_User_Level_Ups);
            Assert.Equal("进入游戏...", Text("SceneController/LoadTip"));
            Assert.Equal("本地服", Text("SceneController/lastServerName"));

            // Clearing the static tables makes the second start load them again, and it must do so
            // from the cached file, without the update message.
            Client.GameBaseData.baseDatas = null;
            Restart();
            Assert.True(Said("读取配置文件..."));
            Assert.False(Said("正在更新文件..."));
            Assert.NotNull(Client.GameBaseData.BaseDatas);

            // Without the cached file, a failed download stops there.
            File.Delete(Path.Combine(Application.persistentDataPath, "TTGL_BaseData.data"));
            Client.GameBaseData.baseDatas = null;
            // PackedBaseData is read and cleared through reflection so the server has no tables to
            // send; the finally block restores them for the tests that follow on the same World.
            FieldInfo packed = typeof(Servers.World).GetField("PackedBaseData");
            object tables = packed.GetValue(World);
            packed.SetValue(World, null);
            try
            {
                Restart(() => Said("更新失败!"));
                // Sixty frames without the enter-game tip show the scene stays at the failure
                // instead of moving on.
                Assert.False(Engine.RunUntil(() => Said("进入游戏..."), 60));
                Assert.Equal("更新失败!", Text("SceneController/LoadTip"));
            }
            finally
            {
                packed.SetValue(World, tables);
            }
        }

        [Fact]
        public void RegisterRefusesBadInputAndTakenNames()
        {
            Start();
            Click("SceneController LoginScript.OpenRegistPanel");
            Assert.True(Active("SceneController/RegistPanel"));
            // Three characters break the 4 to 20 name rule and 123 the 6 to 20 password rule; each
            // message comes from the client at the click, with no wait.
            Type("SceneController/registName", "abc");
            Click("SceneController LoginScript.OnClickRegist");
            Assert.True(Said("账号为4-20位数字与字母的组合!"));
            Type("SceneController/registName", "newcomer");
            Type("SceneController/registPwd1", "123");
            Click("SceneController LoginScript.OnClickRegist");
            Assert.True(Said("密码必须为6-20位数字与字母的组合!"));
            Type("SceneController/registPwd1", "secret1");
            Type("SceneController/registPwd2", "secret2");
            Click("SceneController LoginScript.OnClickRegist");
            Assert.True(Said("两次密码不正确,请重新输入!"));

            Type("SceneController/registPwd2", "secret1");
            Click("SceneController LoginScript.OnClickRegist");
            Until(() => Said("注册成功"));
            // After a success the login panel opens with the new name filled in, and registering
            // the same name again is refused by the server as taken.
            Assert.True(Active("SceneController/LoginPanel"));
            Assert.Equal("newcomer", Engine.Lookup("SceneController/loginName", false).GetComponent<UIInput>().value);

            Click("SceneController LoginScript.OnClickRegist");
            Until(() => Said("账号已存在"));

            // A name and password reach the server as typed, '&' and '#' included.
            Output.Clear();
            // Without the clear above, the earlier success line would already satisfy the next
            // wait.
            Type("SceneController/registName", "newcomer&2");
            Type("SceneController/registPwd1", "se#cret");
            Type("SceneController/registPwd2", "se#cret");
            Click("SceneController LoginScript.OnClickRegist");
            Until(() => Said("注册成功"));
            Click("SceneController LoginScript.OnClickLogin");
            // The shown user name must match exactly, so any loss or change of the '&' on the way
            // fails the check.
            Until(() => Said("登陆成功") && Text("SceneController/UserName") == "newcomer&2");
        }

        [Fact]
        public void LoginNeedsThePasswordOfTheAccount()
        {
            Start();
            string name = EnterGame();
            // Restart keeps the data folder, so the account made by EnterGame still exists for
            // this login.
            Restart();
            Click("SceneController LoginScript.OpenLoginPanel");
            Assert.True(Active("SceneController/LoginPanel"));
            Type("SceneController/loginName", name);
            // An empty password is stopped by the client; the wrong one reaches the server, which
            // answers 密码错误.
            Type("SceneController/loginPwd", "");
            Click("SceneController LoginScript.OnClickLogin");
            Assert.True(Said("请输入密码!"));
            Type("SceneController/loginPwd", "wrong12");
            Click("SceneController LoginScript.OnClickLogin");
            Until(() => Said("密码错误"));
            Type("SceneController/loginPwd", "secret1");
            Click("SceneController LoginScript.OnClickLogin");
            Until(() => Said("登陆成功"));
            Assert.Equal(name, Text("SceneController/UserName"));
        }

        [Fact]
        public void EnteringWithoutLoginAsksForIt()
        {
            Start();
            Click("SceneController LoginScript.OnEnterGame");
            Assert.True(Said("请先登录!"));
            Assert.True(Active("SceneController/LoginPanel"));
            Assert.Equal("Login", Application.loadedLevelName);
        }

        [Fact]
        public void UcPackageSignsInThroughTheChannelSdk()
        {
            Start();
            // The package name read from ANDROID_PACKAGE selects the channel SDK path, whose calls
            // appear as log lines; finally clears it so later tests start under the default
            // package.
            Environment.SetEnvironmentVariable("ANDROID_PACKAGE", URLHelper.UCPkgName);
            try
            {
                Restart(() => Said("进入游戏..."));
                Assert.Contains(Output, l => l.StartsWith("log UCGameSdk.initSDK"));
                Click("SceneController LoginScript.OpenLoginPanel");
                Assert.True(Logged("log UCGameSdk.login") && Logged("log UCGameSdk.createFloatButton"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("ANDROID_PACKAGE", null);
            }
        }

        [Fact]
        public void ChoosingAServerFromTheListEntersTheGameThere()
        {
            Start();
            string name = EnterGame();
            Restart();
            Click("SceneController LoginScript.ServerListRequest");
            // Server entry 00001 appears once the login server has answered the list request.
            Until(() => Active("SceneController/ServerListPanel/ServerList/00001"));

            // A game server that can't be reached says so on each try.
            string port = LoginScript.lastServer.tcp_server_port;
            // Binding port 0 on loopback and then stopping the listener yields a port with nothing
            // listening, so the connection is refused.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            LoginScript.lastServer.tcp_server_port = ((IPEndPoint)closed.LocalEndpoint).Port.ToString();
            closed.Stop();
            Click("SceneController/ServerListPanel/MyServers/LastServer ServerPrefab.OnClick");
            Until(() => Said("服务器拥堵，请稍后再尝试"));
            Click("SceneController/PopUp PopUpController.OnClickOK");
            // Clearing the output makes the second wait need a new congestion message, so each try
            // must report it, and the waiting panel must be gone too.
            Output.Clear();
            Click("SceneController LoginScript.OnEnterGame");
            Until(() => Said("服务器拥堵，请稍后再尝试") && !Active("LoadingController/WaitDataPanel"));
            // Restoring the real port lets the last-server button enter MainGame on the same
            // account.
            LoginScript.lastServer.tcp_server_port = port;

            Click("SceneController LoginScript.ServerListRequest");
            Until(() => Active("SceneController/ServerListPanel/ServerList/00001"));
            Click("SceneController/ServerListPanel/MyServers/LastServer ServerPrefab.OnClick");
            Until(() => Application.loadedLevelName == "MainGame" && Text("UI Root/UICamera/UI/Home/PlayerName") == name);
            Assert.NotNull(World.FindPlayer(name));
        }

        // The game's connection drops in MainGame: the game connects and logs in again (pushes reach it again);
        // when that reconnection fails, it goes back to Login without the waiting overlay.
        [Fact]
        public void ADroppedConnectionLogsInAgainOrGoesBackToLogin()
        {
            Start();
            string name = EnterGame();
            void Drop()
            {
                // Drop closes the client's private connection field through reflection, which the
                // game treats as a lost connection.
                object conn = Client.Env.TheU3DClient.GetType().GetField("conn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Client.Env.TheU3DClient);
                conn.GetType().GetMethod("Close").Invoke(conn, null);
            }
            Drop();
            Until(() => Said("连接失败，正在尝试重新连接"));
            // isReconnect back at -1, the value Restart also sets, together with the name on Home
            // means reconnection and login have finished.
            Until(() => LoginScript.isReconnect == -1 && Text("UI Root/UICamera/UI/Home/PlayerName") == name);
            lock (World.Lock)
                World.FindPlayer(name).Give(new List<ItemValue> { new ItemValue { nType = (int)DataType.Coin, nValue = 500 } });
            // 10000 + 500 = 10500 on Home shows server pushes reach the new connection.
            Until(() => Text("UI Root/UICamera/UI/Home/PlayerMoney") == "10500");

            // A game server that never answers, then goes away.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            // A started listener accepts the connection but never answers, so the reconnection
            // waits behind WaitDataPanel; stopping it ends that wait with a failure and a return
            // to Login.
            silent.Start();
            LoginScript.serverObject.tcp_server_port = ((IPEndPoint)silent.LocalEndpoint).Port.ToString();
            Drop();
            Until(() => Active("LoadingController/WaitDataPanel"));
            silent.Stop();
            Until(() => Application.loadedLevelName == "Login" && Active("SceneController/MainPanel") && !Active("LoadingController/WaitDataPanel"));
        }
    }
}
