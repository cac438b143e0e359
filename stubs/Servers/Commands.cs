// Stand-in for the game server's commands (not rebuilt), written from the client's callers in src/: the
// IServerService methods the client's jobs send, with the same names and parameters, served the plainest way
// their name and the client's handling imply. A method missing here is not supported (TcpServer logs it).
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer.BaseModel;
using GameServer.IService;
using GameServer.Model;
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
            // Stores not restocked since the last of their Base_Timers times are restocked, before this
            // connection hears pushes.
            foreach (Sys_User_Store s in Player.Role.Sys_User_Store.ToList())
            {
                int group = world.Data.BaseData.Base_Stores.First(c => c.bs_id == s.bs_id).bt_group_id;
                if (world.Data.BaseData.Base_Timers.Exists(t => t.bt_group_id == group && World.LastTime(t.bt_time, DateTime.Now) > s.sus_refresh_time))
                    Restock(s.bs_id);
            }
            lock (Player.Sessions)
            {
                if (!Player.Sessions.Contains(session))
                    Player.Sessions.Add(session);
            }
            roleData = Player.Role;
            nowTime = DateTime.Now;
            return LoginType.Login;
        }

        static readonly Dictionary<int, string> priceNames = new Dictionary<int, string>
        {
            { (int)DataType.Coin, "贝里" }, { (int)DataType.Gold, "宝石" }, { (int)DataType.UnionWeath, "贡献" },
            { (int)DataType.BabyFushionBlueValue, "蓝色魂石" }, { (int)DataType.BabyFushionPurpleValue, "紫色魂石" }
        };

        // The balance a price of this DataType is paid from (stores 1, 4 and 5, the money tree, the forge).
        long Balance(int type)
        {
            RoleData r = Player.Role;
            switch ((DataType)type)
            {
                case DataType.Coin: return r.Sys_User.su_coin;
                case DataType.Gold: return r.Sys_User.su_gold;
                case DataType.UnionWeath: return r.Sys_User_Union == null ? 0 : r.Sys_User_Union.suu_weath;
                case DataType.BabyFushionBlueValue: return r.Sys_User_Fusion.suf_baby_fusion_blue_value;
                case DataType.BabyFushionPurpleValue: return r.Sys_User_Fusion.suf_baby_fusion_purple_value;
                default: throw new NotSupportedException("price of type " + type);
            }
        }

        // Takes a price from its balance and pushes the new balance; when short, a message says so (unless tell is false).
        bool Pay(int type, int price, bool tell = true)
        {
            RoleData r = Player.Role;
            long left = Balance(type) - price;
            if (left < 0)
            {
                if (tell)
                    Player.Push(ClientCommand.ShowMessage, priceNames[type] + "不足.");
                return false;
            }
            switch ((DataType)type)
            {
                case DataType.Coin: r.Sys_User.su_coin = left; break;
                case DataType.Gold: r.Sys_User.su_gold = left; break;
                case DataType.UnionWeath: r.Sys_User_Union.suu_weath = (int)left; break;
                case DataType.BabyFushionBlueValue: r.Sys_User_Fusion.suf_baby_fusion_blue_value = (int)left; break;
                default: r.Sys_User_Fusion.suf_baby_fusion_purple_value = (int)left; break;
            }
            Player.Push(ClientCommand.UpdateSysUserDataValue, (DataType)type, new List<long> { left });
            if (type == (int)DataType.Gold)
                Consume(price);
            return true;
        }

        // A new crew member of that kind at level 1, unplaced, with its Base_Baby's empty equipment slots.
        Sys_User_Baby NewBaby(int bb_id)
        {
            Base_Baby bb = world.Data.BaseData.Base_Babys.First(c => c.bb_id == bb_id);
            Base_Attribute a = world.Data.BaseData.Base_Attributes.First(c => c.ba_id == bb.ba_id);
            List<BabyEquipState> slots = bb.bb_equipment.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split(','))
                .Select(s => new BabyEquipState { sue_equip_type = int.Parse(s[0]), openQuality = int.Parse(s[1]) }).ToList();
            Sys_User_Baby baby = new Sys_User_Baby
            {
                sub_id = world.NextId(), su_user_id = Player.Account.LoginID, bb_id = bb_id, sub_quality = bb.bb_quality, sub_star = bb.bb_star,
                sub_level = 1, sub_name = bb.bb_name, sub_HP = a.ba_HP, sub_ATC = a.ba_ATC, sub_INP = a.ba_INP, sub_DEF = a.ba_DEF,
                sub_HIT = a.ba_HIT, sub_AGL = a.ba_AGL, sub_CRI = a.ba_CRI, sub_TGN = a.ba_TGN, bs_id = bb.bs_id, bs_level = 1,
                sub_equipment = World.Bytes(slots)
            };
            Player.Role.Sys_User_Babys.Add(baby);
            return baby;
        }
    }
}
