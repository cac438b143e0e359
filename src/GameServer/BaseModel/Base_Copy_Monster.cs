using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 副本怪物组
    /// </summary>
    public class Base_Copy_Monster
    {
		public Base_Copy_Monster() 
		{
		}
		/// <summary>
		/// Once-only registration, run by the runtime before the first instance of the type.
		/// </summary>
		static Base_Copy_Monster()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Copy_Monster>(); 
		}

		/// <summary>
		/// id:副本怪物组
		/// </summary>
		public int bcm_id { get; set; }

		/// <summary>
		/// group_id:怪物组id
		/// </summary>
		public int bcm_group_id { get; set; }

		/// <summary>
		/// monster_id:怪物id
		/// </summary>
		public int bm_id { get; set; }

		/// <summary>
		/// pos:站位
		/// </summary>
		public int bcm_pos { get; set; }
	}
}
