/*
 * A per-su_user_id row with a bio_id and three int counters: hone value, pack count and residual
 * page.
 */
namespace GameServer.Model
{
    public class Sys_User_Internal
    {
        static Sys_User_Internal()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Internal>();
        }

        public long su_user_id { get; set; } //1
        public int bio_id { get; set; } //2
        public int sui_hone_value { get; set; } //3
        public int sui_pack_count { get; set; } //4
        public int sui_residual_page { get; set; } //5
    }
}
