/*
 * Per-user counts for one Sys_Activity_Store entry, joined by the int sas_id. suas_num sits beside
 * suas_server_num, matching that entry's per-user and server limits.
 */
namespace GameServer.Model
{
    public class Sys_User_Activity_Store
    {
        static Sys_User_Activity_Store()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Activity_Store>();
        }

        public int suas_id { get; set; } //1
        public long su_user_id { get; set; } //2
        public int sas_id { get; set; } //3
        public int suas_num { get; set; } //4
        public int suas_server_num { get; set; } //5
    }
}
