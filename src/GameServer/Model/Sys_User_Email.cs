/*
 * A mail row keyed by a long suem_id. The sender is stored as a name plus a bb_id, while the
 * receiver is a receiver_su_user_id.
 */
using System;

namespace GameServer.Model
{
    public class Sys_User_Email
    {
        static Sys_User_Email()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Email>();
        }

        public long suem_id { get; set; } //1
        public string sender_su_name { get; set; } //2
        public int sender_bb_id { get; set; } //3
        public long receiver_su_user_id { get; set; } //4
        public string suem_content { get; set; } //5
        public int suem_is_read { get; set; } //6
        public int suem_is_get_reward { get; set; } //7
        /// <summary>
        /// Kept as raw bytes with no structure given in this class.
        /// </summary>
        public byte[] suem_reward { get; set; } //8
        public DateTime suem_send_time { get; set; } //9
    }
}
