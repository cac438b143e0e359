/*
 * A per-user card row tied to a br_id. It holds a money type and amount, a last-get time, and a
 * start-to-end window, all as non-nullable DateTime.
 */
using System;

namespace GameServer.Model
{
    public class Sys_User_Month_Card
    {
        static Sys_User_Month_Card()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Month_Card>();
        }

        public int sumc_id { get; set; } //1
        public long su_user_id { get; set; } //2
        public int br_id { get; set; } //3
        public int sumc_money_type { get; set; } //4
        public int sumc_money { get; set; } //5
        public DateTime sumc_last_get_time { get; set; } //6
        public DateTime sumc_start_time { get; set; } //7
        public DateTime sumc_end_time { get; set; } //8
    }
}
