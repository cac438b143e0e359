// Stand-in for the game server's store and smelting commands (not rebuilt), written from the client's callers in
// src/ (StoreController, StoreItemObject, BabyExchangeController, SmeltingController, ForgeController).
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
        // The timed refresh the client asks for after the RefreshStore push: every store's goods, free.
        public void Refresh(RefreshType type)
        {
            foreach (Sys_User_Store s in Player.Role.Sys_User_Store.ToList())
                Restock(s.bs_id);
        }

        public bool RefreshStore(int bs_id)
        {
            Base_Store store = world.Data.BaseData.Base_Stores.First(c => c.bs_id == bs_id);
            if (!Pay(store.bs_refresh_price_type, store.bs_refresh_price))
                return false;
            Restock(bs_id);
            return true;
        }

        public bool BuyStoreItem(int suis_id)
        {
            Sys_User_Item_Store g = Player.Role.Sys_User_Item_Stores.Find(c => c.suis_id == suis_id);
            if (g == null || g.suis_buy_count <= 0 || !Pay(PriceType(g), g.suis_price))
                return false;
            Deliver(new List<Sys_User_Item_Store> { g });
            return true;
        }

        public bool BuyAllStoreItem(int bs_id)
        {
            List<Sys_User_Item_Store> goods = Player.Role.Sys_User_Item_Stores.Where(c => c.bs_id == bs_id && c.suis_buy_count > 0).ToList();
            var prices = goods.GroupBy(PriceType).Select(p => new { Type = p.Key, Sum = p.Sum(c => c.suis_price) }).ToList();
            var shortOf = prices.FirstOrDefault(p => Balance(p.Type) < p.Sum);
            if (shortOf != null)
                return Pay(shortOf.Type, shortOf.Sum);
            foreach (var p in prices)
                Pay(p.Type, p.Sum);
            Deliver(goods);
            return true;
        }

        public int GetMoneyTree()
        {
            Sys_User u = Player.Role.Sys_User;
            Sys_User_Daily_Notes n = Player.Role.Sys_User_Daily_Notes;
            Base_Money_Tree t = world.Data.BaseData.Base_Money_Trees.FirstOrDefault(c => c.bmt_level == u.su_level && c.bmt_count == n.sudn_money_tree_count + 1);
            Base_Vip_Reward v = world.Data.BaseData.Base_Vip_Rewards.FirstOrDefault(c => c.bvr_type == (int)VipRewardType.MoneyTreeCount && c.vip_level == u.su_vip);
            if (t != null && v != null && n.sudn_money_tree_count < v.bvr_count && Pay(t.bmt_price_type, t.bmt_price))
            {
                n.sudn_money_tree_count++;
                Player.Give(new List<ItemValue> { new ItemValue { nType = (int)DataType.Coin, nValue = t.bmt_get_money } });
            }
            return n.sudn_money_tree_count;
        }

        // Unworn equipment gives its be_convert_value in fusion value; unplaced, unlocked crew 10 blue stones each.
        public int Fusion(List<long> ids, GameItemType type, out List<ItemValue> itemValues)
        {
            RoleData r = Player.Role;
            Sys_User_Fusion f = r.Sys_User_Fusion;
            if (type == GameItemType.Equipment)
            {
                List<Sys_User_Equipment> gone = r.Sys_User_Equipments.FindAll(c => ids.Contains(c.sue_id) && c.sub_id == 0);
                int value = gone.Sum(c => world.Data.BaseData.Base_Equipments.First(b => b.be_id == c.be_id).be_convert_value);
                r.Sys_User_Equipments.RemoveAll(gone.Contains);
                f.suf_fusion_value += value;
                itemValues = new List<ItemValue> { new ItemValue { nType = (int)DataType.FushionValue, nValue = value } };
            }
            else
            {
                int value = 10 * r.Sys_User_Babys.RemoveAll(c => ids.Contains(c.sub_id) && c.sub_equip_pos == 0 && c.sub_is_lock == 0);
                f.suf_baby_fusion_blue_value += value;
                Player.Push(ClientCommand.UpdateSysUserDataValue, DataType.BabyFushionBlueValue, new List<long> { f.suf_baby_fusion_blue_value });
                itemValues = new List<ItemValue> { new ItemValue { nType = (int)DataType.BabyFushionBlueValue, nValue = value } };
            }
            return f.suf_fusion_value;
        }

        public Sys_User_Fusion ForgeEquipment(out List<ItemValue> itemValues)
        {
            Sys_User_Fusion f = Player.Role.Sys_User_Fusion;
            Base_Equipment b = world.Data.BaseData.Base_Equipments.First(c => c.be_id == f.suf_cur_be_id);
            itemValues = new List<ItemValue>();
            if (f.suf_fusion_value < b.be_convert_value)
                return f;
            f.suf_fusion_value -= b.be_convert_value;
            Sys_User_Equipment e = new Sys_User_Equipment { sue_id = world.NextId(), su_user_id = account.LoginID, be_id = b.be_id, be_star = 1, sue_quality = b.be_quality, sue_equip_type = b.be_equip_type, sue_level = 1, suea_group_id = Guid.NewGuid() };
            Player.Role.Sys_User_Equipments.Add(e);
            Player.Push(ClientCommand.UpdateSysUserEquipment, new List<Sys_User_Equipment> { e }, new List<Sys_User_Equipment_Extra_Attribute>());
            itemValues.Add(new ItemValue { nType = (int)GameItemType.Equipment, nItemID = b.be_id, nValue = 1, nUserID = e.sue_id });
            NextOffer(f);
            return f;
        }

        // A free refresh while any is left, else at the price of Base_Datas 100105.
        public Sys_User_Fusion RefreshForgeEquipment()
        {
            Sys_User_Fusion f = Player.Role.Sys_User_Fusion;
            Base_Data price = world.Data.BaseData.Base_Datas.FirstOrDefault(c => c.bd_id == (int)BaseDataType.RefreshForge);
            if (f.suf_cur_free_refresh > 0)
                f.suf_cur_free_refresh--;
            else if (price != null && !Pay(price.bd_type, price.bd_value ?? 0))
                return f;
            NextOffer(f);
            return f;
        }

        // The next forge offer: the next equipment (not internal) with a star-0 attribute row, round.
        void NextOffer(Sys_User_Fusion f)
        {
            List<Base_Equipment> all = world.Data.BaseData.Base_Equipments.FindAll(c => c.be_equip_type < (int)EquipType.TypeLine
                && world.Data.BaseData.Base_Equipment_Attributes.Exists(a => a.be_id == c.be_id && a.be_star == 0 && a.be_quality == c.be_quality));
            f.suf_cur_be_id = all[(all.FindIndex(c => c.be_id == f.suf_cur_be_id) + 1) % all.Count].be_id;
        }

        // New goods for a store: one of each of its Base_Item_Stores rows at full price; refreshed now.
        void Restock(int bs_id)
        {
            List<Sys_User_Item_Store> goods = world.Data.BaseData.Base_Item_Stores.Where(c => c.bs_id == bs_id).Select((b, i) => new Sys_User_Item_Store
            {
                suis_id = world.NextId(), su_user_id = account.LoginID, bis_id = b.bis_id, bs_id = bs_id, suis_pos = i,
                suis_discount = 10, suis_price = b.bis_price, suis_buy_count = b.bis_limit_count
            }).ToList();
            Player.Role.Sys_User_Item_Stores.RemoveAll(c => c.bs_id == bs_id);
            Player.Role.Sys_User_Item_Stores.AddRange(goods);
            Sys_User_Store s = Player.Role.Sys_User_Store.First(c => c.bs_id == bs_id);
            s.sus_refresh_time = DateTime.Now;
            Player.Push(ClientCommand.UpdateSysUserItemStore, goods, bs_id);
            Player.Push(ClientCommand.UpdateSysUserStore, new List<Sys_User_Store> { s });
        }

        // Hands over the goods (crew made here, the rest by Player.Give) and pushes their lowered buy counts.
        void Deliver(List<Sys_User_Item_Store> goods)
        {
            List<ItemValue> rest = new List<ItemValue>(), crew = new List<ItemValue>();
            foreach (Sys_User_Item_Store g in goods)
            {
                g.suis_buy_count--;
                Base_Item_Store b = world.Data.BaseData.Base_Item_Stores.First(c => c.bis_id == g.bis_id);
                (b.bis_item_type == (int)GameItemType.Baby ? crew : rest).Add(new ItemValue { nType = b.bis_item_type, nItemID = b.bis_item_id, nValue = b.bis_item_num });
            }
            if (crew.Count > 0)
            {
                Player.Push(ClientCommand.UpdateSysUserBaby, crew.SelectMany(c => Enumerable.Range(0, c.nValue).Select(i => NewBaby(c.nItemID))).ToList());
                Player.Push(ClientCommand.ShowItemList, crew);
            }
            if (rest.Count > 0)
                Player.Give(rest);
            Player.Push(ClientCommand.UpdateSysUserItemStore, goods, -1);
        }

        int PriceType(Sys_User_Item_Store g)
        {
            return world.Data.BaseData.Base_Item_Stores.First(c => c.bis_id == g.bis_id).bis_price_type;
        }
    }
}
