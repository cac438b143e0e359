// Stand-in for the game's login server and game server (they are not rebuilt), written from the client's
// callers in src/: both on 127.0.0.1, over one World; startable in-process (a port of 0 takes a free one).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Servers
{
    public class StandInServers
    {
        readonly LoginServer login;
        readonly TcpServer game;

        StandInServers(int httpPort, int tcpPort)
        {
            World = new World(Path.Combine(AppContext.BaseDirectory, "basedata.json"));
            game = new TcpServer(World, tcpPort);
            login = new LoginServer(World, httpPort == 0 ? FreePort() : httpPort, game.Port);
        }

        public World World { get; private set; }

        public int HttpPort { get { return new Uri(LoginUrl).Port; } }

        public int TcpPort { get { return game.Port; } }

        // The value for LOGIN_SERVER_URL: http://127.0.0.1:<port>/
        public string LoginUrl { get { return login.Url; } }

        public static StandInServers Start(int httpPort, int tcpPort)
        {
            return new StandInServers(httpPort, tcpPort);
        }

        public void Stop()
        {
            login.Stop();
            game.Stop();
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
