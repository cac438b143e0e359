/*
 * A setting row keyed by sns_id. Only the id, sns_type and sns_group_id are plain ints; the time
 * window, spacing and seting time may be null.
 */
using System;

namespace GameServer.Model
{
    public class Sys_Notice_Seting
    {
        static Sys_Notice_Seting()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_Notice_Seting>();
        }

        public int sns_id { get; set; }
        /// <summary>
        /// This server_id is nullable, unlike the int server_id on other rows.
        /// </summary>
        public int? server_id { get; set; }
        public int sns_type { get; set; }
        public int sns_group_id { get; set; }
        public DateTime? sns_start_time { get; set; }
        public DateTime? sns_end_time { get; set; }
        public string sns_content { get; set; }
        public int? sns_space_seconds { get; set; }
        public DateTime? sns_seting_time { get; set; }
    }
}
