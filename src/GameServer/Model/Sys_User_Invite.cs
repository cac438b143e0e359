/*
 * A row under an int sui_id that pairs su_user_id with an invite code string, a field name
 * Sys_User also carries.
 */
namespace GameServer.Model
{
    public class Sys_User_Invite
    {
        static Sys_User_Invite()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Invite>();
        }

        public int sui_id { get; set; } //1
        public long su_user_id { get; set; } //2
        public string su_invite_code { get; set; } //3
    }
}
