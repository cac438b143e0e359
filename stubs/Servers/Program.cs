// Stand-in servers' console program (the game's servers are not rebuilt), written from the client's callers:
// dotnet run --project stubs/Servers [-- --http-port N --tcp-port M]
using System;
using System.Threading;

namespace Servers
{
    static class Program
    {
        static void Main(string[] args)
        {
            int http = 7092, tcp = 7093;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--http-port")
                    http = int.Parse(args[i + 1]);
                else if (args[i] == "--tcp-port")
                    tcp = int.Parse(args[i + 1]);
            }
            StandInServers s = StandInServers.Start(http, tcp);
            Console.WriteLine("login server " + s.LoginUrl + ", game server 127.0.0.1:" + s.TcpPort);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
