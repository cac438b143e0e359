// Stand-in for the game server's adventure commands (not rebuilt), written from the client's callers in src/
// (BattleController, BattleCopyObject, SelectDifficultController, BattleCopyController, GameFastController,
// GameCountController, GameSettingController, OutLineFightInfoController). A fight is plain: the fielded crew
// against the copy's monsters (or its boss), each blow the attacker's attack, until one side falls; a win drops
// the copy's Base_Drops rows. Idle gains over time follow the map's fights per hour and win odds.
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
        // Plays the fight set by SetCopyFight, else one at the current map's copy.
        public FightResult FightHeartBeat(out List<FighterGroup> fighters, out List<FightData> fightDatas, out List<ItemValue> itemValue)
        {
            RoleData r = Player.Role;
            BaseData b = world.Data.BaseData;
            Sys_User_Fight_Notes notes = r.Sys_User_Fight_Notes;
            FightExtraMsg kind = (FightExtraMsg)notes.sufn_next_fight_extra_msg;
            Base_Copy bc = Fights.Copy(b, kind == FightExtraMsg.Invalid ? Fights.Map(b, r).bc_id : (int)notes.sufn_next_fight_id);
            Base_Copy_Group bcg = b.Base_Copy_Groups.First(c => c.bcg_id == bc.bcg_id);
            notes.sufn_next_fight_extra_msg = 0;
            notes.sufn_fight_time = DateTime.Now;

            List<Unit> units = r.Sys_User_Babys.Where(c => c.sub_equip_pos >= (int)FormationPos.Pos1).OrderBy(c => c.sub_equip_pos).Select(c =>
            {
                Base_Baby bb = b.Base_Babys.First(x => x.bb_id == c.bb_id);
                return new Unit(0, c.sub_ATC, new Fighter { pos = (FormationPos)c.sub_equip_pos, level = c.sub_level, name = c.sub_name, quality = c.sub_quality, atlas = bb.bb_atlas, sprite = bb.bb_sprite, hp = c.sub_HP });
            }).ToList();
            IEnumerable<Base_Copy_Monster> foes = kind == FightExtraMsg.NormalBoss
                ? new[] { new Base_Copy_Monster { bm_id = bc.bm_id, bcm_pos = (int)FormationPos.Pos1 } }
                : b.Base_Copy_Monsters.Where(c => c.bcm_group_id == bc.bcm_group_id);
            foreach (Base_Copy_Monster f in foes)
            {
                Base_Monster m = b.Base_Monsters.First(c => c.bm_id == f.bm_id);
                Base_Attribute a = b.Base_Attributes.First(c => c.ba_id == m.ba_id);
                units.Add(new Unit(1, a.ba_ATC, new Fighter { pos = (FormationPos)f.bcm_pos, level = m.bm_level, name = m.bm_name, quality = m.bm_quality, atlas = m.bs_atlas, sprite = m.bs_sprite, hp = a.ba_HP }));
            }

            fightDatas = new List<FightData>();
            while (units.Any(u => u.Side == 0 && u.Hp > 0) && units.Any(u => u.Side == 1 && u.Hp > 0))
            {
                foreach (Unit u in units)
                {
                    Unit foe = units.FirstOrDefault(c => c.Side != u.Side && c.Hp > 0);
                    if (u.Hp <= 0 || foe == null)
                        continue;
                    int hurt = Math.Max(1, u.Atc);
                    foe.Hp = Math.Max(0, foe.Hp - hurt);
                    fightDatas.Add(new FightData { index = u.Side, attackerPos = u.Fighter.pos, bs_id = -1, hurtDatas = new List<HurtData> { new HurtData { hurt_hp = hurt, cur_hp = foe.Hp, injuredPos = foe.Fighter.pos } } });
                }
            }
            List<Fighter> foeFighters = units.Where(u => u.Side == 1).Select(u => u.Fighter).ToList();
            fighters = new List<FighterGroup>
            {
                new FighterGroup { name = r.Sys_User.su_name, level = r.Sys_User.su_level, bg = string.Empty, fighters = units.Where(u => u.Side == 0).Select(u => u.Fighter).ToList() },
                // Named as the client flags the fight it asked for.
                new FighterGroup { name = kind == FightExtraMsg.NormalBoss || kind == FightExtraMsg.DailyCopy ? bc.bc_name : bcg.bcg_name,
                    level = foeFighters.Count == 0 ? 0 : foeFighters.Max(f => f.level), bg = bcg.bcm_bg, fighters = foeFighters },
            };
            bool win = units.Any(u => u.Side == 0 && u.Hp > 0);
            // A won boss, daily or challenge fight passes its copy (the rank's copy tab).
            if (win && kind != FightExtraMsg.Invalid)
                r.Sys_User_Copy_Groups.Find(c => c.bcg_id == bc.bcg_id).sucg_is_pass = 1;
            itemValue = win ? Fights.Drops(b, bc, 1) : new List<ItemValue>();
            if (itemValue.Count > 0)
                Player.Give(itemValue);
            return win ? FightResult.Win : FightResult.Lose;
        }

        // NormalCopy moves the idle fight to that map; a boss, daily or challenge fight is played next,
        // counted against today's attempts.
        public bool SetCopyFight(int next_fight_id, FightExtraMsg extraMsg)
        {
            RoleData r = Player.Role;
            BaseData b = world.Data.BaseData;
            Base_Copy bc = extraMsg == FightExtraMsg.DailyCopy ? b.Base_Copys.Find(c => c.bc_id == next_fight_id) : null;
            Base_Copy_Group bcg = b.Base_Copy_Groups.Find(c => c.bcg_id == (bc != null ? bc.bcg_id : next_fight_id));
            Sys_User_Copy_Group own = bcg == null ? null : r.Sys_User_Copy_Groups.Find(c => c.bcg_id == bcg.bcg_id);
            if (own == null)
                return false;
            if (extraMsg == FightExtraMsg.NormalCopy)
            {
                r.Sys_User_Fight_Notes.sufn_cur_bcg_id = bcg.bcg_id;
                return true;
            }
            bc = bc ?? Fights.Copy(b, bcg.bc_id);
            if (extraMsg == FightExtraMsg.NormalBoss)
            {
                Base_Vip_Reward count = Fights.Vip(b, r, VipRewardType.DailyBossFight);
                if (count == null || r.Sys_User_Daily_Notes.sudn_fight_boss_count >= count.bvr_count)
                    return false;
                r.Sys_User_Daily_Notes.sudn_fight_boss_count++;
                Player.Push(ClientCommand.UpdateSysUserDailyNotes, r.Sys_User_Daily_Notes);
            }
            else
            {
                if (bc.bc_level > r.Sys_User.su_level || own.sucg_daily_fight_count >= bcg.bcg_limit_daily_fight_count)
                    return false;
                own.sucg_daily_fight_count++;
                Player.Push(ClientCommand.UpdateSysUserCopyGroup, new List<Sys_User_Copy_Group> { own });
            }
            r.Sys_User_Fight_Notes.sufn_next_fight_id = bc.bc_id;
            r.Sys_User_Fight_Notes.sufn_next_fight_extra_msg = (int)extraMsg;
            return true;
        }

        // One more boss attempt today, at the price of the day's next purchase.
        public Sys_User_Daily_Notes BuyBossFightCount()
        {
            BaseData b = world.Data.BaseData;
            Sys_User_Daily_Notes n = Player.Role.Sys_User_Daily_Notes;
            Base_Vip_Reward count = Fights.Vip(b, Player.Role, VipRewardType.BuyBossFight);
            Base_Price price = b.Base_Prices.Find(c => c.bp_type == (int)BasePriceType.BuyBossFight && c.bp_count == n.sudn_buy_fight_boss_count + 1);
            if (count != null && n.sudn_buy_fight_boss_count < count.bvr_count && price != null && Pay(price.bp_money_type, price.bp_money, false))
            {
                n.sudn_buy_fight_boss_count++;
                n.sudn_fight_boss_count--;
            }
            return n;
        }

        // An hour of the current map's idle gains at once, at the price of the day's next quick fight.
        public List<ItemValue> FastFight()
        {
            BaseData b = world.Data.BaseData;
            Sys_User_Daily_Notes n = Player.Role.Sys_User_Daily_Notes;
            Base_Vip_Reward count = Fights.Vip(b, Player.Role, VipRewardType.DailyFastFight);
            Base_Price price = b.Base_Prices.Find(c => c.bp_type == (int)BasePriceType.FastFight && c.bp_count == n.sudn_fast_fight_count + 1);
            if (count == null || n.sudn_fast_fight_count >= count.bvr_count || price == null || !Pay(price.bp_money_type, price.bp_money, false))
                return null;
            n.sudn_fast_fight_count++;
            List<ItemValue> goods = Fights.Gains(b, Player.Role, 3600, out _, out _);
            if (goods.Count > 0)
                Player.Give(goods);
            return goods;
        }

        // The current map's rates per hour.
        public FightStatistics GetFightStatistics()
        {
            int fights, wins;
            List<ItemValue> hour = Fights.Gains(world.Data.BaseData, Player.Role, 3600, out fights, out wins);
            Func<int, int> sum = t => hour.Where(c => c.nType == t).Sum(c => c.nValue);
            return new FightStatistics
            {
                FightCountPerHour = fights,
                WinOdds = fights == 0 ? 0 : wins * 100 / fights,
                PerFightUseSeconds = fights == 0 ? 0 : 3600 / fights,
                CoinPerHour = sum((int)DataType.Coin),
                UserExpPerHour = sum((int)DataType.UserExp),
                DropEquipmentPerHour = sum((int)GameItemType.Equipment),
            };
        }

        public bool GameSeting(List<Quality> qualitys, bool isOpenChat, out Sys_User_Seting sys_user_seting)
        {
            sys_user_seting = Player.Role.Sys_User_Seting;
            sys_user_seting.sus_sell_quality = qualitys.Aggregate(0, (m, q) => m | 1 << ((int)q - (int)Quality.Fourth));
            sys_user_seting.sus_chat_open = isOpenChat ? 1 : 0;
            return true;
        }

        // The idle gains since the last fight (none for a player who never fought); a null list closes the popup.
        public List<ItemValue> GetOffLineFight(out int time_second, out int fightCount, out int winCount, out string bcg_name)
        {
            BaseData b = world.Data.BaseData;
            Sys_User_Fight_Notes notes = Player.Role.Sys_User_Fight_Notes;
            time_second = notes.sufn_fight_time == default(DateTime) ? 0 : (int)(DateTime.Now - notes.sufn_fight_time).TotalSeconds;
            bcg_name = Fights.Map(b, Player.Role).bcg_name;
            List<ItemValue> goods = Fights.Gains(b, Player.Role, time_second, out fightCount, out winCount);
            if (fightCount == 0)
                return null;
            notes.sufn_fight_time = DateTime.Now;
            if (goods.Count > 0)
                Player.Give(goods);
            return goods;
        }
    }

    file class Unit
    {
        public readonly int Side, Atc;
        public readonly Fighter Fighter;
        public int Hp;

        public Unit(int side, int atc, Fighter f)
        {
            Side = side;
            Atc = atc;
            Fighter = f;
            Hp = f.hp;
        }
    }

    file static class Fights
    {
        public static Base_Copy_Group Map(BaseData b, RoleData r)
        {
            return b.Base_Copy_Groups.First(c => c.bcg_id == r.Sys_User_Fight_Notes.sufn_cur_bcg_id);
        }

        public static Base_Copy Copy(BaseData b, int bcId)
        {
            return b.Base_Copys.First(c => c.bc_id == bcId);
        }

        public static Base_Vip_Reward Vip(BaseData b, RoleData r, VipRewardType type)
        {
            return b.Base_Vip_Rewards.Find(c => c.vip_level == r.Sys_User.su_vip && c.bvr_type == (int)type);
        }

        // The copy's drop rows, times the wins.
        public static List<ItemValue> Drops(BaseData b, Base_Copy bc, int wins)
        {
            return b.Base_Drops.Where(c => c.bd_group_id == bc.bd_group_id && wins > 0)
                .Select(c => new ItemValue { nType = c.bd_item_type, nItemID = c.bd_item_id, nValue = c.bd_item_num * wins }).ToList();
        }

        public static List<ItemValue> Gains(BaseData b, RoleData r, int seconds, out int fights, out int wins)
        {
            Base_Copy_Group map = Map(b, r);
            fights = (int)((long)seconds * map.bcg_fight_per_hour / 3600);
            wins = fights * map.bcg_win_odds / 100;
            return Drops(b, Copy(b, map.bc_id), wins);
        }
    }
}
