// Stand-in for the game's servers (they are not rebuilt), written from the client's callers in src/:
// the one in-memory world of accounts and players, with the tables and starting values of basedata.json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using GameLib.BetterSerialize;
using GameLib.Zip;
using GameServer.BaseModel;
using GameServer.IService;
using GameServer.Model;
using GameServer.Service.Fight;
using GameServer.Service.Fight.RoleDatas;
using GameServer.ShareModel;

namespace Servers
{
    // What basedata.json holds: the tables, a new player's starting values and the gift cards.
    public class StandInData
    {
        public BaseData BaseData { get; set; }
        public RoleData NewPlayer { get; set; }
        public List<GiftCard> GiftCards { get; set; }
    }

    public class GiftCard
    {
        public string Card { get; set; }
        public List<ItemValue> Goods { get; set; }
    }

    public class Account
    {
        public string Name;
        public string Password;
        public long LoginID;
    }

    public class World
    {
        // Held while a command, a login request or a gift card changes the world.
        public readonly object Lock = new object();
        public readonly StandInData Data;
        // The base data as the client downloads it: ZipHelper over Serialization.
        public readonly byte[] PackedBaseData;
        public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        // By LoginID (= Sys_User.su_user_id); made on the account's first Login.
        public readonly Dictionary<long, Player> Players = new Dictionary<long, Player>();
        readonly Dictionary<string, Account> tickets = new Dictionary<string, Account>();
        readonly Timer timer;
        DateTime lastTick = DateTime.Now;
        long lastLoginId = 10000;
        int lastId = 1000;

        public World(string jsonPath)
        {
            Data = JsonSerializer.Deserialize<StandInData>(File.ReadAllText(jsonPath));
            FillLists(Data.BaseData);
            FillLists(Data.NewPlayer);
            ZipHelper.Compress(Bytes(Data.BaseData), out PackedBaseData);
            timer = new Timer(_ => Tick(), null, 1000, 1000);
        }

        // The last time (today's or yesterday's) that a Base_Timers time of day came.
        public static DateTime LastTime(string time, DateTime now)
        {
            DateTime t = now.Date + TimeSpan.Parse(time);
            return t > now ? t.AddDays(-1) : t;
        }

        // At each Base_Timers time every player online is told to refresh the stores (RefreshStore); the
        // client answers with Refresh.
        void Tick()
        {
            lock (Lock)
            {
                DateTime now = DateTime.Now;
                if (Data.BaseData.Base_Timers.Exists(t => LastTime(t.bt_time, now) > lastTick))
                {
                    foreach (Player p in Players.Values)
                        p.Push(ClientCommand.RefreshStore, RefreshType.Store);
                }
                lastTick = now;
            }
        }

        public Player FindPlayer(string accountName)
        {
            Account a;
            return Accounts.TryGetValue(accountName, out a) ? Players.GetValueOrDefault(a.LoginID) : null;
        }

        // A new id for a record the world adds (items and the like); the starting values use ids below 1000.
        public int NextId()
        {
            return ++lastId;
        }

        public bool Register(string name, string password)
        {
            if (Accounts.ContainsKey(name))
                return false;
            Accounts[name] = new Account { Name = name, Password = password, LoginID = ++lastLoginId };
            return true;
        }

        // The 48-byte ticket, unencrypted: a random 32-byte token, the LoginID and the server time (ticks).
        public byte[] IssueTicket(Account a)
        {
            byte[] t = new byte[48];
            Random.Shared.NextBytes(t.AsSpan(0, 32));
            BitConverter.TryWriteBytes(t.AsSpan(32), a.LoginID);
            BitConverter.TryWriteBytes(t.AsSpan(40), DateTime.Now.Ticks);
            tickets[Convert.ToBase64String(t)] = a;
            return t;
        }

        public Account TicketAccount(byte[] ticket)
        {
            return tickets.GetValueOrDefault(Convert.ToBase64String(ticket));
        }

        public Player PlayerOf(Account a)
        {
            Player p;
            if (!Players.TryGetValue(a.LoginID, out p))
                Players[a.LoginID] = p = new Player(this, a, NewRole(a));
            return p;
        }

        // A copy of the starting values, owned by the account; each crew member's equipment slots come
        // from its Base_Baby.bb_equipment ("type,openQuality;..."), holding what it wears.
        RoleData NewRole(Account a)
        {
            RoleData r = Serialization.DeserializeFrom<RoleData>(Bytes(Data.NewPlayer), 0, out _);
            foreach (PropertyInfo p in typeof(RoleData).GetProperties())
            {
                object v = p.GetValue(r);
                foreach (object o in v as IList ?? new[] { v })
                {
                    PropertyInfo id = o == null ? null : o.GetType().GetProperty("su_user_id");
                    if (id != null)
                        id.SetValue(o, a.LoginID);
                }
            }
            r.Sys_User.su_name = a.Name;
            r.Sys_User.su_invite_code = a.LoginID.ToString();
            foreach (Sys_User_Baby baby in r.Sys_User_Babys)
            {
                List<BabyEquipState> slots = Data.BaseData.Base_Babys.First(c => c.bb_id == baby.bb_id).bb_equipment
                    .Split(';', StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split(','))
                    .Select(s => new BabyEquipState { sue_equip_type = int.Parse(s[0]), openQuality = int.Parse(s[1]) }).ToList();
                foreach (BabyEquipState s in slots)
                {
                    Sys_User_Equipment e = r.Sys_User_Equipments.Find(c => c.sub_id == baby.sub_id && c.sue_equip_type == s.sue_equip_type);
                    s.sue_id = e == null ? 0 : e.sue_id;
                }
                baby.sub_equipment = Bytes(slots);
            }
            foreach (Sys_User_Email m in r.Sys_User_Emails)
            {
                m.receiver_su_user_id = a.LoginID;
                m.suem_reward = m.suem_reward ?? Bytes(new List<ItemValue>());
            }
            return r;
        }

        internal static byte[] Bytes(object o)
        {
            byte[] b = null;
            Serialization.SerializeTo(o, ref b, 0);
            return b;
        }

        // The client reads these lists with Find/Where: none stays null.
        static void FillLists(object o)
        {
            foreach (PropertyInfo p in o.GetType().GetProperties())
            {
                if (p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(List<>) && p.GetValue(o) == null)
                    p.SetValue(o, Activator.CreateInstance(p.PropertyType));
            }
        }
    }

    public class Player
    {
        public readonly Account Account;
        // The server's copy of the player's state; commands change it and push what changed.
        public readonly RoleData Role;
        public readonly HashSet<string> UsedCards = new HashSet<string>();
        internal readonly List<Session> Sessions = new List<Session>();
        readonly World world;

        internal Player(World world, Account account, RoleData role)
        {
            this.world = world;
            Account = account;
            Role = role;
            Refigure();
        }

        // Combat power as the client reckons it (GameServer.Service.Fight): each piece's own, each crew
        // member's, then with the supports' share the fielded members' and the player's total (UserData).
        // Kept after each command and before each push, so what is sent carries it.
        public void Refigure()
        {
            // The Fight code reads the tables the client loads; the stand-in program on its own has the world's.
            Client.GameBaseData.baseDatas = Client.GameBaseData.baseDatas ?? world.Data.BaseData;
            foreach (Sys_User_Equipment e in Role.Sys_User_Equipments)
            {
                Base_Attribute a = new Base_Attribute();
                new EquipmentData(e.sue_id, Role).IncAttribute(a);
                e.sue_FC = FightGlobal.StatisticsFC(a);
            }
            foreach (Sys_User_Baby b in Role.Sys_User_Babys)
                new BabyData(b, Role);
            new UserData(Role);
        }

        // Sends the push of the IClientService method with that ClientCommand id to the player's connections.
        public void Push(ClientCommand cmd, params object[] args)
        {
            Refigure();
            lock (Sessions)
            {
                foreach (Session s in Sessions)
                    s.Send(Session.PushKind, (int)cmd, args);
            }
        }

        // Adds the goods (money, residual pages and items), pushes the changed values, then the list the client shows.
        public void Give(List<ItemValue> goods)
        {
            foreach (ItemValue g in goods)
            {
                switch (g.nType)
                {
                    case (int)DataType.Coin:
                        Role.Sys_User.su_coin += g.nValue;
                        Push(ClientCommand.UpdateSysUserDataValue, DataType.Coin, new List<long> { Role.Sys_User.su_coin });
                        break;
                    case (int)DataType.Gold:
                        Role.Sys_User.su_gold += g.nValue;
                        Push(ClientCommand.UpdateSysUserDataValue, DataType.Gold, new List<long> { Role.Sys_User.su_gold });
                        break;
                    case (int)DataType.ResidualPage:
                        Role.Sys_User_Internals.sui_residual_page += g.nValue;
                        Push(ClientCommand.UpdateSysUserDataValue, DataType.ResidualPage, new List<long> { Role.Sys_User_Internals.sui_residual_page });
                        break;
                    case (int)GameItemType.Item:
                        Sys_User_Item item = Role.Sys_User_Items.Find(c => c.bi_id == g.nItemID);
                        if (item == null)
                        {
                            item = new Sys_User_Item { sui_id = world.NextId(), su_user_id = Account.LoginID, bi_id = g.nItemID };
                            Role.Sys_User_Items.Add(item);
                        }
                        item.sui_num += g.nValue;
                        Push(ClientCommand.UpdateSysUserItem, new List<Sys_User_Item> { item });
                        break;
                    default:
                        throw new NotSupportedException("goods of type " + g.nType);
                }
            }
            Push(ClientCommand.ShowItemList, goods);
        }
    }
}
