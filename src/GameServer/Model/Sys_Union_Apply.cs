/*
 * Pairs a long su_user_id with a union's Guid su_id under an int sua_id. ApplyData repeats sua_id
 * and su_user_id.
 */
using System;

namespace GameServer.Model
{
    public class Sys_Union_Apply
    {
        static Sys_Union_Apply()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_Union_Apply>();
        }

        public int sua_id { get; set; } //1
        public long su_user_id { get; set; } //2
        public Guid su_id { get; set; } //3
    }
}
