/*
 * A type with no members, registered with GameLib's serializer on first use.
 */
namespace GameServer.ShareModel
{
    public class LaddersRank
    {
        static LaddersRank()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<LaddersRank>();
        }
    }
}
