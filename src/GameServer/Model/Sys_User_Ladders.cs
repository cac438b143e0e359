/*
 * A per-user, per-server ladder row. It holds level and exp, a ranking, wins beside all fights,
 * fight and bought fight counts, and the last reputation time.
 */
using System;

namespace GameServer.Model
{
    public class Sys_User_Ladders
    {
        static Sys_User_Ladders()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Ladders>();
        }

        public int sul_id { get; set; } //1
        public int server_id { get; set; } //2
        public long su_user_id { get; set; } //3
        public int sul_level { get; set; } //4
        public int sul_exp { get; set; } //5
        public int sul_ranking { get; set; } //6
        /// <summary>
        /// Wins and all fights are kept apart. For example, 30 over 40 gives a 75 percent win rate;
        /// with zero fights there is no rate to compute.
        /// </summary>
        public int sul_win_fight { get; set; } //7
        public int sul_all_fight { get; set; } //8
        public int sul_fight_count { get; set; } //9
        public int sul_buy_fight_count { get; set; } //10
        public DateTime sul_last_get_reputation_time { get; set; } //11
    }
}
