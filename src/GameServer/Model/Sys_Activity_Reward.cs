/*
 * An entry under an activity. Its sa_id matches Sys_Activity.sa_id, and its Guid sar_id is the
 * value Sys_User_Activity holds.
 */
using System;

namespace GameServer.Model
{
    public class Sys_Activity_Reward
    {
        static Sys_Activity_Reward()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_Activity_Reward>();
        }

        public Guid sar_id { get; set; }
        public Guid sa_id { get; set; }
        /// <summary>
        /// Both fields are plain strings, and no parsing of them happens in this class.
        /// </summary>
        public string sar_complete { get; set; }
        public string sar_reward { get; set; }
        public int sar_is_submit { get; set; }
        public int sar_pos { get; set; }
        public string sar_desc { get; set; }
        public string sar_atlas { get; set; }
        public string sar_sprite { get; set; }
    }
}
