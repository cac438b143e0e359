using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 宝宝商店价格表
    /// </summary>
    public class Base_Baby_Stroe_Price
    {
		public Base_Baby_Stroe_Price() 
		{
		}
		/// <summary>
		/// The generic argument must stay Base_Baby_Stroe_Price, spelled as the class is. The
		/// runtime calls this once before first use.
		/// </summary>
		static Base_Baby_Stroe_Price()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Baby_Stroe_Price>(); 
		}

		/// <summary>
		/// id:商店刷新价格id
		/// </summary>
		public int bbsp_id { get; set; }

		/// <summary>
		/// type:购物车类型1体力2经验
		/// </summary>
		public int bbsp_type { get; set; }

		/// <summary>
		/// money_type:(2金币3物品)
		/// </summary>
		public int bbsp_money_type { get; set; }

		/// <summary>
		/// money:刷新价格
		/// </summary>
		public int bbsp_money { get; set; }

		/// <summary>
		/// bbs_type:商店类型购物车类型
		/// </summary>
		public int bbs_type { get; set; }

		/// <summary>
		/// get_count:商店类型购物车类型
		/// </summary>
		public int bbsp_get_count { get; set; }
	}
}
