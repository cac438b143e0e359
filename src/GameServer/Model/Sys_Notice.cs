/*
 * A row under an int sn_id that links a su_user_id to a bn_id, with bn_time and server_id.
 */
using System;

namespace GameServer.Model
{
    public class Sys_Notice
    {
        static Sys_Notice()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_Notice>();
        }

        public int sn_id { get; set; }
        public long su_user_id { get; set; }
        public int bn_id { get; set; }
        public DateTime bn_time { get; set; }
        public int server_id { get; set; }
    }
}
