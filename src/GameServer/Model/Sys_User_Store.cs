/*
 * A per-user row for one bs_id, with a luck value and sus_refresh_time. bs_id also appears on
 * Sys_User_Baby and Sys_User_Item_Store.
 */
using System;

namespace GameServer.Model
{
    public class Sys_User_Store
    {
        static Sys_User_Store()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Store>();
        }

        public long su_user_id { get; set; } //1
        public int bs_id { get; set; } //2
        public int sus_luck_value { get; set; } //3
        public DateTime sus_refresh_time { get; set; } //4
    }
}
