// Stand-in for the game server's gear and warehouse commands (not rebuilt), written from the client's callers
// in src/. A piece that leaves the player (sold) is pushed once more with sub_id -1, which no screen lists.
using System.Collections.Generic;
using System.Linq;
using GameLib.BetterSerialize;
using GameServer.BaseModel;
using GameServer.IService;
using GameServer.Model;
using GameServer.ShareModel;

namespace Servers
{
    partial class Commands
    {
        public bool EquipEquipment(long sub_id, long sue_id)
        {
            Sys_User_Equipment piece = Player.Role.Sys_User_Equipments.Find(c => c.sue_id == sue_id);
            if (piece == null || piece.sub_id != 0)
                return false;
            Sys_User_Equipment old = Player.Role.Sys_User_Equipments.Find(c => c.sub_id == sub_id && c.sue_equip_type == piece.sue_equip_type);
            return WearGear(sub_id, piece.sue_equip_type, piece, old);
        }

        public bool UnEquipEquipment(long sub_id, int sue_equip_type)
        {
            Sys_User_Equipment old = Player.Role.Sys_User_Equipments.Find(c => c.sub_id == sub_id && c.sue_equip_type == sue_equip_type);
            return old != null && WearGear(sub_id, sue_equip_type, null, old);
        }

        public bool LevelUpEquipmentStar(long sue_id)
        {
            Sys_User_Equipment piece = Player.Role.Sys_User_Equipments.Find(c => c.sue_id == sue_id);
            List<Base_Equipment_Attribute> rows = world.Data.BaseData.Base_Equipment_Attributes;
            Base_Equipment_Attribute curr = piece == null ? null : rows.Find(c => c.be_id == piece.be_id && c.be_quality == piece.sue_quality && c.be_star == piece.be_star);
            if (curr == null || !rows.Exists(c => c.be_id == piece.be_id && c.be_quality == piece.sue_quality && c.be_star == piece.be_star + 1))
                return false;
            List<Base_Material_Cost> costs = world.Data.BaseData.Base_Material_Costs.FindAll(c => c.bmc_material_group_id == curr.bmc_material_group_id);
            if (!costs.TrueForAll(c => GearOwned(c.bmc_material_type, c.bmc_material_id) >= c.bmc_material_num))
                return false;
            costs.ForEach(c => GearTake(c.bmc_material_type, c.bmc_material_id, c.bmc_material_num));
            piece.be_star++;
            PushGear(piece);
            return true;
        }

        public bool LevelUpInternal(long sue_id)
        {
            Sys_User_Equipment piece = Player.Role.Sys_User_Equipments.Find(c => c.sue_id == sue_id);
            Base_Equipment curr = piece == null ? null : world.Data.BaseData.Base_Equipments.Find(c => c.be_id == piece.be_id);
            Base_Equipment next = curr == null ? null : world.Data.BaseData.Base_Equipments.Find(c => c.be_type == curr.be_type && c.be_quality == piece.sue_quality && c.be_level == piece.sue_level + 1);
            Base_Internal_Level_Up cost = next == null ? null : world.Data.BaseData.Base_Internal_Level_Ups.Find(c => c.bilu_quality == piece.sue_quality && c.bilu_level == piece.sue_level);
            if (cost == null || Player.Role.Sys_User_Internals.sui_hone_value < cost.bilu_level_up_exp)
                return false;
            GearTake((int)DataType.HoneValue, 0, cost.bilu_level_up_exp);
            piece.sue_level++;
            piece.be_id = next.be_id;
            PushGear(piece);
            return true;
        }

        public int SellItem(long sell_item_id, GameItemType type)
        {
            return SellGear(Player.Role.Sys_User_Equipments.FindAll(c => c.sue_id == sell_item_id && c.sub_id == 0));
        }

        // Not what was levelled or starred up: pieces come at level 1 and star 1 at most (as the forge makes them).
        public int SellItemByQuality(GameItemType type, Quality quality)
        {
            return SellGear(Player.Role.Sys_User_Equipments.FindAll(c => c.sub_id == 0 && c.sue_quality == (int)quality && c.sue_level <= 1 && c.be_star <= 1
                && (type == GameItemType.Equipment ? c.sue_equip_type < (int)EquipType.TypeLine : c.sue_equip_type > (int)EquipType.TypeLine)));
        }

        public Sys_User_Pack BuyPackCount(GameItemType type)
        {
            Sys_User_Pack pack = Player.Role.Sys_User_Packs.Find(c => c.sup_type == (int)type);

            Base_Pack_Price price = pack == null ? null : world.Data.BaseData.Base_Pack_Prices.Find(c => c.bpp_type == pack.sup_type && c.bpp_buy_count == pack.sup_buy_count + 1);
            if (price == null || GearOwned(price.bpp_price_type, 0) < price.bpp_price)
                return null;
            GearTake(price.bpp_price_type, 0, price.bpp_price);
            pack.sup_num += price.bpp_open_count;
            pack.sup_buy_count++;
            return pack;
        }

        // Puts piece (or nothing) into the crew member's slot, back in the warehouse what was there.
        bool WearGear(long sub_id, int type, Sys_User_Equipment piece, Sys_User_Equipment old)
        {
            Sys_User_Baby baby = Player.Role.Sys_User_Babys.Find(c => c.sub_id == sub_id);
            List<BabyEquipState> slots = baby == null ? null : Serialization.DeserializeFrom<List<BabyEquipState>>(baby.sub_equipment, 0, out _);
            BabyEquipState slot = slots == null ? null : slots.Find(c => c.sue_equip_type == type && c.openQuality <= baby.sub_quality);
            if (slot == null)
                return false;
            List<Sys_User_Equipment> changed = new List<Sys_User_Equipment>();
            if (old != null)
            {
                old.sub_id = 0;
                changed.Add(old);
            }
            if (piece != null)
            {
                piece.sub_id = sub_id;
                changed.Add(piece);
            }
            slot.sue_id = piece == null ? 0 : piece.sue_id;
            baby.sub_equipment = World.Bytes(slots);
            Player.Push(ClientCommand.UpdateSysUserBaby, new List<Sys_User_Baby> { baby });
            PushGear(changed.ToArray());
            return true;
        }

        int SellGear(List<Sys_User_Equipment> pieces)
        {
            int paid = 0;
            foreach (Sys_User_Equipment piece in pieces)
            {
                Base_Equipment b = world.Data.BaseData.Base_Equipments.Find(c => c.be_id == piece.be_id);
                Player.Role.Sys_User_Equipments.Remove(piece);
                piece.sub_id = -1;
                GearTake(b.be_sell_price_type, 0, -b.be_sell_price);
                paid += b.be_sell_price;
            }
            PushGear(pieces.ToArray());
            return paid;
        }

        void PushGear(params Sys_User_Equipment[] pieces)
        {
            Player.Push(ClientCommand.UpdateSysUserEquipment, pieces.ToList(), new List<Sys_User_Equipment_Extra_Attribute>());
        }

        long GearOwned(int type, int id)
        {
            Sys_User_Item item = Player.Role.Sys_User_Items.Find(c => c.bi_id == id);
            switch ((DataType)type)
            {
                case DataType.Coin:
                    return Player.Role.Sys_User.su_coin;
                case DataType.Gold:
                    return Player.Role.Sys_User.su_gold;
                case DataType.HoneValue:
                    return Player.Role.Sys_User_Internals.sui_hone_value;
            }
            return type == (int)GameItemType.Item && item != null ? item.sui_num : 0;
        }

        // Takes num (a negative num gives) of a money or an item and pushes its new value.
        void GearTake(int type, int id, int num)
        {
            if (type == (int)GameItemType.Item)
            {
                Sys_User_Item item = Player.Role.Sys_User_Items.Find(c => c.bi_id == id);
                item.sui_num -= num;
                Player.Push(ClientCommand.UpdateSysUserItem, new List<Sys_User_Item> { item });
                return;
            }
            if (type == (int)DataType.Coin)
                Player.Role.Sys_User.su_coin -= num;
            else if (type == (int)DataType.Gold)
                Player.Role.Sys_User.su_gold -= num;
            else
                Player.Role.Sys_User_Internals.sui_hone_value -= num;
            Player.Push(ClientCommand.UpdateSysUserDataValue, (DataType)type, new List<long> { GearOwned(type, id) });
            if (type == (int)DataType.Gold)
                Consume(num);
        }
    }
}
