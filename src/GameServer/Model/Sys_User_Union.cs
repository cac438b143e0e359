/*
 * A membership row that ties su_user_id to the Guid su_id of a Sys_Union. It holds current and max
 * weath, power, coin and gold donations, and suu_next_join_time.
 */
using System;

namespace GameServer.Model
{
    public class Sys_User_Union
    {
        static Sys_User_Union()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Union>();
        }

        public int suu_id { get; set; } //1
        public Guid su_id { get; set; } //2
        public long su_user_id { get; set; } //3
        public int suu_weath { get; set; } //4
        public int suu_max_weath { get; set; } //5
        public int suu_power { get; set; } //6
        public int suu_donate_coin { get; set; } //7
        public int suu_donate_gold { get; set; } //8
        public DateTime suu_next_join_time { get; set; } //9
    }
}
