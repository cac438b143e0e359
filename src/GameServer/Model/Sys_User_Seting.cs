/*
 * Per-su_user_id settings with no separate key: an int sell quality and an int chat open field.
 */
namespace GameServer.Model
{
    public class Sys_User_Seting
    {
        static Sys_User_Seting()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Seting>();
        }

        public long su_user_id { get; set; } //1
        public int sus_sell_quality { get; set; } //2
        public int sus_chat_open { get; set; } //3
    }
}
