/*
 * One slot of a per-user store listing, keyed by an int suis_id. It holds bis_id and bs_id with a
 * position, discount, price and buy count.
 */
namespace GameServer.Model
{
    public class Sys_User_Item_Store
    {
        static Sys_User_Item_Store()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Item_Store>();
        }

        public int suis_id { get; set; } //1
        public long su_user_id { get; set; } //2
        public int bis_id { get; set; } //3
        public int bs_id { get; set; } //4
        public int suis_pos { get; set; } //5
        public int suis_discount { get; set; } //6
        public int suis_price { get; set; } //7
        public int suis_buy_count { get; set; } //8
    }
}
