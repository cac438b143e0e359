/*
 * One attribute type and value per row. All rows with one suea_group_id form the set that a
 * Sys_User_Equipment row points to through the same Guid.
 */
using System;

namespace GameServer.Model
{
    public class Sys_User_Equipment_Extra_Attribute
    {
        static Sys_User_Equipment_Extra_Attribute()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Equipment_Extra_Attribute>();
        }

        public long suea_id { get; set; } //1
        public Guid suea_group_id { get; set; } //2
        public int suea_attribute_type { get; set; } //3
        public int suea_attribute_value { get; set; } //4
    }
}
