/*
 * The row for one equipment piece of su_user_id, keyed by a long sue_id. Its sub_id matches
 * Sys_User_Baby.sub_id, and its suea_group_id is the Guid that Sys_User_Equipment_Extra_Attribute
 * rows share.
 */
using System;

namespace GameServer.Model
{
    public class Sys_User_Equipment
    {
        static Sys_User_Equipment()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Equipment>();
        }

        public long sue_id { get; set; } //1
        public long su_user_id { get; set; } //2
        public int be_id { get; set; } //3
        public int be_star { get; set; } //4
        public int sue_quality { get; set; } //5
        public int sue_equip_type { get; set; } //6
        public long sub_id { get; set; } //7
        public int sue_level { get; set; } //8
        public Guid suea_group_id { get; set; } //9
        public int sue_FC { get; set; } //10
    }
}
