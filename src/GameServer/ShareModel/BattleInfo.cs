using System.Collections.Generic;
using GameLib.BetterSerialize;
using GameServer.BaseModel;

namespace GameServer.ShareModel
{
    #region 战场信息
    /// <summary>
    /// 伤害信息
    /// </summary>
    public class HurtData
    {
        /// <summary>
        /// One hit on a target. cur_hp holds the HP left after hurt_hp was applied.
        /// </summary>
        public HurtData()
        {

        }

        /// <summary>
        /// 伤血情况
        /// </summary>
        public int hurt_hp { get; set; }

        /// <summary>
        /// 伤血状态
        /// </summary>
        public HurtState hurt_state { get; set; }

        /// <summary>
        /// 伤血后当前的血量
        /// </summary>
        public int cur_hp { get; set; }

        /// <summary>
        /// 伤血位置
        /// </summary>
        public FormationPos injuredPos { get; set; }

    }


    /// <summary>
    /// One action in a battle record: who attacked, with which skill, and the hurt entries that
    /// followed.
    /// </summary>
    public class FightData
    {
        public FightData()
        {

        }

        /// <summary>
        /// 索引
        /// </summary>
        public int index { get; set; }

        /// <summary>
        /// 攻击者位置
        /// </summary>
        public FormationPos attackerPos { get; set; }

        /// <summary>
        /// 攻击者技能ID
        /// </summary>
        public int bs_id { get; set; }

        /// <summary>
        /// 被伤害数据
        /// </summary>
        public List<HurtData> hurtDatas { get; set; }
    }


    /// <summary>
    /// A unit as shown in a battle: its position, display assets and HP.
    /// </summary>
    public class Fighter
    {
        public Fighter()
        {
            
        }


        /// <summary>
        /// 位置
        /// </summary>
        public FormationPos pos { get; set; }

        /// <summary>
        /// 等级
        /// </summary>
        public int level { get; set; }

        /// <summary>
        /// 名字
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 资质
        /// </summary>
        public int quality { get; set; }

        /// <summary>
        /// 图集
        /// </summary>
        public string atlas { get; set; }

        /// <summary>
        /// 精灵
        /// </summary>
        public string sprite { get; set; }

        /// <summary>
        /// 血量
        /// </summary>
        public int hp { get; set; }
    }
    #endregion
}
