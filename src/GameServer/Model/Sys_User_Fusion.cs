/*
 * A per-su_user_id row of fusion counters: an overall value, a current be_id, a free refresh
 * count, and separate blue and purple baby fusion values.
 */
namespace GameServer.Model
{
    public class Sys_User_Fusion
    {
        static Sys_User_Fusion()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Fusion>();
        }

        public long su_user_id { get; set; } //1
        public int suf_fusion_value { get; set; } //2
        public int suf_cur_be_id { get; set; } //3
        public int suf_cur_free_refresh { get; set; } //4
        public int suf_baby_fusion_blue_value { get; set; } //5
        public int suf_baby_fusion_purple_value { get; set; } //6
    }
}
