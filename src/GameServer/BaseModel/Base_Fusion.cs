using System; 
using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 宝宝融合表
    /// </summary>
    public class Base_Fusion
    {
		/// <summary>
		/// bf_forge_odds starts null, unlike the int fields, which start at 0.
		/// </summary>
		public Base_Fusion() 
		{
		}
		/// <summary>
		/// Runs once before first use and registers the type.
		/// </summary>
		static Base_Fusion()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Fusion>(); 
		}

		/// <summary>
		/// id:融合类型Id
		/// </summary>
		public int bf_id { get; set; }

		/// <summary>
		/// type:融合类型
		/// </summary>
		public int bf_type { get; set; }

		/// <summary>
		/// quality:宝宝品阶
		/// </summary>
		public int bf_quality { get; set; }

		/// <summary>
		/// next_quality:目标宝宝品阶
		/// </summary>
		public int bf_next_quality { get; set; }

		/// <summary>
		/// fusion_value:宝宝融合值
		/// </summary>
		public int bf_fusion_value { get; set; }

		/// <summary>
		/// level_quality_odds:融合一级品阶掉率（万分比ex100=1%）
		/// </summary>
		public int bf_level_quality_odds { get; set; }

		/// <summary>
		/// disappear_odds:融合消失概率（万分比ex100=1%）
		/// </summary>
		public int bf_disappear_odds { get; set; }

		/// <summary>
		/// forge_odds:融合装备概率（万分比ex100=1%）
		/// </summary>
		public Nullable<int> bf_forge_odds { get; set; }
	}
}
