/*
 * A view of one union application: the sua_id and su_user_id of Sys_Union_Apply, plus name, level,
 * bb_id, su_FC and a ranking. Unlike the Model types, it does no serializer registration.
 */
using GameServer.Model;
namespace GameServer.ShareModel
{
    public class ApplyData
    {
        public int sua_id { get; set; }
        public long su_user_id { get; set; }
        public string su_name { get; set; }
        public int su_level { get; set; }
        public int bb_id { get; set; }
        public int su_FC { get; set; }
        public int ranking { get; set; }
    }
}
