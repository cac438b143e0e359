/*
 * A per-user row against one Sys_Activity_Reward, joined by the Guid sar_id. sua_progress sits
 * beside the int sua_is_over and sua_is_get_reward fields.
 */
using System;

namespace GameServer.Model
{
    public class Sys_User_Activity
    {
        static Sys_User_Activity()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Activity>();
        }

        public int sua_id { get; set; } //1
        public long su_user_id { get; set; } //2
        public Guid sar_id { get; set; } //3
        public int sua_progress { get; set; } //4
        public int sua_is_over { get; set; } //5
        public int sua_is_get_reward { get; set; } //6
        /// <summary>
        /// Nullable, like the start and end times on Sys_Activity.
        /// </summary>
        public DateTime? sua_start_time { get; set; } //7
        public DateTime? sua_end_time { get; set; } //8
    }
}
