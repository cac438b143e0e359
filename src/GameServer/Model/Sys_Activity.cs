/*
 * The definition row for one activity, keyed by a Guid sa_id. Sys_Activity_Reward and
 * Sys_Activity_Store carry the same sa_id Guid.
 */
using System;

namespace GameServer.Model
{
    public class Sys_Activity
    {
        static Sys_Activity()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_Activity>();
        }

        public Guid sa_id { get; set; }
        public int sa_type { get; set; }
        public string sa_name { get; set; }
        /// <summary>
        /// Start and end are nullable, so either or both may be null, and readers must handle that.
        /// </summary>
        public DateTime? sa_start_time { get; set; }
        public DateTime? sa_end_time { get; set; }
        /// <summary>
        /// These three fields are int, not bool, so any int value can appear in them.
        /// </summary>
        public int sa_is_limit_day { get; set; }
        public int sa_is_can_repeat { get; set; }
        public int sa_is_real_time_check { get; set; }
        public string sa_desc { get; set; }
        public string sa_atlas { get; set; }
        public string sa_sprite { get; set; }
    }
}
