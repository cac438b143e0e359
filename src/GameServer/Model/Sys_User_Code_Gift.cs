/*
 * A row under an int sucg_id that links su_user_id to a sucg_code_id and sucg_gift_id, with
 * sucg_time. Sys_User_Copy_Group has a key of the same name.
 */
using System;

namespace GameServer.Model
{
    public class Sys_User_Code_Gift
    {
        static Sys_User_Code_Gift()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Code_Gift>();
        }

        public int sucg_id { get; set; } //1
        public long su_user_id { get; set; } //2
        public int sucg_code_id { get; set; } //3
        public int sucg_gift_id { get; set; } //4
        public DateTime sucg_time { get; set; } //5
    }
}
