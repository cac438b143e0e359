// Stand-in for the game server's commands (not rebuilt), written from the client's callers in src/: the
// IServerService methods the client's jobs send, with the same names and parameters, served the plainest way
// their name and the client's handling imply. A method missing here is not supported (TcpServer logs it).
using System;
using System.Collections.Generic;
using GameServer.ShareModel;

namespace Servers
{
    partial class Commands
    {
        readonly World world;
        readonly Account account;
        readonly Session session;

        public Commands(World world, Account account, Session session)
        {
            this.world = world;
            this.account = account;
            this.session = session;
        }

        public Player Player { get; private set; }

        public LoginType Login(out RoleData roleData, out DateTime nowTime)
        {
            Player = world.PlayerOf(account);
            lock (Player.Sessions)
            {
                if (!Player.Sessions.Contains(session))
                    Player.Sessions.Add(session);
            }
            roleData = Player.Role;
            nowTime = DateTime.Now;
            return LoginType.Login;
        }
    }
}
