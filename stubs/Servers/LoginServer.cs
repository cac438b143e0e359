// Stand-in for the login server (not rebuilt), written from its callers in src/ (LoginScript.SendLoginMsg,
// GiftCardController): LoginService.ashx, giftcard.ashx and the packed base data, answered as the client reads them.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading;
using GameLib.Enc;
using GameServer.ShareModel;

namespace Servers
{
    class LoginServer
    {
        // The key LoginScript.Start derives for the login server: its KPlan TextAsset is empty here, so only
        // the constants it adds remain.
        static readonly ulong[] LoginKey = { 8287578827515012615, 10829955325681438900, 5381044323242901120,
            8181505529773210688, 15871379913527337608, 2366161271407338685 };

        readonly HttpListener listener = new HttpListener();
        readonly World world;
        readonly int tcpPort;

        public LoginServer(World world, int port, int tcpPort)
        {
            this.world = world;
            this.tcpPort = tcpPort;
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public string Url { get; private set; }

        public void Stop()
        {
            listener.Close();
        }

        void Listen()
        {
            while (true)
            {
                HttpListenerContext c;
                try
                {
                    c = listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                byte[] body = null;
                try
                {
                    lock (world.Lock)
                        body = Answer(c.Request.Url.AbsolutePath.TrimStart('/'), c.Request.QueryString);
                }
                catch (Exception e)
                {
                    Console.WriteLine("stand-in login server: " + e);
                }
                if (body == null)
                    c.Response.StatusCode = 404;
                else
                    c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }
        }

        byte[] Answer(string path, NameValueCollection q)
        {
            if (path == "TTGL_BaseData.data")
                return world.PackedBaseData;
            if (path == "giftcard.ashx")
                return Text(GiftCard(q));
            if (path != "LoginService.ashx")
                return null;
            string name = q["username"] ?? string.Empty;
            switch (q["action"])
            {
                case "getgameversion":
                    // The major version of Client.Env.LocalGameVersion but not that version: a first
                    // start downloads the tables.
                    return World.Bytes(new GameModel { GameVersion = Client.Env.LocalGameVersion + ".1", FtpAddress = Url + "TTGL_BaseData.data" });
                case "regist":
                    return Text(world.Register(name, q["password"]) ? "123456" : "账号已存在");
                case "login":
                case "sdklogin":
                    Account a = world.Accounts.GetValueOrDefault(name);
                    if (a == null)
                        return Text("账号不存在");
                    if (a.Password != q["password"])
                        return Text("密码错误");
                    if (q["serverid"] == "0")
                        return new byte[4];
                    byte[] ticket = world.IssueTicket(a);
                    new FastEncrypt(LoginKey).Decrypt(ticket, 0, 48, LoginKey[0]);
                    return ticket;
                case "getserverlist":
                    return World.Bytes(new List<ServerModel>
                    {
                        // The recommended server.
                        new ServerModel { ServerId = 1, ServerName = "本地服", ServerOrder = 1, ServerStatus = ServerStateType.Tuijian, tcp_server_ip = "127.0.0.1", tcp_server_port = tcpPort.ToString() }
                    });
            }
            return null;
        }

        // Checks the date code GiftCardController computes, then gives the card's goods once per player.
        string GiftCard(NameValueCollection q)
        {
            decimal year = DateTime.Now.Year, month = DateTime.Now.Month, day = DateTime.Now.Day;
            long id;
            Player p;
            if (q["code"] != Convert.ToInt32(year * month * day - year / day).ToString()
                || !long.TryParse(q["loginid"], out id) || !world.Players.TryGetValue(id, out p))
                return "验证失败";
            GiftCard card = world.Data.GiftCards.Find(c => c.Card == q["card"]);
            if (card == null)
                return "兑换码无效";
            if (!p.UsedCards.Add(card.Card))
                return "兑换码已使用";
            p.Give(card.Goods);
            return "兑换成功";
        }

        static byte[] Text(string s)
        {
            return Encoding.UTF8.GetBytes(s);
        }
    }
}
