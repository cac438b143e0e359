using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 背包表
    /// </summary>
    public class Base_Pack_Price
    {
		public Base_Pack_Price() 
		{
		}
		/// <summary>
		/// Called by the runtime once before the type is first used, so the registration below
		/// cannot run twice.
		/// </summary>
		static Base_Pack_Price()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Pack_Price>(); 
		}

		/// <summary>
		/// id:背包容量价格Id
		/// </summary>
		public int bpp_id { get; set; }

		/// <summary>
		/// type:背包类型
		/// </summary>
		public int bpp_type { get; set; }

		/// <summary>
		/// buy_count:背包购买次数
		/// </summary>
		public int bpp_buy_count { get; set; }

		/// <summary>
		/// price_type:开启消耗方式（2金币3物品）
		/// </summary>
		public int bpp_price_type { get; set; }

		/// <summary>
		/// price:背包开启消耗
		/// </summary>
		public int bpp_price { get; set; }

		/// <summary>
		/// open_count:背包开启容量
		/// </summary>
		public int bpp_open_count { get; set; }
	}
}
