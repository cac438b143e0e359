/*
 * A per-user task row keyed by an int sut_id. It holds bt_id with bt_type, progress, and int over
 * and get-reward fields shaped like those of Sys_User_Activity.
 */
namespace GameServer.Model
{
    public class Sys_User_Task
    {
        static Sys_User_Task()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Task>();
        }

        public int sut_id { get; set; } //1
        public long su_user_id { get; set; } //2
        public int bt_id { get; set; } //3
        public int bt_type { get; set; } //4
        public int sut_progress { get; set; } //5
        public int sut_is_over { get; set; } //6
        public int sut_is_get_reward { get; set; } //7
    }
}
