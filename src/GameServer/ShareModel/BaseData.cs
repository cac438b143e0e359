/*
 * Holds the game's configuration tables as lists, one for each Base_ row type. Each list is a
 * public property over a private field with no initializer, so every list is null until assigned.
 * The static constructor registers the type with BetterSerialize, and the runtime runs it once
 * before the type is first used. Fight code reads these lists through
 * Client.GameBaseData.BaseDatas with linear Where and Find scans.
 */
using System.Collections.Generic;
using GameLib.BetterSerialize;
using GameServer.BaseModel;

namespace GameServer.ShareModel
{
    public class BaseData
    {
        /// <summary>
        /// Registration must happen before any BaseData is serialized. Putting it in the static
        /// constructor ties it to the first use of the type, so no separate setup call is needed.
        /// </summary>
        static BaseData()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<BaseData>();
        }

        #region 配置表
        #region 1

        /// <summary>
        /// Each backing field is handed out by reference. A caller that adds to or edits the
        /// returned list changes it for every later reader, while assigning a new list only affects
        /// readers who fetch it again.
        /// </summary>
        List<Base_Attribute> base_attributes;
        /// <summary>
        /// Base_Attribute is also the stat block that the fight helpers create and add into, not
        /// only the row type of this table.
        /// </summary>
        public List<Base_Attribute> Base_Attributes
        {
            get { return base_attributes; }
            set { base_attributes = value; }
        }


        /// <summary>
        /// Like every other table here, the setter stores the given list as it is, null included,
        /// with no copy or check.
        /// </summary>
        List<Base_Baby> base_babys;
        public List<Base_Baby> Base_Babys
        {
            get { return base_babys; }
            set { base_babys = value; }
        }


        List<Base_Baby_Culture> base_baby_cultures;
        public List<Base_Baby_Culture> Base_Baby_Cultures
        {
            get { return base_baby_cultures; }
            set { base_baby_cultures = value; }
        }


        List<Base_Baby_Growth> base_baby_growths;
        public List<Base_Baby_Growth> Base_Baby_Growths
        {
            get { return base_baby_growths; }
            set { base_baby_growths = value; }
        }

        List<Base_Baby_Level_Up> base_baby_level_ups;
        public List<Base_Baby_Level_Up> Base_Baby_Level_Ups
        {
            get { return base_baby_level_ups; }
            set { base_baby_level_ups = value; }
        }


        List<Base_Baby_Level_Star> base_baby_level_stars;
        public List<Base_Baby_Level_Star> Base_Baby_Level_Stars
        {
            get { return base_baby_level_stars; }
            set { base_baby_level_stars = value; }
        }

        List<Base_Baby_Store> base_baby_stores;
        public List<Base_Baby_Store> Base_Baby_Stores
        {
            get { return base_baby_stores; }
            set { base_baby_stores = value; }
        }


        List<Base_Baby_Stroe_Price> base_baby_stroe_prices;
        public List<Base_Baby_Stroe_Price> Base_Baby_Stroe_Prices
        {
            get { return base_baby_stroe_prices; }
            set { base_baby_stroe_prices = value; }
        }


        List<Base_Box> base_boxs;
        public List<Base_Box> Base_Boxs
        {
            get { return base_boxs; }
            set { base_boxs = value; }
        }

        #endregion

        #region 2
        /// <summary>
        /// Properties in this region follow the same plain get/set pattern; the region headers only
        /// group the declarations.
        /// </summary>
        List<Base_Copy> base_copys;
        public List<Base_Copy> Base_Copys
        {
            get { return base_copys; }
            set { base_copys = value; }
        }


        List<Base_Copy_Group> base_copy_groups;
        public List<Base_Copy_Group> Base_Copy_Groups
        {
            get { return base_copy_groups; }
            set { base_copy_groups = value; }
        }


        List<Base_Copy_Monster> base_copy_monsters;
        public List<Base_Copy_Monster> Base_Copy_Monsters
        {
            get { return base_copy_monsters; }
            set { base_copy_monsters = value; }
        }


        List<Base_Create> base_creates;
        public List<Base_Create> Base_Creates
        {
            get { return base_creates; }
            set { base_creates = value; }
        }


        /// <summary>
        /// Base_Datas holds Base_Data rows, which is a separate type from this BaseData container.
        /// </summary>
        List<Base_Data> base_datas;
        public List<Base_Data> Base_Datas
        {
            get { return base_datas; }
            set { base_datas = value; }
        }


        List<Base_Drop> base_drops;
        public List<Base_Drop> Base_Drops
        {
            get { return base_drops; }
            set { base_drops = value; }
        }

        /// <summary>
        /// CheckUseEquipment and CheckUseEquipmentSeries look up a row here by be_id for every
        /// owned item on every required entry. Each be_id a role can hold therefore needs a row,
        /// and the cost grows with entries times items times table length.
        /// </summary>
        List<Base_Equipment> base_equipments;
        public List<Base_Equipment> Base_Equipments
        {
            get { return base_equipments; }
            set { base_equipments = value; }
        }


        /// <summary>
        /// EquipmentData takes the first row whose be_id, be_star and be_quality all match its
        /// item. Later rows with the same three values are never used, and no match leaves its
        /// base_equipment_attribute null.
        /// </summary>
        List<Base_Equipment_Attribute> base_equipment_attributes;
        public List<Base_Equipment_Attribute> Base_Equipment_Attributes
        {
            get { return base_equipment_attributes; }
            set { base_equipment_attributes = value; }
        }


        /// <summary>
        /// Extra attributes applied in fights come from the role's own
        /// Sys_User_Equipment_Extra_Attributes rows, matched by suea_group_id, and not from this
        /// list.
        /// </summary>
        List<Base_Equipment_Extra_Attribute> base_equipment_extra_attributes;
        public List<Base_Equipment_Extra_Attribute> Base_Equipment_Extra_Attributes
        {
            get { return base_equipment_extra_attributes; }
            set { base_equipment_extra_attributes = value; }
        }


        /// <summary>
        /// StatisticsFate filters this list by bb_id, so a baby may have zero, one or many fate
        /// rows, and every one of them is checked on each stat build.
        /// </summary>
        List<Base_Fate> base_fates;
        public List<Base_Fate> Base_Fates
        {
            get { return base_fates; }
            set { base_fates = value; }
        }

        List<Base_Formation> base_formations;
        public List<Base_Formation> Base_Formations
        {
            get { return base_formations; }
            set { base_formations = value; }
        }


        List<Base_Fusion> base_fusions;
        public List<Base_Fusion> Base_Fusions
        {
            get { return base_fusions; }
            set { base_fusions = value; }
        }


        List<Base_Internal_Level_Up> base_internal_level_ups;
        public List<Base_Internal_Level_Up> Base_Internal_Level_Ups
        {
            get { return base_internal_level_ups; }
            set { base_internal_level_ups = value; }
        }


        List<Base_Internal_Output> base_internal_outputs;
        public List<Base_Internal_Output> Base_Internal_Outputs
        {
            get { return base_internal_outputs; }
            set { base_internal_outputs = value; }
        }

        List<Base_Internal_Output_Item> base_internal_output_items;
        public List<Base_Internal_Output_Item> Base_Internal_Output_Items
        {
            get { return base_internal_output_items; }
            set { base_internal_output_items = value; }
        }


        List<Base_Item> base_items;
        public List<Base_Item> Base_Items
        {
            get { return base_items; }
            set { base_items = value; }
        }


        List<Base_Item_Store> base_item_stores;
        public List<Base_Item_Store> Base_Item_Stores
        {
            get { return base_item_stores; }
            set { base_item_stores = value; }
        }

        #endregion

        #region 3
        /// <summary>
        /// Replacing a list does not change stats already built, because BabyData and EquipmentData
        /// keep references to the rows they looked up earlier.
        /// </summary>
        List<Base_Ladder_Reward> base_ladder_rewards;
        public List<Base_Ladder_Reward> Base_Ladder_Rewards
        {
            get { return base_ladder_rewards; }
            set { base_ladder_rewards = value; }
        }


        List<Base_Ladder_Level_Up> base_ladder_level_ups;
        public List<Base_Ladder_Level_Up> Base_Ladder_Level_Ups
        {
            get { return base_ladder_level_ups; }
            set { base_ladder_level_ups = value; }
        }


        List<Base_Material_Cost> base_material_costs;
        public List<Base_Material_Cost> Base_Material_Costs
        {
            get { return base_material_costs; }
            set { base_material_costs = value; }
        }


        List<Base_Money_Tree> base_money_trees;
        public List<Base_Money_Tree> Base_Money_Trees
        {
            get { return base_money_trees; }
            set { base_money_trees = value; }
        }


        List<Base_Monster> base_monsters;
        public List<Base_Monster> Base_Monsters
        {
            get { return base_monsters; }
            set { base_monsters = value; }
        }

        List<Base_Notice> base_notices;
        public List<Base_Notice> Base_Notices
        {
            get { return base_notices; }
            set { base_notices = value; }
        }


        List<Base_Pack_Price> base_pack_prices;
        public List<Base_Pack_Price> Base_Pack_Prices
        {
            get { return base_pack_prices; }
            set { base_pack_prices = value; }
        }


        List<Base_Price> base_prices;
        public List<Base_Price> Base_Prices
        {
            get { return base_prices; }
            set { base_prices = value; }
        }


        List<Base_Recharge> base_recharges;
        public List<Base_Recharge> Base_Recharges
        {
            get { return base_recharges; }
            set { base_recharges = value; }
        }

        /// <summary>
        /// BabyData picks the first row matching both bs_id and bs_level; no match leaves
        /// base_skill null.
        /// </summary>
        List<Base_Skill> base_skills;
        public List<Base_Skill> Base_Skills
        {
            get { return base_skills; }
            set { base_skills = value; }
        }


        List<Base_Store> base_stores;
        public List<Base_Store> Base_Stores
        {
            get { return base_stores; }
            set { base_stores = value; }
        }


        List<Base_Task> base_tasks;
        public List<Base_Task> Base_Tasks
        {
            get { return base_tasks; }
            set { base_tasks = value; }
        }


        List<Base_Timer> base_timers;
        public List<Base_Timer> Base_Timers
        {
            get { return base_timers; }
            set { base_timers = value; }
        }


        List<Base_Union_Incense> base_union_incenses;
        public List<Base_Union_Incense> Base_Union_Incenses
        {
            get { return base_union_incenses; }
            set { base_union_incenses = value; }
        }

        List<Base_Union_Level> base_union_levels;
        public List<Base_Union_Level> Base_Union_Levels
        {
            get { return base_union_levels; }
            set { base_union_levels = value; }
        }


        List<Base_User_Level_Up> base_user_level_ups;
        public List<Base_User_Level_Up> Base_User_Level_Ups
        {
            get { return base_user_level_ups; }
            set { base_user_level_ups = value; }
        }


        List<Base_Vip_Level_Up> base_vip_level_ups;
        public List<Base_Vip_Level_Up> Base_Vip_Level_Ups
        {
            get { return base_vip_level_ups; }
            set { base_vip_level_ups = value; }
        }

        /// <summary>
        /// As with every table here, reading this property before it is assigned returns null.
        /// </summary>
        List<Base_Vip_Reward> base_vip_rewards;
        public List<Base_Vip_Reward> Base_Vip_Rewards
        {
            get { return base_vip_rewards; }
            set { base_vip_rewards = value; }
        }

        #endregion

        #endregion 

    }
}
