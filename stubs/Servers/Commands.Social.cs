// Stand-in for the game server's social, reward and activity commands (not rebuilt), written from the client's
// callers in src/ (ChatPanelController, RankController, RankObject, RewardUIMgr, ActivityUIMgr): chat, ranks,
// tasks, the month card, activity rewards, invite codes and the activity store.
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer.IService;
using GameServer.Model;
using GameServer.ShareModel;

namespace Servers
{
    partial class Commands
    {
        // A chat line goes to every connected player.
        public void SendToServer(string chatMsg)
        {
            Sys_User u = Player.Role.Sys_User;
            ChatInfo chat = new ChatInfo { PlayerName = u.su_name, PlayerVIP = u.su_vip, ChatContent = chatMsg, ChatTime = DateTime.Now };
            foreach (Player p in world.Players.Values)
                p.Push(ClientCommand.ReceiveChatMessage, chat);
        }

        // All players by level or FC; the copy rank holds those who passed a copy, by the highest one.
        public List<RankData> GetRanks(RankType type)
        {
            return (from p in world.Players.Values
                    let u = p.Role.Sys_User
                    let copy = p.Role.Sys_User_Copy_Groups.Where(c => c.sucg_is_pass == 1).Select(c => c.bcg_id).DefaultIfEmpty().Max()
                    where type != RankType.CopyRank || copy > 0
                    orderby type == RankType.LevelRank ? u.su_level : type == RankType.FCRank ? u.su_FC : copy descending
                    select new RankData
                    {
                        su_user_id = u.su_user_id, su_name = u.su_name, su_vip = u.su_vip, su_level = u.su_level, su_FC = u.su_FC,
                        bcg_name = world.Data.BaseData.Base_Copy_Groups.Where(c => c.bcg_id == copy).Select(c => c.bcg_name).FirstOrDefault()
                    }).ToList();
        }

        public RoleData UserView(long su_user_id)
        {
            return world.Players.GetValueOrDefault(su_user_id)?.Role;
        }

        // A finished task's drops; the claimed task leaves the list.
        public bool GetTaskReward(int sut_id)
        {
            Sys_User_Task task = Player.Role.Sys_User_Tasks.Find(c => c.sut_id == sut_id);
            if (task == null || task.sut_is_over != 1)
                return false;
            Player.Role.Sys_User_Tasks.Remove(task);
            task.sut_is_get_reward = 1;
            int group = world.Data.BaseData.Base_Tasks.First(c => c.bt_id == task.bt_id).bd_group_id;
            Player.Give(world.Data.BaseData.Base_Drops.Where(c => c.bd_group_id == group)
                .Select(c => new ItemValue { nType = c.bd_item_type, nItemID = c.bd_item_id, nValue = c.bd_item_num }).ToList());
            Player.Push(ClientCommand.UpdateSysUserTask, task);
            return true;
        }

        // A month card (a recharge of the month-card product) lasts 30 days; true while today's reward is unclaimed.
        public bool GetMonthCard(out int lastDays)
        {
            Sys_User_Recharge card = Player.Role.Sys_User_Recharges.Where(c => c.br_id == SocialState.MonthCard(world).br_id).OrderBy(c => c.sur_time).LastOrDefault();
            lastDays = card == null ? 0 : Math.Max(0, 30 - (DateTime.Today - card.sur_time.Date).Days);
            return lastDays > 0 && SocialState.CardClaims.GetValueOrDefault(Player) != DateTime.Today;
        }

        public bool GetMonthCardReward()
        {
            if (!GetMonthCard(out _))
                return false;
            SocialState.CardClaims[Player] = DateTime.Today;
            Player.Give(new List<ItemValue> { new ItemValue { nType = (int)DataType.Gold, nValue = SocialState.MonthCard(world).br_gold } });
            return true;
        }

        public Sys_User_Activity GetActivityReward(int sua_id)
        {
            Sys_User_Activity a = Player.Role.Sys_User_Activitys.Find(c => c.sua_id == sua_id);
            if (a != null && a.sua_is_over == 1 && a.sua_is_get_reward == 0)
            {
                a.sua_is_get_reward = 1;
                Player.Give(SocialState.Goods(Player.Role.Sys_Activity_Rewards.Find(c => c.sar_id == a.sar_id).sar_reward));
            }
            return a;
        }

        // Another player's code completes the first reward of the invite activity, once.
        public bool InputInviteCode(string su_invite_code)
        {
            Sys_Activity invite = Player.Role.Sys_Activitys.Find(c => c.sa_type == (int)ActivityType.Invite_Players);
            Sys_Activity_Reward first = Player.Role.Sys_Activity_Rewards.Where(c => c.sa_id == invite.sa_id).OrderBy(c => c.sar_pos).First();
            Sys_User_Activity done = Player.Role.Sys_User_Activitys.Find(c => c.sar_id == first.sar_id);
            if (string.IsNullOrEmpty(su_invite_code) || su_invite_code == Player.Role.Sys_User.su_invite_code || done.sua_is_over == 1
                || !world.Players.Values.Any(p => p.Role.Sys_User.su_invite_code == su_invite_code))
                return false;
            done.sua_is_over = 1;
            done.sua_progress = 1;
            Player.Push(ClientCommand.UpdateSysUserActivitys, new List<Sys_User_Activity> { done });
            return true;
        }

        public List<Sys_User_Activity_Store> GetActivityStoreRecord(Guid sa_id)
        {
            return Player.Role.Sys_Activity_Stores.Where(c => c.sa_id == sa_id).Select(c => SocialState.Record(world, Player, c.sas_id)).ToList();
        }

        // Within the VIP, per-player and server-wide limits, takes the price and gives the goods.
        public Sys_User_Activity_Store BuyActivityStoreItem(int sas_id)
        {
            Sys_Activity_Store s = Player.Role.Sys_Activity_Stores.Find(c => c.sas_id == sas_id);
            Sys_User_Activity_Store r = SocialState.Record(world, Player, sas_id);
            if (s.sas_vip_limit > Player.Role.Sys_User.su_vip || r.suas_num >= s.sas_limit_per_user_count || r.suas_server_num >= s.sas_limit_server_count
                || !Pay(s.sas_price_type, s.sas_price))
                return r;
            r.suas_num++;
            r.suas_server_num++;
            Player.Give(SocialState.Goods(s.sas_items));
            return r;
        }

        // Gems paid count toward the accumulated-spend activity (Sum_Consume): each of its rewards' progress
        // grows, finished at the reward's target (the last number of sar_complete).
        void Consume(int gems)
        {
            RoleData r = Player.Role;
            List<Sys_User_Activity> changed = new List<Sys_User_Activity>();
            foreach (Sys_Activity_Reward reward in r.Sys_Activity_Rewards.Where(c => r.Sys_Activitys.Exists(a => a.sa_id == c.sa_id && a.sa_type == (int)ActivityType.Sum_Consume)))
            {
                Sys_User_Activity a = r.Sys_User_Activitys.Find(c => c.sar_id == reward.sar_id);
                if (a == null)
                    continue;
                a.sua_progress += gems;
                if (a.sua_progress >= int.Parse(reward.sar_complete.Split(',').Last()))
                    a.sua_is_over = 1;
                changed.Add(a);
            }
            if (changed.Count > 0)
                Player.Push(ClientCommand.UpdateSysUserActivitys, changed);
        }
    }

    file static class SocialState
    {
        // The day each player last claimed the month card's reward.
        public static readonly Dictionary<Player, DateTime> CardClaims = new Dictionary<Player, DateTime>();
        // What each player bought in the activity stores.
        static readonly Dictionary<Player, List<Sys_User_Activity_Store>> bought = new Dictionary<Player, List<Sys_User_Activity_Store>>();

        public static GameServer.BaseModel.Base_Recharge MonthCard(World world)
        {
            return world.Data.BaseData.Base_Recharges.Find(c => c.br_type == (int)RechargeType.MonthCard);
        }

        // "id,type,count;..." as the activity rows list their goods.
        public static List<ItemValue> Goods(string list)
        {
            return list.Split(';').Select(s => s.Split(','))
                .Select(s => new ItemValue { nItemID = int.Parse(s[0]), nType = int.Parse(s[1]), nValue = int.Parse(s[2]) }).ToList();
        }

        // The player's record of one store entry, with what all players bought of it.
        public static Sys_User_Activity_Store Record(World world, Player p, int sas_id)
        {
            List<Sys_User_Activity_Store> mine;
            if (!bought.TryGetValue(p, out mine))
                bought[p] = mine = new List<Sys_User_Activity_Store>();
            Sys_User_Activity_Store r = mine.Find(c => c.sas_id == sas_id);
            if (r == null)
                mine.Add(r = new Sys_User_Activity_Store { suas_id = world.NextId(), su_user_id = p.Account.LoginID, sas_id = sas_id });
            r.suas_server_num = bought.Values.Sum(l => l.Where(c => c.sas_id == sas_id).Sum(c => c.suas_num));
            return r;
        }
    }
}
