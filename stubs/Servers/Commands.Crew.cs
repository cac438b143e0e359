// Stand-in for the game server's crew commands (not rebuilt), written from the client's callers in src/:
// recruit, line-up, level up, rank/star up, training and lock, served the plainest way their names and the
// client's handling imply.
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
        // The training result waiting for SaveBabyCulture: HP, ATC, INP, DEF.
        Sys_User_Baby cultureBaby;
        int[] culture;

        BaseData Tables { get { return world.Data.BaseData; } }

        // Draws bbsp_get_count crew members from the price's pool in turn; a single thousand draw is free once
        // a day.
        public List<ItemValue> EnlistBaby(int bbsp_id, out Sys_User_Baby_Store sys_user_baby_store)
        {
            Sys_User_Baby_Store store = sys_user_baby_store = Player.Role.Sys_User_Baby_Store;
            Base_Baby_Stroe_Price price = Tables.Base_Baby_Stroe_Prices.First(c => c.bbsp_id == bbsp_id);
            bool thousand = price.bbsp_type == (int)BabyStoreType.Thousand;
            if (thousand && price.bbsp_get_count == 1 && store.subs_thousand_free_time <= DateTime.Now)
                store.subs_thousand_free_time = DateTime.Now.AddDays(1);
            else if (!Pay(price.bbsp_money_type, price.bbsp_money))
                return null;
            List<Base_Baby_Store> pool = Tables.Base_Baby_Stores.Where(c => c.bbs_type == price.bbs_type).ToList();
            List<Sys_User_Baby> babies = new List<Sys_User_Baby>();
            for (int i = 0; i < price.bbsp_get_count; i++)
                babies.Add(NewBaby(pool[(thousand ? store.subs_thousand++ : store.subs_hundred++) % pool.Count].item_id));
            Player.Push(ClientCommand.UpdateSysUserBaby, babies);
            return babies.Select(b => new ItemValue { nType = (int)GameItemType.Baby, nItemID = b.bb_id, nUserID = b.sub_id, nValue = 1 }).ToList();
        }

        // Puts the crew member at the position; one already there takes the member's old position.
        public List<Sys_User_Baby> Lineup(long sub_id, FormationPos pos)
        {
            Sys_User_Baby baby = CrewBaby(sub_id);
            List<Sys_User_Baby> changed = new List<Sys_User_Baby> { baby };
            Sys_User_Baby there = Player.Role.Sys_User_Babys.Find(c => c.sub_equip_pos == (int)pos && c != baby);
            if (there != null)
            {
                there.sub_equip_pos = baby.sub_equip_pos;
                changed.Add(there);
            }
            baby.sub_equip_pos = (int)pos;
            return changed;
        }

        // Takes the experience items and adds their exp; each level reached adds the growth row's stats.
        public Sys_User_Baby BabyLevelUp(int sub_id, int bi_id, int num, out Sys_User_Item sys_user_item)
        {
            Sys_User_Baby baby = CrewBaby(sub_id);
            Sys_User_Item item = sys_user_item = Player.Role.Sys_User_Items.Find(c => c.bi_id == bi_id);
            if (item == null || item.sui_num < num)
                return null;
            item.sui_num -= num;
            baby.sub_exp += Tables.Base_Items.First(c => c.bi_id == bi_id).bi_value * num;
            Base_Baby_Level_Up need;
            while ((need = Tables.Base_Baby_Level_Ups.Find(c => c.bblu_level == baby.sub_level)) != null && baby.sub_exp >= need.bblu_level_up_exp)
            {
                Base_Baby_Growth g = CrewGrowth(baby) ?? new Base_Baby_Growth();
                baby.sub_exp -= need.bblu_level_up_exp;
                baby.sub_level++;
                baby.sub_HP += g.bbg_HP;
                baby.sub_ATC += g.bbg_ATC;
                baby.sub_INP += g.bbg_INP;
                baby.sub_DEF += g.bbg_DEF;
            }
            return baby;
        }

        // Moves the crew member to the next growth row (star or quality) for its price and materials; its
        // stats become those the client previews.
        public Sys_User_Baby BabyLeveUpStar(long sub_id)
        {
            Sys_User_Baby baby = CrewBaby(sub_id);
            Base_Baby_Growth g = CrewGrowth(baby);
            Base_Baby_Growth next = g == null ? null : Tables.Base_Baby_Growths.Find(c => c.bbg_id == g.bbg_next_id);
            if (next == null || baby.sub_level < g.bbg_level_up_star_level || !CrewItems(g.bmc_material_group_id, 1, false)
                || !Pay(g.bbg_level_up_star_price_type, g.bbg_level_up_star_price))
                return null;
            CrewItems(g.bmc_material_group_id, 1, true);
            Base_Baby bb = Tables.Base_Babys.First(c => c.bb_id == baby.bb_id);
            Base_Attribute a = Tables.Base_Attributes.First(c => c.ba_id == bb.ba_id);
            Base_Baby_Level_Star star = Tables.Base_Baby_Level_Stars.First(c => c.bb_base_quality == bb.bb_quality && c.bb_new_quality == next.bbg_quality && c.bb_star == next.bbg_star);
            baby.sub_quality = next.bbg_quality;
            baby.sub_star = next.bbg_star;
            baby.sub_HP = a.ba_HP + next.bbg_HP * (baby.sub_level - 1) + star.ba_HP;
            baby.sub_ATC = a.ba_ATC + next.bbg_ATC * (baby.sub_level - 1) + star.ba_ATC;
            baby.sub_INP = a.ba_INP + next.bbg_INP * (baby.sub_level - 1) + star.ba_INP;
            baby.sub_DEF = a.ba_DEF + next.bbg_DEF * (baby.sub_level - 1) + star.ba_DEF;
            return baby;
        }

        // Takes the training's materials num times over; the result (each stat +num) waits for SaveBabyCulture.
        // Refused past what remains of the cap, reckoned as the client shows it (LabelCultureLimit).
        public int[] BabyCulture(long sub_id, int bbc_id, int num)
        {
            Base_Baby_Culture c = Tables.Base_Baby_Cultures.Find(x => x.bbc_id == bbc_id);
            Sys_User_Baby baby = CrewBaby(sub_id);
            if (4 * num > CrewGrowth(baby).bbg_extra_piont * baby.sub_level - baby.sub_extra_HP - baby.sub_extra_ATC - baby.sub_extra_INP - baby.sub_extra_DEF)
            {
                Player.Push(ClientCommand.ShowMessage, "已达培养上限.");
                return new int[0];
            }
            if (c == null || !CrewItems(c.bmc_material_group_id, num, true))
                return new int[0];
            cultureBaby = baby;
            culture = new[] { num, num, num, num };
            return culture;
        }

        public Sys_User_Baby SaveBabyCulture()
        {
            Sys_User_Baby baby = cultureBaby;
            if (baby == null)
                return null;
            baby.sub_extra_HP += culture[0];
            baby.sub_extra_ATC += culture[1];
            baby.sub_extra_INP += culture[2];
            baby.sub_extra_DEF += culture[3];
            cultureBaby = null;
            return baby;
        }

        public bool LockBaby(long sub_id)
        {
            Sys_User_Baby baby = CrewBaby(sub_id);
            baby.sub_is_lock = baby.sub_is_lock == 1 ? 0 : 1;
            return true;
        }

        Sys_User_Baby CrewBaby(long sub_id)
        {
            return Player.Role.Sys_User_Babys.First(c => c.sub_id == sub_id);
        }

        Base_Baby_Growth CrewGrowth(Sys_User_Baby baby)
        {
            return Tables.Base_Baby_Growths.Find(c => c.bb_id == baby.bb_id && c.bbg_quality == baby.sub_quality && c.bbg_star == baby.sub_star);
        }

        // Whether the player holds the material group's items times over; take also takes them and pushes them.
        bool CrewItems(int group, int times, bool take)
        {
            foreach (Base_Material_Cost c in Tables.Base_Material_Costs.Where(c => c.bmc_material_group_id == group && c.bmc_material_type == (int)GameItemType.Item))
            {
                Sys_User_Item item = Player.Role.Sys_User_Items.Find(i => i.bi_id == c.bmc_material_id);
                if (item == null || item.sui_num < c.bmc_material_num * times)
                    return false;
                if (take)
                {
                    item.sui_num -= c.bmc_material_num * times;
                    Player.Push(ClientCommand.UpdateSysUserItem, new List<Sys_User_Item> { item });
                }
            }
            return true;
        }
    }
}
