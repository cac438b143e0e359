using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 价格生成表
    /// </summary>
    public class Base_Price
    {
		public Base_Price() 
		{
		}
		/// <summary>
		/// Runs once before the first Base_Price instance, so registration precedes every price
		/// row.
		/// </summary>
		static Base_Price()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Price>(); 
		}

		/// <summary>
		/// id:价格Id
		/// </summary>
		public int bp_id { get; set; }

		/// <summary>
		/// type:价格类型 1挑战一次战术点 2开启VIP礼包
		/// </summary>
		public int bp_type { get; set; }

		/// <summary>
		/// count:次数
		/// </summary>
		public int bp_count { get; set; }

		/// <summary>
		/// money_type:价格 消耗类型 2金币 3物品
		/// </summary>
		public int bp_money_type { get; set; }

		/// <summary>
		/// money:MoneyType=2时（金币），MoneyType的资源类型为3时，会有item_Id
		/// </summary>
		public int bp_money { get; set; }
	}
}
