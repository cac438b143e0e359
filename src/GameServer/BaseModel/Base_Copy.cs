using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 副本战棋表
    /// </summary>
    public class Base_Copy
    {
		/// <summary>
		/// All ids and counters start at 0 and bc_name at null until set. No field is validated
		/// here.
		/// </summary>
		public Base_Copy() 
		{
		}
		/// <summary>
		/// One-time static registration, done before any Base_Copy instance exists.
		/// </summary>
		static Base_Copy()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Copy>(); 
		}

		/// <summary>
		/// id:副本战棋id
		/// </summary>
		public int bc_id { get; set; }

		/// <summary>
		/// copy_group_id:副本分组
		/// </summary>
		public int bcg_id { get; set; }

		/// <summary>
		/// name:副本战棋名称
		/// </summary>
		public string bc_name { get; set; }

		/// <summary>
		/// copy_monster_group_id:副本怪物组
		/// </summary>
		public int bcm_group_id { get; set; }

		/// <summary>
		/// level:副本等级，一个分组内的战斗顺序
		/// </summary>
		public int bc_level { get; set; }

		/// <summary>
		/// next_id:下一战斗
		/// </summary>
		public int bc_next_id { get; set; }

		/// <summary>
		/// FC:扣血机制
		/// </summary>
		public int bc_FC { get; set; }

		/// <summary>
		/// drop_group_id:掉落组：如果是宝箱则掉落钱庄箱子id
		/// </summary>
		public int bd_group_id { get; set; }

		/// <summary>
		/// monster_id:宝箱怪物id
		/// </summary>
		public int bm_id { get; set; }
	}
}
