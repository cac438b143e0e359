using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 购物车表
    /// </summary>
    public class Base_Item_Store
    {
		/// <summary>
		/// Nothing here checks that the lower level limit is at most the upper one. All limits
		/// start at 0.
		/// </summary>
		public Base_Item_Store() 
		{
		}
		/// <summary>
		/// Runs once before the first instance or static access.
		/// </summary>
		static Base_Item_Store()
		{
			// Keep the type argument equal to the enclosing class.
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Item_Store>(); 
		}

		/// <summary>
		/// id:流水id
		/// </summary>
		public int bis_id { get; set; }

		/// <summary>
		/// store_id:售卖列表id
		/// </summary>
		public int bs_id { get; set; }

		/// <summary>
		/// user_level_lower_limit:等级限制下限
		/// </summary>
		public int bis_level_lower_limit { get; set; }

		/// <summary>
		/// user_level_upper_limit:等级限制上限
		/// </summary>
		public int bis_level_upper_limit { get; set; }

		/// <summary>
		/// vip_limit:vip等级限制
		/// </summary>
		public int bis_vip_limit { get; set; }

		/// <summary>
		/// item_id:物品Id
		/// </summary>
		public int bis_item_id { get; set; }

		/// <summary>
		/// item_type:物品类型
		/// </summary>
		public int bis_item_type { get; set; }

		/// <summary>
		/// item_num:物品个数
		/// </summary>
		public int bis_item_num { get; set; }

		/// <summary>
		/// price_type:价格类型 2金币 3物品
		/// </summary>
		public int bis_price_type { get; set; }

		/// <summary>
		/// price:价格：如果是2表示所需金币数量如果是3需要配置成Base_Item_Store里的Id
		/// </summary>
		public int bis_price { get; set; }

		/// <summary>
		/// odds:商品出现几率
		/// </summary>
		public int bis_odds { get; set; }

		/// <summary>
		/// limit_count:限购数量
		/// </summary>
		public int bis_limit_count { get; set; }

		/// <summary>
		/// desc:商品描述
		/// </summary>
		public string bis_desc { get; set; }
	}
}
