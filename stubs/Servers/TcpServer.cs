// Stand-in for the game server (not rebuilt), written from the client's callers in src/: the server side of
// GameLib's frames (stubs/GameLib/Client.cs): [int32 length][byte kind][int32 command id][values], values in
// Serialization's format. The login frame must carry a ticket the login server issued; a call is dispatched to
// the Commands method named as the IServerService method of its id, and answered with its out-parameters, then
// its return value.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using GameLib.BetterSerialize;
using GameLib.GameService;
using GameServer.IService;

namespace Servers
{
    class TcpServer
    {
        readonly TcpListener listener;
        readonly World world;
        readonly List<Session> sessions = new List<Session>();

        public TcpServer(World world, int port)
        {
            this.world = world;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port { get; private set; }

        public void Stop()
        {
            listener.Stop();
            lock (sessions)
            {
                foreach (Session s in sessions)
                    s.Close();
            }
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    Session s = new Session(world, listener.AcceptTcpClient());
                    lock (sessions)
                        sessions.Add(s);
                    new Thread(s.Run) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
            }
        }
    }

    class Session
    {
        public const byte LoginKind = 0, ReplyKind = 2, PushKind = 3;
        static readonly Dictionary<int, MethodInfo> serverMethods = typeof(IServerService).GetMethods()
            .ToDictionary(m => m.GetCustomAttribute<CommandIDAttribute>().ID);

        readonly World world;
        readonly TcpClient tcp;
        readonly Stream stream;
        Commands commands;

        public Session(World world, TcpClient tcp)
        {
            this.world = world;
            this.tcp = tcp;
            stream = tcp.GetStream();
        }

        public void Run()
        {
            try
            {
                byte[] body = Read();
                Account a;
                lock (world.Lock)
                    a = body[0] == LoginKind ? world.TicketAccount(body.AsSpan(5).ToArray()) : null;
                Send(LoginKind, 0, new object[] { (byte)(a == null ? 0 : 1) });
                if (a == null)
                    return;
                commands = new Commands(world, a, this);
                while (true)
                    Call(Read());
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
            }
            catch (Exception e)
            {
                Console.WriteLine("stand-in game server: " + e);
            }
            finally
            {
                if (commands != null && commands.Player != null)
                {
                    lock (commands.Player.Sessions)
                        commands.Player.Sessions.Remove(this);
                }
                Close();
            }
        }

        void Call(byte[] body)
        {
            int id = BinaryPrimitives.ReadInt32LittleEndian(body.AsSpan(1));
            MethodInfo m = serverMethods[id];
            ParameterInfo[] ps = m.GetParameters();
            object[] args = new object[ps.Length];
            int pos = 5, n;
            foreach (ParameterInfo p in ps.Where(p => !p.IsOut))
            {
                args[p.Position] = Serialization.DeserializeFrom(p.ParameterType, body, pos, out n);
                pos += n;
            }
            MethodInfo h = typeof(Commands).GetMethod(m.Name, ps.Select(p => p.ParameterType).ToArray());
            if (h == null)
            {
                Console.WriteLine("stand-in game server: NotSupportedException: " + m.Name);
                return;
            }
            object ret;
            lock (world.Lock)
            {
                ret = h.Invoke(commands, BindingFlags.DoNotWrapExceptions, null, args, null);
                commands.Player?.Refigure();
            }
            IEnumerable<object> values = ps.Where(p => p.IsOut).Select(p => args[p.Position]);
            Send(ReplyKind, id, m.ReturnType == typeof(void) ? values : values.Append(ret));
        }

        // A frame: its values one after another, each serialized as its runtime type (the declared types have
        // no Nullable or base class, so the bytes are the same).
        public void Send(byte kind, int id, IEnumerable<object> values)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(0);
            w.Write(kind);
            w.Write(id);
            foreach (object v in values)
            {
                byte[] b = null;
                int n = Serialization.SerializeTo(v, ref b, 0);
                w.Write(b, 0, n);
            }
            byte[] frame = ms.ToArray();
            BinaryPrimitives.WriteInt32LittleEndian(frame, frame.Length - 4);
            try
            {
                lock (this)
                    stream.Write(frame, 0, frame.Length);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
        }

        public void Close()
        {
            tcp.Dispose();
        }

        byte[] Read()
        {
            byte[] head = new byte[4];
            stream.ReadExactly(head);
            byte[] body = new byte[BinaryPrimitives.ReadInt32LittleEndian(head)];
            stream.ReadExactly(body);
            return body;
        }
    }
}
