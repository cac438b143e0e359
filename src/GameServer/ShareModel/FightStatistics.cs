/*
 * Holds fight rates as integer properties; the static constructor registers the type with
 * GameLib's serializer the first time the type is used.
 */
namespace GameServer.ShareModel
{
    public class FightStatistics
    {
        static FightStatistics()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<FightStatistics>();
        }

        public int FightCountPerHour { get; set; }
        public int UserExpPerHour { get; set; }
        public int WinOdds { get; set; }
        public int DropEquipmentPerHour { get; set; }
        public int CoinPerHour { get; set; }
        public int PerFightUseSeconds { get; set; }
    }
}
