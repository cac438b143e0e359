/*
 * Bundles one player's records from GameServer.Model into one object, with the one-per-player
 * records as single properties and the others as lists, plus the Sys_Activity, Sys_Activity_Reward
 * and Sys_Activity_Store lists. The static constructor registers the type with GameLib's
 * serializer the first time the type is used, before any instance exists. No property has a
 * default value, so each list stays null until it is set.
 */
using System.Collections.Generic;
using GameServer.Model;

namespace GameServer.ShareModel
{
    public class RoleData
    {
        static RoleData()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<RoleData>();
        }

        public Sys_User Sys_User { get; set; }
        public List<Sys_User_Baby> Sys_User_Babys { get; set; }
        public List<Sys_User_Equipment> Sys_User_Equipments { get; set; }
        public List<Sys_User_Equipment_Extra_Attribute> Sys_User_Equipment_Extra_Attributes { get; set; }
        public List<Sys_User_Item> Sys_User_Items { get; set; }
        public List<Sys_User_Item_Store> Sys_User_Item_Stores { get; set; }
        /// <summary>
        /// A List despite its singular name, unlike Sys_User_Baby_Store further down, which holds
        /// one record.
        /// </summary>
        public List<Sys_User_Store> Sys_User_Store { get; set; }
        public Sys_User_Daily_Notes Sys_User_Daily_Notes { get; set; }
        public List<Sys_User_Copy_Group> Sys_User_Copy_Groups { get; set; }
        public List<Sys_User_Email> Sys_User_Emails { get; set; }
        public Sys_User_Fight_Notes Sys_User_Fight_Notes { get; set; }
        public List<Sys_User_Activity> Sys_User_Activitys { get; set; }
        /// <summary>
        /// Holds a single Sys_User_Internal despite its plural name; the matching items are the
        /// Sys_User_Internal_Items list.
        /// </summary>
        public Sys_User_Internal Sys_User_Internals { get; set; }
        public List<Sys_User_Internal_Item> Sys_User_Internal_Items { get; set; }
        public Sys_User_Union Sys_User_Union { get; set; }
        public Sys_User_Fusion Sys_User_Fusion { get; set; }
        public Sys_User_Baby_Store Sys_User_Baby_Store { get; set; }
        public List<Sys_User_Task> Sys_User_Tasks { get; set; }
        public List<Sys_User_Pack> Sys_User_Packs { get; set; }
        public List<Sys_User_Recharge> Sys_User_Recharges { get; set; }
        public Sys_User_Seting Sys_User_Seting { get; set; }
        public List<Sys_Activity> Sys_Activitys { get; set; }
        public List<Sys_Activity_Reward> Sys_Activity_Rewards { get; set; }
        public List<Sys_Activity_Store> Sys_Activity_Stores { get; set; }
    }
}
