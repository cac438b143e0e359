/*
 * A per-su_user_id record of create, login and logout times, int blockade and silence fields, and
 * a blockade window. The DateTime fields are non-nullable and default to DateTime.MinValue on a
 * new instance.
 */
using System;

namespace GameServer.Model
{
    public class Sys_User_Notes
    {
        static Sys_User_Notes()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Notes>();
        }

        public long su_user_id { get; set; } //1
        public DateTime sun_create_time { get; set; } //2
        public DateTime sun_login_time { get; set; } //3
        public DateTime sun_logout_time { get; set; } //4
        public int sun_is_blockade { get; set; } //5
        public int sun_is_silenced { get; set; } //6
        public DateTime sun_blockade_start_time { get; set; } //7
        public DateTime sun_blockade_end_time { get; set; } //8
    }
}
