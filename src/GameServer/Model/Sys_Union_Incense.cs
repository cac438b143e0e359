/*
 * Records an entry against a union: a bui_id, the Guid su_id, a su_user_id with a su_name beside
 * it, and sui_time.
 */
using System;

namespace GameServer.Model
{
    public class Sys_Union_Incense
    {
        static Sys_Union_Incense()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_Union_Incense>();
        }

        public int sui_id { get; set; } //1
        public int bui_id { get; set; } //2
        public Guid su_id { get; set; } //3
        public long su_user_id { get; set; } //4
        public string su_name { get; set; } //5
        public DateTime sui_time { get; set; } //6
    }
}
