/*
 * Holds one fighter's level, skill row, stat block and wear position; a new instance starts at
 * level 1, with null skill and stats and position -1.
 */
using GameServer.BaseModel;
using GameServer.ShareModel;

namespace GameServer.Service.Fight
{
    public class FightAttribute
    {
        public FightAttribute()
        {
            level = 1;
            base_skill = null;
            base_attribute = null;
            equip_pos = -1;
        }

        public int level { get; set; }

        public Base_Skill base_skill { get; set; }

        public Base_Attribute base_attribute { get; set; }
        /// <summary>
        /// 佩戴位置，如果有明确佩戴位置的话
        /// </summary>
        public int equip_pos { get; set; }
    }
}
