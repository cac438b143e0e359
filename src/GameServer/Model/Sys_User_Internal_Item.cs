/*
 * A row keyed by a long suii_id. It ties one be_id to a su_user_id and carries an int
 * suii_is_delete field.
 */
namespace GameServer.Model
{
    public class Sys_User_Internal_Item
    {
        static Sys_User_Internal_Item()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Internal_Item>();
        }

        public long suii_id { get; set; } //1
        public long su_user_id { get; set; } //2
        public int be_id { get; set; } //3
        public int suii_is_delete { get; set; } //4
    }
}
