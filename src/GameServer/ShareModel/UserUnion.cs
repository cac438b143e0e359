/*
 * One member's union record with that member's name, bb_id, su_FC, ranking and leave_day,
 * registered with GameLib's serializer on first use of the type.
 */
using GameServer.Model;

namespace GameServer.ShareModel
{
    public class UserUnion
    {
        static UserUnion()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<UserUnion>();
        }

        public Sys_User_Union sys_user_union { get; set; }
        public string su_name { get; set; }
        public int bb_id { get; set; }
        public int su_FC { get; set; }
        public int ranking { get; set; }
        public int leave_day { get; set; }
    }
}
