/*
 * A row keyed by su_user_id, with no id of its own. It holds sup_type, a current number, a buy
 * count and a last number.
 */
namespace GameServer.Model
{
    public class Sys_User_Pack
    {
        static Sys_User_Pack()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Pack>();
        }

        public long su_user_id { get; set; } //1
        public int sup_type { get; set; } //2
        public int sup_num { get; set; } //3
        public int sup_buy_count { get; set; } //4
        public int sup_last_num { get; set; } //5
    }
}
