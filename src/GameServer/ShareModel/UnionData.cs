/*
 * Pairs a Sys_Union record with its leader's name and level; the static constructor registers the
 * type with GameLib's serializer on first use.
 */
using GameServer.Model;

namespace GameServer.ShareModel
{
    public class UnionData
    {
        static UnionData()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<UnionData>();
        }

        public Sys_Union sys_union { get; set; }
        public string leader_name { get; set; }
        public int leader_level { get; set; }
    }
}
