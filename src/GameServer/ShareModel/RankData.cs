/*
 * One player's row on a ranking: id, name, VIP, level, su_FC and bcg_name, registered with
 * GameLib's serializer on first use of the type.
 */
namespace GameServer.ShareModel
{
    public class RankData
    {
        static RankData()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<RankData>();
        }

        public long su_user_id { get; set; }
        public string su_name { get; set; }
        public int su_vip { get; set; }
        public int su_level { get; set; }
        public int su_FC { get; set; }
        public string bcg_name { get; set; }
    }
}
