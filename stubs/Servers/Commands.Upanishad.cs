// Stand-in for the game server's upanishad commands (not rebuilt), written from the client's callers in src/
// (VisitController, UpanishadAutoVisit/AutoSellController, EquipmentDetails, UpanishadExchangeObject).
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
        // One visit, or with money (auto-visit) visits while the money spent stays within it; each pays the
        // current master's price, finds his upanishad (Base_Internal_Output_Items) and moves on to his
        // bio_next_id (after the last, back to the first). Finds of sellQuality or lower are comprehended at once.
        public List<Sys_User_Internal_Item> VisitMaster(Quality sellQuality, int money, out Sys_User_Internal sys_user_internal)
        {
            Sys_User_Internal si = sys_user_internal = Player.Role.Sys_User_Internals;
            List<Sys_User_Internal_Item> found = new List<Sys_User_Internal_Item>();
            int spent = 0;
            do
            {
                Base_Internal_Output master = UpanishadMaster(si.bio_id);
                if (UpanishadBag().Count() >= si.sui_pack_count || !Pay(master.bio_price_type, master.bio_price, false))
                    break;
                spent += master.bio_price;
                Base_Equipment e = UpanishadBase(world.Data.BaseData.Base_Internal_Output_Items.First(c => c.bio_id == master.bio_id).be_id);
                if (e.be_quality <= (int)sellQuality)
                    si.sui_hone_value += e.be_sell_price;
                else
                {
                    Sys_User_Internal_Item item = new Sys_User_Internal_Item { suii_id = world.NextId(), su_user_id = account.LoginID, be_id = e.be_id };
                    found.Add(item);
                    Player.Role.Sys_User_Internal_Items.Add(item);
                }
                si.bio_id = master.bio_next_id != 0 ? master.bio_next_id : world.Data.BaseData.Base_Internal_Outputs.Min(c => c.bio_id);
            }
            while (spent + UpanishadMaster(si.bio_id).bio_price <= money);
            return found;
        }

        // Answers the master now current, or 0 when the VIP level or the money falls short.
        public int CallMaster(int bio_id)
        {
            Base_Internal_Output master = UpanishadMaster(bio_id);
            if (Player.Role.Sys_User.su_vip < master.bio_call_vip_limit || !Pay(master.bio_call_price_type, master.bio_call_price, false))
                return 0;
            return Player.Role.Sys_User_Internals.bio_id = bio_id;
        }

        public List<Sys_User_Internal_Item> GetInternals()
        {
            List<Sys_User_Internal_Item> items = UpanishadBag().ToList();
            items.ForEach(UpanishadTake);
            return items;
        }

        public Sys_User_Internal_Item GetInternal(long suii_id)
        {
            Sys_User_Internal_Item item = UpanishadBag().First(c => c.suii_id == suii_id);
            UpanishadTake(item);
            return item;
        }

        public List<Sys_User_Internal_Item> SellInternals(Quality sellQuality, out int sumHoneValue)
        {
            List<Sys_User_Internal_Item> items = UpanishadBag().Where(c => UpanishadBase(c.be_id).be_quality <= (int)sellQuality).ToList();
            sumHoneValue = items.Sum(UpanishadComprehend);
            return items;
        }

        public Sys_User_Internal_Item SellInternal(long suii_id, out int sumHoneValue)
        {
            Sys_User_Internal_Item item = UpanishadBag().First(c => c.suii_id == suii_id);
            sumHoneValue = UpanishadComprehend(item);
            return item;
        }

        // The residual-page exchange (Base_Item_Stores of bs_id 3): takes the pages and adds the upanishad.
        public bool BuyItem(int bis_id)
        {
            Base_Item_Store row = world.Data.BaseData.Base_Item_Stores.First(c => c.bis_id == bis_id);
            Sys_User_Internal si = Player.Role.Sys_User_Internals;
            if (Player.Role.Sys_User.su_level < row.bis_level_lower_limit || si.sui_residual_page < row.bis_price)
                return false;
            si.sui_residual_page -= row.bis_price;
            Player.Push(ClientCommand.UpdateSysUserDataValue, DataType.ResidualPage, new List<long> { si.sui_residual_page });
            UpanishadAdd(row.bis_item_id);
            return true;
        }

        Base_Internal_Output UpanishadMaster(int bio_id)
        {
            return world.Data.BaseData.Base_Internal_Outputs.First(c => c.bio_id == bio_id);
        }

        Base_Equipment UpanishadBase(int be_id)
        {
            return world.Data.BaseData.Base_Equipments.First(c => c.be_id == be_id);
        }

        // What the visit bag holds.
        IEnumerable<Sys_User_Internal_Item> UpanishadBag()
        {
            return Player.Role.Sys_User_Internal_Items.Where(c => c.suii_is_delete != 1);
        }

        int UpanishadComprehend(Sys_User_Internal_Item item)
        {
            item.suii_is_delete = 1;
            Sys_User_Internal si = Player.Role.Sys_User_Internals;
            int gain = UpanishadBase(item.be_id).be_sell_price;
            si.sui_hone_value += gain;
            Player.Push(ClientCommand.UpdateSysUserDataValue, DataType.HoneValue, new List<long> { si.sui_hone_value });
            return gain;
        }

        // Picked up: the upanishad goes to the warehouse.
        void UpanishadTake(Sys_User_Internal_Item item)
        {
            item.suii_is_delete = 1;
            UpanishadAdd(item.be_id);
        }

        void UpanishadAdd(int be_id)
        {
            Base_Equipment e = UpanishadBase(be_id);
            Sys_User_Equipment eq = new Sys_User_Equipment { sue_id = world.NextId(), su_user_id = account.LoginID, be_id = be_id, sue_quality = e.be_quality, sue_equip_type = e.be_equip_type, sue_level = 1, suea_group_id = Guid.NewGuid() };
            Player.Role.Sys_User_Equipments.Add(eq);
            Player.Push(ClientCommand.UpdateSysUserEquipment, new List<Sys_User_Equipment> { eq }, new List<Sys_User_Equipment_Extra_Attribute>());
        }
    }
}
