/*
 * The row for one union, keyed by a Guid su_id. Sys_Union_Apply, Sys_Union_Incense and
 * Sys_User_Union each hold the same Guid su_id.
 */
using System;

namespace GameServer.Model
{
    public class Sys_Union
    {
        static Sys_Union()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_Union>();
        }

        public Guid su_id { get; set; } //1
        public int server_id { get; set; } //2
        public int bul_id { get; set; } //3
        public string su_name { get; set; } //4
        public int su_weath { get; set; } //5
        public int su_member { get; set; } //6
        /// <summary>
        /// This field is an int, matching the int suu_id of Sys_User_Union rather than a long
        /// su_user_id.
        /// </summary>
        public int su_leader_suu_id { get; set; } //7
        public string su_desc { get; set; } //8
        public string su_decl { get; set; } //9
    }
}
