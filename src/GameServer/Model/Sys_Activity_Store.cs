/*
 * A store entry tied to an activity by the Guid sa_id. Its int sas_id is the field
 * Sys_User_Activity_Store also carries.
 */
using System;

namespace GameServer.Model
{
    public class Sys_Activity_Store
    {
        static Sys_Activity_Store()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_Activity_Store>();
        }

        public int sas_id { get; set; }
        public Guid sa_id { get; set; }
        public string sas_name { get; set; }
        public string sas_items { get; set; }
        public int sas_vip_limit { get; set; }
        public int sas_price_type { get; set; }
        public int sas_price { get; set; }
        /// <summary>
        /// There are two separate limits, per user and per server. Sys_User_Activity_Store keeps
        /// suas_num and suas_server_num beside them.
        /// </summary>
        public int sas_limit_per_user_count { get; set; }
        public int sas_limit_server_count { get; set; }
    }
}
