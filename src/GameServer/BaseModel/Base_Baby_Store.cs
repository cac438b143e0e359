using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 宝宝商店表
    /// </summary>
    public class Base_Baby_Store
    {
		public Base_Baby_Store() 
		{
		}
		/// <summary>
		/// Registers the row type once. The runtime triggers it on the first instance creation or
		/// static access, and never again.
		/// </summary>
		static Base_Baby_Store()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Baby_Store>(); 
		}

		/// <summary>
		/// id:商店道具Id
		/// </summary>
		public int bbs_id { get; set; }

		/// <summary>
		/// type:购物车类型，1体力2经验卡
		/// </summary>
		public int bbs_type { get; set; }

		/// <summary>
		/// item_id:购物车物品Id
		/// </summary>
		public int item_id { get; set; }

		/// <summary>
		/// item_type:购物车物品类型
		/// </summary>
		public int item_type { get; set; }

		/// <summary>
		/// item_value:购物车物品售价
		/// </summary>
		public int item_value { get; set; }

		/// <summary>
		/// quality:宝宝品阶
		/// </summary>
		public int bb_quality { get; set; }

		/// <summary>
		/// odds:宝宝品阶掉率（万分比ex100=1%）
		/// </summary>
		public int bbs_odds { get; set; }
	}
}
