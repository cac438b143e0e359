// The start: what the scenes "Login" and "MainGame" and the window prefabs hold, as the Unity editor
// would have wired them. Everything else is made by the engine stand-in's leniency.
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        // What each area's window prefabs hold (Scenes.<Area>.cs).
        static partial void RegisterCrew();
        static partial void RegisterGear();
        static partial void RegisterStore();
        static partial void RegisterUpanishad();
        static partial void RegisterAdventure();
        static partial void RegisterSocial();
        static partial void RegisterPayAndUnion();

        public static void Register()
        {
            AndroidJavaObject.DefaultPackageName = URLHelper.HUAWEIPkgName;
            // LoginScript gives the rows it makes itself; the scene's own rows are wired below.
            Engine.Unwired(typeof(ServerPrefab), "loginScript");
            RegisterCrew();
            RegisterGear();
            RegisterStore();
            RegisterUpanishad();
            RegisterAdventure();
            RegisterSocial();
            RegisterPayAndUnion();

            Engine.RegisterScene("Login", () =>
            {
                Object.DontDestroyOnLoad(Root("LoadingController").AddComponent<LoadingController>());
                Object.DontDestroyOnLoad(Root("AudioManager").AddComponent<AudioManager>());
                GameObject scene = Root("SceneController");
                scene.AddComponent<Camera>();
                LoginScript login = scene.AddComponent<LoginScript>();
                foreach (string row in new[] { "MyServers/LastServer", "MyServers/NewServer" })
                    login.ServerListPanel.transform.Find(row).gameObject.AddComponent<ServerPrefab>().loginScript = login;
            });

            Engine.RegisterScene("MainGame", () =>
            {
                Root("UI Root").AddComponent<Camera>();
                GameObject popUps = GameObject.Find("UI Root/PopUpCamera");
                popUps.transform.Find("PopUp").gameObject.AddComponent<PopUpController>();
                popUps.transform.Find("ShowMessage").gameObject.AddComponent<ShowMessage>();
                GameObject home = GameObject.Find("UI Root/UICamera/UI/Home");
                // GameManager, CheckHint and ChatManager stay active while a window hides Home (they pump the
                // connection, feed the windows' delegates, keep the badges and the chat history); the labels
                // are Home's.
                GameManager gm = home.transform.parent.gameObject.AddComponent<GameManager>();
                home.transform.parent.gameObject.AddComponent<CheckHint>();
                ChatManager chat = home.transform.parent.gameObject.AddComponent<ChatManager>();
                foreach (Component c in new Component[] { chat.ChatLabel, chat.SysLabel, gm.PlayerAvatar, gm.AvatarBG, gm.PlayerName, gm.PlayerMoney, gm.PlayerIngot, gm.PlayerLevel, gm.PlayerExp, gm.PlayerFC, gm.ExpProgress })
                    c.transform.parent = home.transform;
                gm.LOGO.transform.parent = home.transform;
                // The FC label starts at 0, as GameManager's animation reads it as a number.
                gm.PlayerFC.text = "0";
            });
        }

        static GameObject Root(string name)
        {
            return new GameObject(name);
        }
    }
}
