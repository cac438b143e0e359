using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 商店列表
    /// </summary>
    public class Base_Store
    {
		public Base_Store() 
		{
		}
		/// <summary>
		/// Run exactly once before the first Base_Store instance or static access, so the type is
		/// registered before any store row.
		/// </summary>
		static Base_Store()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Store>(); 
		}

		/// <summary>
		/// id:购物车Id
		/// </summary>
		public int bs_id { get; set; }

		/// <summary>
		/// name:购物车名
		/// </summary>
		public string bs_name { get; set; }

		/// <summary>
		/// item_count:物品个数
		/// </summary>
		public int bs_item_count { get; set; }

		/// <summary>
		/// timer_group_id:自动刷新配置
		/// </summary>
		public int bt_group_id { get; set; }

		/// <summary>
		/// refresh_price_type:刷新列表的价格类型 标记为2 是金币方式刷新 标记为3，物品刷新RefreshPrice中为ItemID
		/// </summary>
		public int bs_refresh_price_type { get; set; }

		/// <summary>
		/// refresh_price:刷新列表的价格 标记为2 是金币方式刷新 标记为3，物品刷新RefreshPrice中为ItemID
		/// </summary>
		public int bs_refresh_price { get; set; }

		/// <summary>
		/// desc:商店描述
		/// </summary>
		public string bs_desc { get; set; }
	}
}
