/*
 * Per-user, per-server counters for one bcg_id: fight, win and daily fight counts, equipment
 * drops, exp and coin gained, a start time with total seconds, and a pass field.
 */
using System;

namespace GameServer.Model
{
    public class Sys_User_Copy_Group
    {
        static Sys_User_Copy_Group()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Copy_Group>();
        }

        public int sucg_id { get; set; } //1
        public int server_id { get; set; } //2
        public long su_user_id { get; set; } //3
        public int bcg_id { get; set; } //4
        public int sucg_fight_count { get; set; } //5
        public int sucg_drop_equipment_count { get; set; } //6
        public int sucg_get_user_exp { get; set; } //7
        public int sucg_get_coin { get; set; } //8
        public int sucg_win_count { get; set; } //9
        public DateTime sucg_start_time { get; set; } //10
        public int sucg_sum_second { get; set; } //11
        public int sucg_is_pass { get; set; } //12
        /// <summary>
        /// This field is separate from sucg_fight_count, so setting one leaves the other unchanged.
        /// </summary>
        public int sucg_daily_fight_count { get; set; } //13
    }
}
