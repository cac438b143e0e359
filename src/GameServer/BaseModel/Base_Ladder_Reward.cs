using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 天梯奖励表
    /// </summary>
    public class Base_Ladder_Reward
    {
		public Base_Ladder_Reward() 
		{
		}
		/// <summary>
		/// Runs once before first use, so every reward row is created after the type is registered.
		/// </summary>
		static Base_Ladder_Reward()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Ladder_Reward>(); 
		}

		/// <summary>
		/// id:排名奖励Id
		/// </summary>
		public int blr_id { get; set; }

		/// <summary>
		/// ranking_lower:排名区间下限
		/// </summary>
		public int bir_ranking_lower { get; set; }

		/// <summary>
		/// ranking_upper:排名区间上限
		/// </summary>
		public int bir_ranking_upper { get; set; }

		/// <summary>
		/// reputation_per_hour:每小时榜单奖励声望
		/// </summary>
		public int bir_reputation_per_hour { get; set; }
	}
}
