/*
 * The main row for a long su_user_id, which most other Sys_User_* rows also carry. It holds
 * server_id, name, level and exp, currencies, vip, recharge, online and FC fields, and an invite
 * code.
 */
namespace GameServer.Model
{
    public class Sys_User
    {
        static Sys_User()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User>();
        }

        public long su_user_id { get; set; } //1
        public int server_id { get; set; } //2
        public string su_name { get; set; } //3
        public int su_level { get; set; } //4
        public int su_exp { get; set; } //5
        /// <summary>
        /// su_gold and su_coin are long, while su_exp, su_reputation and su_total_recharge are int.
        /// So only these two fields get the 64-bit range.
        /// </summary>
        public long su_gold { get; set; } //6
        public long su_coin { get; set; } //7
        public int su_reputation { get; set; } //8
        public int su_vip { get; set; } //9
        public int su_total_recharge { get; set; } //10
        public int su_is_online { get; set; } //11
        public int su_FC { get; set; } //12
        public string su_invite_code { get; set; } //13
    }
}
