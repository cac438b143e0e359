// Stand-in for the game server's union commands (not rebuilt), written from the client's callers in src/
// (UnionInfoMgr, UnionListMgr, UnionCreatMgr, UnionBaseMgr, UnionFacilityMgr). Billing is not rebuilt either:
// no command here or elsewhere marks a recharge paid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using GameServer.BaseModel;
using GameServer.IService;
using GameServer.Model;
using GameServer.ShareModel;

namespace Servers
{
    // The world's unions, their members, join applications and incense log.
    public class Unions
    {
        static readonly ConditionalWeakTable<World, Unions> all = new ConditionalWeakTable<World, Unions>();
        public readonly List<Sys_Union> List = new List<Sys_Union>();
        public readonly List<Sys_User_Union> Members = new List<Sys_User_Union>();
        public readonly List<Sys_Union_Apply> Applies = new List<Sys_Union_Apply>();
        public readonly List<Sys_Union_Incense> Incenses = new List<Sys_Union_Incense>();
        readonly World world;

        Unions(World world)
        {
            this.world = world;
        }

        public static Unions Of(World world)
        {
            return all.GetValue(world, w => new Unions(w));
        }

        // A new union at the first level, led by p.
        public Sys_Union Create(Player p, string name)
        {
            Sys_Union u = new Sys_Union { su_id = Guid.NewGuid(), server_id = p.Role.Sys_User.server_id, bul_id = world.Data.BaseData.Base_Union_Levels[0].bul_id, su_name = name, su_desc = "", su_decl = "" };
            List.Add(u);
            u.su_leader_suu_id = Join(p, u).suu_id;
            return u;
        }

        public Sys_User_Union Join(Player p, Sys_Union u)
        {
            Sys_User_Union m = new Sys_User_Union { suu_id = world.NextId(), su_id = u.su_id, su_user_id = p.Account.LoginID };
            Members.Add(m);
            Applies.RemoveAll(c => c.su_user_id == m.su_user_id);
            u.su_member++;
            p.Role.Sys_User_Union = m;
            return m;
        }

        // The last member's leaving ends the union.
        public void Leave(Player p)
        {
            Sys_Union u = List.Find(c => c.su_id == p.Role.Sys_User_Union.su_id);
            Members.Remove(p.Role.Sys_User_Union);
            p.Role.Sys_User_Union = null;
            if (--u.su_member == 0)
            {
                List.Remove(u);
                Applies.RemoveAll(c => c.su_id == u.su_id);
            }
        }
    }

    partial class Commands
    {
        const int UnionPageSize = 10;

        Sys_Union UnionOfPlayer()
        {
            Sys_User_Union m = Player.Role.Sys_User_Union;
            return m == null ? null : Unions.Of(world).List.Find(c => c.su_id == m.su_id);
        }

        Sys_Union UnionLed()
        {
            Sys_Union u = UnionOfPlayer();
            return u != null && u.su_leader_suu_id == Player.Role.Sys_User_Union.suu_id ? u : null;
        }

        public Sys_Union EnterUnion(out Sys_User_Union sys_user_union)
        {
            sys_user_union = Player.Role.Sys_User_Union;
            return UnionOfPlayer();
        }

        // allPage is the index of the last page.
        public List<UnionData> GetUnionList(int page, out int allPage, out List<Sys_Union_Apply> sys_union_applys)
        {
            Unions all = Unions.Of(world);
            allPage = Math.Max(0, (all.List.Count - 1) / UnionPageSize);
            sys_union_applys = all.Applies.FindAll(c => c.su_user_id == account.LoginID);
            return all.List.Skip(page * UnionPageSize).Take(UnionPageSize).Select(u =>
            {
                Sys_User leader = world.Players[all.Members.Find(c => c.suu_id == u.su_leader_suu_id).su_user_id].Role.Sys_User;
                return new UnionData { sys_union = u, leader_name = leader.su_name, leader_level = leader.su_level };
            }).ToList();
        }

        // At the price of Base_Datas 100102.
        public bool CreateUnion(string unionName)
        {
            Base_Data cost = world.Data.BaseData.Base_Datas.First(c => c.bd_id == (int)BaseDataType.CreateUnion);
            if (Player.Role.Sys_User_Union != null || string.IsNullOrEmpty(unionName) || !Pay(cost.bd_type, cost.bd_value.Value, false))
                return false;
            Unions.Of(world).Create(Player, unionName);
            return true;
        }

        public Sys_Union_Apply ApplyAddUnion(Guid su_id)
        {
            Sys_Union_Apply a = new Sys_Union_Apply { sua_id = world.NextId(), su_user_id = account.LoginID, su_id = su_id };
            Unions.Of(world).Applies.Add(a);
            return a;
        }

        public Sys_Union_Apply CancelAddUnion(Guid su_id)
        {
            List<Sys_Union_Apply> applies = Unions.Of(world).Applies;
            Sys_Union_Apply a = applies.Find(c => c.su_user_id == account.LoginID && c.su_id == su_id);
            applies.Remove(a);
            return a;
        }

        public List<ApplyData> GetApplyData()
        {
            Sys_Union u = UnionLed();
            return Unions.Of(world).Applies.Where(c => u != null && c.su_id == u.su_id).Select(c =>
            {
                RoleData r = world.Players[c.su_user_id].Role;
                return new ApplyData { sua_id = c.sua_id, su_user_id = c.su_user_id, su_name = r.Sys_User.su_name, su_level = r.Sys_User.su_level, bb_id = r.Sys_User_Babys[0].bb_id, su_FC = r.Sys_User.su_FC };
            }).ToList();
        }

        public int AgreeApply(int sua_id)
        {
            Sys_Union u = UnionLed();
            Sys_Union_Apply a = Unions.Of(world).Applies.Find(c => c.sua_id == sua_id && u != null && c.su_id == u.su_id);
            Base_Union_Level level = a == null ? null : world.Data.BaseData.Base_Union_Levels.First(c => c.bul_id == u.bul_id);
            if (a == null || world.Players[a.su_user_id].Role.Sys_User_Union != null || u.su_member >= level.bul_member_limit)
                return 0;
            Unions.Of(world).Join(world.Players[a.su_user_id], u);
            return sua_id;
        }

        public int RefuseApply(int sua_id)
        {
            Sys_Union u = UnionLed();
            return Unions.Of(world).Applies.RemoveAll(c => c.sua_id == sua_id && u != null && c.su_id == u.su_id) > 0 ? sua_id : 0;
        }

        public long TickOutMember(long su_user_id)
        {
            Sys_Union u = UnionLed();
            if (u == null || !Unions.Of(world).Members.Exists(c => c.su_id == u.su_id && c.su_user_id == su_user_id && c.suu_id != u.su_leader_suu_id))
                return 0;
            Unions.Of(world).Leave(world.Players[su_user_id]);
            return su_user_id;
        }

        public int TransferUnion(int suu_id)
        {
            Sys_Union u = UnionLed();
            if (u == null || !Unions.Of(world).Members.Exists(c => c.su_id == u.su_id && c.suu_id == suu_id))
                return 0;
            u.su_leader_suu_id = suu_id;
            return suu_id;
        }

        // A leader leaves only as the last member.
        public void LeaveUnion()
        {
            Sys_Union u = UnionOfPlayer();
            if (u != null && (UnionLed() == null || u.su_member == 1))
                Unions.Of(world).Leave(Player);
        }

        public bool EditUnionDesc(string desc)
        {
            Sys_Union u = UnionLed();
            if (u != null)
                u.su_desc = desc;
            return u != null;
        }

        public bool EditUnionDecl(string decl)
        {
            Sys_Union u = UnionLed();
            if (u != null)
                u.su_decl = decl;
            return u != null;
        }

        // The money goes to the union's wealth, within the level's daily caps.
        public Sys_User_Union UnionDonate(DataType moneyType, int moneyValue)
        {
            Sys_Union u = UnionOfPlayer();
            Sys_User_Union m = Player.Role.Sys_User_Union;
            Base_Union_Level level = u == null ? null : world.Data.BaseData.Base_Union_Levels.First(c => c.bul_id == u.bul_id);
            bool coin = moneyType == DataType.Coin;
            if (u == null || moneyValue <= 0 || (coin ? m.suu_donate_coin + moneyValue > level.bul_donate_coin : m.suu_donate_gold + moneyValue > level.bul_donate_gold)
                || !Pay((int)moneyType, moneyValue))
                return null;
            if (coin)
                m.suu_donate_coin += moneyValue;
            else
                m.suu_donate_gold += moneyValue;
            u.su_weath += moneyValue;
            Player.Push(ClientCommand.UpdateSysUnion, u);
            return m;
        }

        // Once a day: the offering's price buys wealth for the union and the member, and reputation.
        public bool UnionIncense(int bui_id)
        {
            Sys_Union u = UnionOfPlayer();
            Base_Union_Incense b = world.Data.BaseData.Base_Union_Incenses.Find(c => c.bui_id == bui_id);
            List<Sys_Union_Incense> log = Unions.Of(world).Incenses;
            if (u == null || b == null || log.Exists(c => c.su_user_id == account.LoginID && c.sui_time >= DateTime.Today) || !Pay(b.bui_price_type, b.bui_price))
                return false;
            Sys_User s = Player.Role.Sys_User;
            log.Add(new Sys_Union_Incense { sui_id = world.NextId(), bui_id = bui_id, su_id = u.su_id, su_user_id = account.LoginID, su_name = s.su_name, sui_time = DateTime.Now });
            u.su_weath += b.bui_get_weath;
            Player.Role.Sys_User_Union.suu_weath += b.bui_get_weath;
            s.su_reputation += b.bui_get_reputation;
            Player.Push(ClientCommand.UpdateSysUnion, u);
            Player.Push(ClientCommand.UpdateSysUserDataValue, DataType.UnionWeath, new List<long> { Player.Role.Sys_User_Union.suu_weath });
            Player.Push(ClientCommand.UpdateSysUserDataValue, DataType.Reputation, new List<long> { s.su_reputation });
            return true;
        }

        public List<Sys_Union_Incense> GetSysUnionIncense()
        {
            Sys_Union u = UnionOfPlayer();
            return Unions.Of(world).Incenses.FindAll(c => u != null && c.su_id == u.su_id);
        }

        public List<UserUnion> GetUserUnion()
        {
            Sys_Union u = UnionOfPlayer();
            return Unions.Of(world).Members.Where(c => u != null && c.su_id == u.su_id).Select(c =>
            {
                RoleData r = world.Players[c.su_user_id].Role;
                return new UserUnion { sys_user_union = c, su_name = r.Sys_User.su_name, bb_id = r.Sys_User_Babys[0].bb_id, su_FC = r.Sys_User.su_FC };
            }).ToList();
        }
    }
}
