/*
 * A named, leveled list of Fighter objects with a background path; the static constructor
 * registers it with GameLib's serializer on first use.
 */
using System.Collections.Generic;

namespace GameServer.ShareModel
{
    public class FighterGroup
    {
        static FighterGroup()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<FighterGroup>();
        }

        public string name { get; set; }
        public int level { get; set; }
        /// <summary>
        /// Resources path of the background
        /// </summary>
        public string bg { get; set; }
        public List<Fighter> fighters { get; set; }
    }
}
