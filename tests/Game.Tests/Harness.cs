using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using GameServer.IService;
using GameServer.ShareModel;
using Servers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Starts the game as the Player does, against the stand-in servers on free loopback ports, and
    // drives it through the console lines a user would type.
    public static class Harness
    {
        static StandInServers servers;
        static int accounts;
        public static readonly List<string> Output = new List<string>();

        public static World World { get { return servers.World; } }

        // A fresh start of the game in a new data folder (first start: nothing cached).
        public static void Start()
        {
            if (servers == null)
            {
                servers = StandInServers.Start(0, 0);
                Environment.SetEnvironmentVariable("LOGIN_SERVER_URL", servers.LoginUrl);
                Engine.Output = line => { lock (Output) Output.Add(line); };
                Player.Scenes.Register();
            }
            string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Application.persistentDataPath = dir;
            Application.streamingAssetsPath = dir;
            Restart();
        }

        // Quits and starts the game again, keeping the data folder (what a player does by reopening the app).
        public static void Restart(Func<bool> ready = null)
        {
            Engine.Quit();
            LoginScript.isReconnect = -1;
            PayUIMgr.monthCardDay = 0;
            Engine.Errors.Clear();
            Output.Clear();
            Application.LoadLevel("Login");
            // A new process starts without the singletons whose replies were bound to the last connection
            // (reset once the old scene, whose windows still use them on closing, is gone).
            typeof(Client.RewardInfoMgr).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(Client.UnionInfoMgr).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Until(ready ?? (() => Active("SceneController/MainPanel") && !Active("SceneController/LoadingPanel")));
        }

        // Registers a new account, logs in and enters the game on the stand-in server; returns the name.
        public static string EnterGame()
        {
            string name = "player" + (++accounts);
            Type("SceneController/registName", name);
            Type("SceneController/registPwd1", "secret1");
            Type("SceneController/registPwd2", "secret1");
            Click("SceneController LoginScript.OnClickRegist");
            Until(() => Said("注册成功"));
            Click("SceneController LoginScript.OnClickLogin");
            Until(() => Said("登陆成功"));
            Click("SceneController LoginScript.OnEnterGame");
            Until(() => Application.loadedLevelName == "MainGame" && Text("UI Root/UICamera/UI/Home/PlayerName") == name);
            return name;
        }

        // Raises the player's level on the server and pushes it, as a level-up does; waits for Home to show it.
        public static void Level(string name, int level)
        {
            lock (World.Lock)
            {
                World.FindPlayer(name).Role.Sys_User.su_level = level;
                World.FindPlayer(name).Push(ClientCommand.UpdateSysUserDataValue, DataType.UserExp, new List<long> { 0, level });
            }
            Until(() => Text("UI Root/UICamera/UI/Home/PlayerLevel") == "等级:" + level);
        }

        // The server sets the player's coin and tells the client; waits for Home to show it.
        public static void Coins(string name, long coin)
        {
            lock (World.Lock)
            {
                Servers.Player p = World.FindPlayer(name);
                p.Role.Sys_User.su_coin = coin;
                p.Push(ClientCommand.UpdateSysUserDataValue, DataType.Coin, new List<long> { coin });
            }
            Until(() => Text("UI Root/UICamera/UI/Home/PlayerMoney") == coin.ToString());
        }

        // Steps frames (fixed delta) until the condition holds; the pause between frames only lets the
        // sockets' answers arrive, as they would while a real frame is drawn.
        public static void Until(Func<bool> condition, int frames = 1000)
        {
            for (int i = 0; i < frames && !condition(); i++)
            {
                Engine.Step();
                Thread.Sleep(1);
            }
            Assert.True(condition(), "the screen never reached the expected state");
        }

        public static void Click(string line)
        {
            Engine.Execute("click " + line);
            Engine.Step();
        }

        public static void Type(string path, string text)
        {
            Engine.Execute("input " + path + " " + text);
        }

        public static string Text(string path)
        {
            GameObject go = Engine.Lookup(path, false);
            return go == null ? null : go.GetComponent<UILabel>().text;
        }

        public static bool Active(string path)
        {
            GameObject go = Engine.Lookup(path, false);
            return go != null && go.activeInHierarchy;
        }

        // Whether the game printed this line (Debug.Log, the channel SDK, the Android bridge).
        public static bool Logged(string line)
        {
            lock (Output) return Output.Contains(line);
        }

        // Whether the screen printed a label line with this text (a toast, a pop-up, a field).
        public static bool Said(string text)
        {
            lock (Output) return Output.Exists(l => l.StartsWith("label ") && l.EndsWith(" = " + text));
        }
    }
}
