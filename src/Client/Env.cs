using System;
using GameLib.Enc;
using GameServer.IService;

namespace Client
{
    /// <summary>
    /// The session: the game-server connection, the keys and what the login server gave.
    /// </summary>
    public static class Env
    {
        public static GameLib.GameService.Client<IServerService, IClientService> TheU3DClient;

        public static ulong[] KeyWithGameServer;

        public static ulong[] KeyWithLoginServer;

        public static FastEncrypt EncWithLoginServer;

        /// <summary>
        /// The client's own version; its major number is compared with the server's.
        /// </summary>
        public static string LocalGameVersion = "1.0.0";

        public static string BaseDataFilePath;

        /// <summary>
        /// The decrypted 48-byte login ticket.
        /// </summary>
        public static byte[] LoginMessage;

        public static long LoginID;

        public static TimeSpan TheSubTimeWithLoginServer;

        public static int ServerID;

        /// <summary>
        /// The login frame sent on connect: the login ticket.
        /// </summary>
        public static byte[] OnSendLoginInfo()
        {
            return LoginMessage;
        }

        /// <summary>
        /// Called after each reply: hides the wait overlay that SendMsg showed.
        /// </summary>
        public static void OnReportInfo(string info)
        {
            LoadingController.WaitData(false);
        }
    }
}
