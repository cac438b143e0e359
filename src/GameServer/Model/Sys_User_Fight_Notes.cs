/*
 * A row keyed by su_user_id. It holds the current bcg and bc ids, the next fight as a type, a long
 * id and an int extra value, and sufn_fight_time.
 */
using System;

namespace GameServer.Model
{
    public class Sys_User_Fight_Notes
    {
        static Sys_User_Fight_Notes()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Fight_Notes>();
        }

        public long su_user_id { get; set; } //1
        public int sufn_cur_bcg_id { get; set; } //2
        public int sufn_cur_bc_id { get; set; } //3
        public int sufn_next_fight_type { get; set; } //4
        public long sufn_next_fight_id { get; set; } //5
        public int sufn_next_fight_extra_msg { get; set; } //6
        public DateTime sufn_fight_time { get; set; } //7
    }
}
