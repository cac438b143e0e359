using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 钱庄摇钱树表
    /// </summary>
    public class Base_Money_Tree
    {
		public Base_Money_Tree() 
		{
		}
		/// <summary>
		/// Registers the type a single time. The runtime triggers it on the first instance creation
		/// or static member access, not on later ones.
		/// </summary>
		static Base_Money_Tree()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Money_Tree>(); 
		}

		/// <summary>
		/// id:摇钱树id
		/// </summary>
		public int bmt_id { get; set; }

		/// <summary>
		/// level:摇钱树等级（1）
		/// </summary>
		public int bmt_level { get; set; }

		/// <summary>
		/// price_type:消耗类型（2金币3道具）
		/// </summary>
		public int bmt_price_type { get; set; }

		/// <summary>
		/// price:消耗所需
		/// </summary>
		public int bmt_price { get; set; }

		/// <summary>
		/// get_money:获得数量（银币
		/// </summary>
		public int bmt_get_money { get; set; }

		/// <summary>
		/// count:每日次数上线
		/// </summary>
		public int bmt_count { get; set; }

		/// <summary>
		/// displayContent 摇钱树描述
		/// </summary>
		public string bmt_desc { get; set; }
	}
}
