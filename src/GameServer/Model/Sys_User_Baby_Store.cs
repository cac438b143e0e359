/*
 * One row per su_user_id, with no separate key. It holds three int counters named hundred,
 * thousand and tenthousand. Only the first two have a free time.
 */
using System;

namespace GameServer.Model
{
    public class Sys_User_Baby_Store
    {
        static Sys_User_Baby_Store()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Baby_Store>();
        }

        public long su_user_id { get; set; } //1
        public int subs_hundred { get; set; } //2
        public int subs_thousand { get; set; } //3
        public int subs_tenthousand { get; set; } //4
        public DateTime subs_hundred_free_time { get; set; } //5
        public DateTime subs_thousand_free_time { get; set; } //6
    }
}
