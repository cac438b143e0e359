/*
 * Adds fate bonuses to one baby's already summed stats. StatisticsFate takes the Base_Fates rows
 * for the baby's bb_id and snapshots the incoming stats. _statisticsFateItem skips rows whose
 * unlock quality the baby lacks, then runs one of three Check methods on the role's placed babies
 * or on this baby's own equipment. Each passing row adds a percentage of the snapshot into
 * base_attribute, so base and equipment stats must be summed before this is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer.Model;
using GameServer.ShareModel;
using GameServer.BaseModel;

namespace GameServer.Service.Fight
{
    /// <summary>
    /// 羁绊处理
    /// </summary>
    public static class FateAddition
    {
        /// <summary>
        /// 统计羁绊加成
        /// </summary>
        public static void StatisticsFate(RoleData roleData, Sys_User_Baby sys_user_baby, Base_Attribute base_attribute)
        {
            //找到这个宝宝相关的羁绊加成
            IEnumerable<Base_Fate> fateBaseInfos = Client.GameBaseData.BaseDatas.Base_Fates.Where(c => c.bb_id
                == sys_user_baby.bb_id);


            // The snapshot keeps every percentage based on the pre-fate stats. With ATC 200 and
            // two +10% ATC fates, each adds (int)(200/100d*10)=20, giving 240; reading the live
            // total would give 220 and then 242.
            Base_Attribute add_attribute = new Base_Attribute();
            FightGlobal.AddOddsAttribute(add_attribute, base_attribute, 1f);

            foreach (Base_Fate fateBaseInfo in fateBaseInfos)
            {
                _statisticsFateItem(sys_user_baby, roleData, base_attribute, add_attribute, fateBaseInfo);
            }
        }


        static void _statisticsFateItem(Sys_User_Baby sys_user_baby, RoleData roleData, Base_Attribute base_attribute, Base_Attribute source_base_attribute, Base_Fate base_fate)
        {
            //如果宝宝资质不够，则不做加成
            if (base_fate.bf_unlock_qulatity > sys_user_baby.sub_quality)
            {
                // Reached when the unlock value exceeds sub_quality, for example 3 against 2;
                // equal values such as 3 and 3 go on to the checks.
                return;
            }

            switch ((ShareModel.FateType)base_fate.bf_type)
            {
                case FateType.BattleTogether:
                    // Only babies with sub_equip_pos above 0 count, and that includes the baby
                    // being scored when it is itself placed.
                    if (CheckBattleTogether(roleData.Sys_User_Babys.Where(c => c.sub_equip_pos > 0).ToList(), base_fate.bf_value))
                    {
                        FightGlobal.AddAttributePercent(base_attribute, source_base_attribute, (AttributeType)base_fate.bf_addition_type, base_fate.bf_addition_value);
                    }
                    break;
                case FateType.UseEquipment:
                    // Only equipment whose sub_id equals this baby's sub_id counts, so gear on
                    // other babies never satisfies the row.
                    if (CheckUseEquipment(roleData.Sys_User_Equipments.Where(c => c.sub_id == sys_user_baby.sub_id).ToList(), base_fate.bf_value))
                    {
                        FightGlobal.AddAttributePercent(base_attribute, source_base_attribute, (AttributeType)base_fate.bf_addition_type, base_fate.bf_addition_value);
                    }
                    break;
                case FateType.UseEquipmentSeries:
                    if (CheckUseEquipmentSeries(roleData.Sys_User_Equipments.Where(c => c.sub_id == sys_user_baby.sub_id).ToList(), base_fate.bf_value))
                    {
                        FightGlobal.AddAttributePercent(base_attribute, source_base_attribute, (AttributeType)base_fate.bf_addition_type, base_fate.bf_addition_value);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns true only when every comma-separated bb_id in bf_value matches at least one baby
        /// in the list. Empty entries are dropped, so an empty or comma-only value has no
        /// requirements and returns true. A non-numeric entry makes int.Parse throw
        /// FormatException. A repeated id such as "7,7" is met by a single baby.
        /// </summary>
        public static bool CheckBattleTogether(List<Sys_User_Baby> sys_user_babys, string bf_value)
        {
            List<string> needBabyStrings = bf_value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            foreach (string needBabyString in needBabyStrings)
            {
                int needBbId = int.Parse(needBabyString);
                bool isOwn = false;
                foreach (Sys_User_Baby sys_user_baby in sys_user_babys)
                {
                    if (sys_user_baby.bb_id == needBbId)
                    {
                        isOwn = true;
                        break;
                    }
                }

                if (!isOwn)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the same all-of rule, matched on be_type: "1,3" needs some item of type 1 and some
        /// item of type 3. Each item's Base_Equipments row is found by be_id, so every owned item
        /// needs a row there.
        /// </summary>
        public static bool CheckUseEquipment(List<Sys_User_Equipment> sys_user_equipments, string bf_value)
        {
            List<string> needEquipmentStrings = bf_value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            foreach (string needEquipmentString in needEquipmentStrings)
            {
                int needBeType = int.Parse(needEquipmentString);
                bool isOwn = false;
                foreach (Sys_User_Equipment sys_user_equipment in sys_user_equipments)
                {
                    Base_Equipment base_equipment = Client.GameBaseData.BaseDatas.Base_Equipments.Find(c => c.be_id == sys_user_equipment.be_id);
                    if (base_equipment.be_type == needBeType)
                    {
                        isOwn = true;
                        break;
                    }
                }

                if (!isOwn)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Works as CheckUseEquipment does, but compares each entry with be_series_type.
        /// </summary>
        public static bool CheckUseEquipmentSeries(List<Sys_User_Equipment> sys_user_equipments, string bf_value)
        {
            List<string> needEquipmentStrings = bf_value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            foreach (string needEquipmentString in needEquipmentStrings)
            {
                int needBeSeriesType = int.Parse(needEquipmentString);
                bool isOwn = false;
                foreach (Sys_User_Equipment sys_user_equipment in sys_user_equipments)
                {
                    Base_Equipment base_equipment = Client.GameBaseData.BaseDatas.Base_Equipments.Find(c => c.be_id == sys_user_equipment.be_id);
                    if (base_equipment.be_series_type == needBeSeriesType)
                    {
                        isOwn = true;
                        break;
                    }
                }

                if (!isOwn)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
