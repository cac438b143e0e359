using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 内功产出宝宝表
    /// </summary>
    public class Base_Internal_Output
    {
		/// <summary>
		/// bio_name starts null. Its documented trailing '/' is neither added nor checked here.
		/// </summary>
		public Base_Internal_Output() 
		{
		}
		/// <summary>
		/// Once-only registration, triggered by the first instance or static member access.
		/// </summary>
		static Base_Internal_Output()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Internal_Output>(); 
		}

		/// <summary>
		/// id:内功类型
		/// </summary>
		public int bio_id { get; set; }

		/// <summary>
		/// name:类型描述,警告：约定以 '/' 结尾
		/// </summary>
		public string bio_name { get; set; }

		/// <summary>
		/// price_type:开宝箱消耗方式(1银币2金币3物品)
		/// </summary>
		public int bio_price_type { get; set; }

		/// <summary>
		/// price:开宝箱消耗
		/// </summary>
		public int bio_price { get; set; }

		/// <summary>
		/// call_price_type:内功召唤消耗方式（1银币2金币3物品）
		/// </summary>
		public int bio_call_price_type { get; set; }

		/// <summary>
		/// call_price:金币召唤消耗次数
		/// </summary>
		public int bio_call_price { get; set; }

		/// <summary>
		/// _call_vip_limit:达到该VIP级别才能召唤
		/// </summary>
		public int bio_call_vip_limit { get; set; }

		/// <summary>
		/// next_id:给予下一次开启窗的掉落类型 此项不为0时 当前开启得道具概率以next_odds概率开启下一级品级的内功窗
		/// </summary>
		public int bio_next_id { get; set; }

		/// <summary>
		/// next_odds:开启下一级品级的内功窗概率
		/// </summary>
		public int bio_next_odds { get; set; }

		/// <summary>
		/// BeiBeiId:产出宝宝，要保证每一个类型的宝宝至少有一个
		/// </summary>
		public int bb_id { get; set; }
	}
}
