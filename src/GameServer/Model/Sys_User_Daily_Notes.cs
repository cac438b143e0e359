/*
 * A row keyed only by su_user_id. It has four int counters: money tree, fast fight, fight boss and
 * bought fight boss counts.
 */
namespace GameServer.Model
{
    public class Sys_User_Daily_Notes
    {
        static Sys_User_Daily_Notes()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Daily_Notes>();
        }

        public long su_user_id { get; set; } //1
        public int sudn_money_tree_count { get; set; } //2
        public int sudn_fast_fight_count { get; set; } //3
        public int sudn_fight_boss_count { get; set; } //4
        public int sudn_buy_fight_boss_count { get; set; } //5
    }
}
