// Replacement of GameLib.GameService.Client, written from its callers in src/: one TCP connection to the game server.
// Wire format: each frame is [int32 length][byte kind][int32 command id][payload], little-endian; length counts
// the bytes after itself (5 + payload). Values are in Serialization's format, one after another, unencrypted.
//   kind 0 login: client -> server, id 0, payload = the bytes SendLoginInfo returned, as they are;
//                 server -> client, id 0, payload = one byte: 1 accepted, 0 refused.
//   kind 1 call:  client -> server, id = [CommandID] of a TServer method, payload = its in-parameters in order.
//   kind 2 reply: server -> client, same id, payload = that method's out-parameters in order, then its return
//                 value (none if void).
//   kind 3 push:  server -> client, id = [CommandID] of a TClient method, payload = its parameters in order.
// Each value is written as its declared parameter type (a null is the single byte 0).
// Run() status, each held until the next change (every caller of Run sees it): InitedNull before ConnectTo;
// ConnectingServer while connecting; then ConnectedServer when the login is accepted, VerifyFailed when refused,
// CantConnectServer when the connection fails. After a drop: ReadySocket until ConnectTo, then ConnectionBreak
// while that reconnection is under way, then Success, or Fail if it fails or is refused. Disconnect after Close().
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using GameLib.BetterSerialize;

namespace GameLib.GameService
{
    public class Client<TServer, TClient>
    {
        const byte LoginKind = 0, CallKind = 1, ReplyKind = 2, FailedKind = 254, DroppedKind = 255;

        static readonly Dictionary<int, MethodInfo> serverMethods = Commands(typeof(TServer));
        static readonly Dictionary<int, MethodInfo> clientMethods = Commands(typeof(TClient));

        readonly Dictionary<int, List<Handler>> replyHandlers = new Dictionary<int, List<Handler>>();
        readonly Dictionary<int, List<Handler>> pushHandlers = new Dictionary<int, List<Handler>>();
        ClientStatus status = ClientStatus.InitedNull;
        int unseen;
        Connection conn;
        ReportInvokeInfo report;

        // The buffer sizes, timeout, key and encryption flag are not used: frames go unencrypted.
        public Client(int receiveSize, int sendSize, int timeout, int packetSize, ulong[] key, bool encrypt)
        {
        }

        public void ConnectTo(IPEndPoint server, IPEndPoint fallback, SendLoginInfo login, ReportInvokeInfo report)
        {
            bool again = status == ClientStatus.ConnectionBreak || status == ClientStatus.ReadySocket;
            Drop();
            this.report = report;
            status = again ? ClientStatus.ConnectionBreak : ClientStatus.ConnectingServer;
            unseen = 2;
            Connection c = conn = new Connection { Reconnect = again };
            byte[] loginBytes = login != null ? login() : null;
            new Thread(() => c.Receive(server, fallback, loginBytes)) { IsBackground = true }.Start();
        }

        public ClientStatus Run()
        {
            // What ConnectTo set is returned twice before anything that arrived is read, so that the game's
            // caller of ConnectTo sees it on its next Run even when another caller runs in between (on a real
            // network a connection takes several frames; here it can be answered within one).
            if (unseen > 0)
            {
                unseen--;
                return status;
            }
            Connection c;
            byte[] frame;
            while ((c = conn) != null && c.Frames.TryDequeue(out frame))
            {
                ClientStatus before = status;
                Handle(c, frame);
                if (status != before)
                    break;
            }
            return status;
        }

        public void Close()
        {
            Drop();
            status = ClientStatus.Disconnect;
        }

        // Binds a handler by name and parameter types. Its [CommandID] must name a TClient method with the same
        // parameters (a push) or a TServer method whose out-parameters then return value are those (a reply).
        // Registering the same method again replaces the same instance's earlier registration, and that of an older
        // instance of the same class that is no longer shown (a panel registering on each OnEnable); instances that
        // are shown together (one per list row) and instances of other classes each still get the reply or push.
        public void RegisterInvokeInstance(SwitchAction sw, object instance, string methodName, params Type[] types)
        {
            types = types ?? Type.EmptyTypes;
            MethodInfo h = instance.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
            CommandIDAttribute a = h == null ? null : h.GetCustomAttribute<CommandIDAttribute>();
            if (a == null)
                throw new MissingMethodException(instance.GetType().Name, methodName);
            MethodInfo m;
            Dictionary<int, List<Handler>> table;
            if (clientMethods.TryGetValue(a.ID, out m) && PushTypes(m).SequenceEqual(types))
                table = pushHandlers;
            else if (serverMethods.TryGetValue(a.ID, out m) && ReplyTypes(m).SequenceEqual(types))
                table = replyHandlers;
            else
                throw new ArgumentException(instance.GetType().Name + "." + methodName + ": [CommandID(" + a.ID + ")] matches no "
                    + typeof(TClient).Name + " push or " + typeof(TServer).Name + " reply with these parameter types");
            List<Handler> list;
            if (!table.TryGetValue(a.ID, out list))
                table[a.ID] = list = new List<Handler>();
            list.RemoveAll(x => x.Method == h && (x.Instance == instance
                || x.Instance.GetType() == instance.GetType() && x.Instance is UnityEngine.Behaviour b && !(b && b.enabled && b.gameObject.activeInHierarchy)));
            list.Add(new Handler { Switch = sw, Instance = instance, Method = h });
        }

        // Sends the in-parameters of the TServer method with that id; dropped when no accepted connection exists.
        public void BeginInvokeServiceService(int commandId, params object[] args)
        {
            ZipBytesWriter w = Frame(CallKind, commandId);
            int i = 0;
            foreach (ParameterInfo p in serverMethods[commandId].GetParameters())
            {
                if (!p.IsOut)
                    Serialization.Write(w, p.ParameterType, args[i++]);
            }
            Connection c = conn;
            if (c != null && c.Accepted)
                c.Send(w);
        }

        void Handle(Connection c, byte[] frame)
        {
            byte kind = frame[0];
            if (kind == FailedKind || kind == DroppedKind || kind == LoginKind && frame[5] == 0)
            {
                Drop();
                if (kind == DroppedKind && c.Accepted)
                    status = ClientStatus.ReadySocket;
                else if (c.Reconnect)
                    status = ClientStatus.Fail;
                else
                    status = kind == LoginKind ? ClientStatus.VerifyFailed : ClientStatus.CantConnectServer;
                return;
            }
            if (kind == LoginKind)
            {
                c.Accepted = true;
                status = c.Reconnect ? ClientStatus.Success : ClientStatus.ConnectedServer;
                return;
            }
            int id = BinaryPrimitives.ReadInt32LittleEndian(frame.AsSpan(1));
            MethodInfo m;
            if (!(kind == ReplyKind ? serverMethods : clientMethods).TryGetValue(id, out m))
                return;
            ZipBytesReader r = new ZipBytesReader(5, 0, frame);
            object[] values = (kind == ReplyKind ? ReplyTypes(m) : PushTypes(m)).Select(t => Serialization.Read(r, t)).ToArray();
            List<Handler> list;
            if ((kind == ReplyKind ? replyHandlers : pushHandlers).TryGetValue(id, out list))
            {
                foreach (Handler h in list.ToArray())
                {
                    if (h.Switch == null || h.Switch())
                        h.Method.Invoke(h.Instance, BindingFlags.DoNotWrapExceptions, null, values, null);
                }
            }
            if (kind == ReplyKind && report != null)
                report(m.Name);
        }

        void Drop()
        {
            if (conn != null)
                conn.Close();
            conn = null;
        }

        static Dictionary<int, MethodInfo> Commands(Type service)
        {
            return service.GetMethods().Where(m => m.GetCustomAttribute<CommandIDAttribute>() != null)
                .ToDictionary(m => m.GetCustomAttribute<CommandIDAttribute>().ID);
        }

        static Type[] PushTypes(MethodInfo m)
        {
            return m.GetParameters().Select(p => p.ParameterType).ToArray();
        }

        static Type[] ReplyTypes(MethodInfo m)
        {
            IEnumerable<Type> outs = m.GetParameters().Where(p => p.IsOut).Select(p => p.ParameterType.GetElementType());
            return (m.ReturnType == typeof(void) ? outs : outs.Concat(new[] { m.ReturnType })).ToArray();
        }

        static ZipBytesWriter Frame(byte kind, int id)
        {
            ZipBytesWriter w = new ZipBytesWriter(64, 0);
            w.Write(0);
            w.WriteByte(kind);
            w.Write(id);
            return w;
        }

        sealed class Handler
        {
            public SwitchAction Switch;
            public object Instance;
            public MethodInfo Method;
        }

        // The socket and its reader thread, which queues each frame body ([kind][id][payload]) for Run,
        // or a one-byte FailedKind / DroppedKind body.
        sealed class Connection
        {
            public bool Reconnect, Accepted;
            public readonly ConcurrentQueue<byte[]> Frames = new ConcurrentQueue<byte[]>();
            TcpClient tcp;
            bool closed;

            public void Receive(IPEndPoint server, IPEndPoint fallback, byte[] login)
            {
                TcpClient t = Open(server) ?? Open(fallback);
                if (t == null)
                {
                    Frames.Enqueue(new byte[] { FailedKind });
                    return;
                }
                lock (this)
                {
                    tcp = t;
                    if (closed)
                        t.Dispose();
                }
                try
                {
                    ZipBytesWriter w = Frame(LoginKind, 0);
                    w.WriteBytes(login ?? new byte[0]);
                    Stream s = t.GetStream();
                    s.Write(Patch(w), 0, w.EffectiveBytesLength);
                    byte[] head = new byte[4];
                    while (true)
                    {
                        s.ReadExactly(head);
                        byte[] body = new byte[BinaryPrimitives.ReadInt32LittleEndian(head)];
                        s.ReadExactly(body);
                        Frames.Enqueue(body);
                    }
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    Frames.Enqueue(new byte[] { DroppedKind });
                }
            }

            public void Send(ZipBytesWriter w)
            {
                try
                {
                    tcp.GetStream().Write(Patch(w), 0, w.EffectiveBytesLength);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    // The reader thread reports the broken connection.
                }
            }

            public void Close()
            {
                lock (this)
                {
                    closed = true;
                    if (tcp != null)
                        tcp.Dispose();
                }
            }

            static byte[] Patch(ZipBytesWriter w)
            {
                BinaryPrimitives.WriteInt32LittleEndian(w.Bytes, w.EffectiveBytesLength - 4);
                return w.Bytes;
            }

            static TcpClient Open(IPEndPoint ep)
            {
                if (ep == null)
                    return null;
                TcpClient t = new TcpClient(ep.AddressFamily) { NoDelay = true };
                try
                {
                    t.Connect(ep);
                    return t;
                }
                catch (SocketException)
                {
                    t.Dispose();
                    return null;
                }
            }
        }
    }
}
