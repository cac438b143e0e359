/*
 * One recharge row tied to a br_id. sur_rmb is a decimal, sur_gold and sur_all_gold are int, and
 * it also has a time and a sur_pay_id string.
 */
using System;

namespace GameServer.Model
{
    public class Sys_User_Recharge
    {
        static Sys_User_Recharge()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Recharge>();
        }

        public int sur_id { get; set; } //1
        public long su_user_id { get; set; } //2
        public int br_id { get; set; } //3
        public decimal sur_rmb { get; set; } //4
        public int sur_gold { get; set; } //5
        public int sur_all_gold { get; set; } //6
        public DateTime sur_time { get; set; } //7
        public string sur_pay_id { get; set; } //8
    }
}
