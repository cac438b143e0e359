/*
 * The count sui_num of one bi_id for one su_user_id, keyed by an int sui_id. bi_id is the same
 * field Log_Item records.
 */
namespace GameServer.Model
{
    public class Sys_User_Item
    {
        static Sys_User_Item()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Item>();
        }

        public int sui_id { get; set; } //1
        public long su_user_id { get; set; } //2
        public int bi_id { get; set; } //3
        public int sui_num { get; set; } //4
    }
}
