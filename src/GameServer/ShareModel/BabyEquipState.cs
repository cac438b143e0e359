/*
 * Pairs an equipment sue_id and sue_equip_type with an openQuality value.
 */
namespace GameServer.ShareModel
{
    public class BabyEquipState
    {
        public long sue_id { get; set; }
        public int sue_equip_type { get; set; }
        public int openQuality { get; set; }
    }
}
