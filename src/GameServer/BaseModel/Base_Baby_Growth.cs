using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 宝宝成长表
    /// </summary>
    public class Base_Baby_Growth
    {
		/// <summary>
		/// Leaves all stat, cost and link fields at their defaults until assigned.
		/// </summary>
		public Base_Baby_Growth() 
		{
		}
		/// <summary>
		/// Static constructor, run once before the first instance or static member access.
		/// </summary>
		static Base_Baby_Growth()
		{
			// The type argument alone decides what gets registered, so it must stay
			// Base_Baby_Growth. A copy of this line from another table that keeps the old argument
			// registers the wrong class.
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Baby_Growth>(); 
		}

		/// <summary>
		/// id:宝宝成长id
		/// </summary>
		public int bbg_id { get; set; }

		/// <summary>
		/// bb_id:宝宝id
		/// </summary>
		public int bb_id { get; set; }

		/// <summary>
		/// quality:宝宝品阶
		/// </summary>
		public int bbg_quality { get; set; }

		/// <summary>
		/// star:宝宝星
		/// </summary>
		public int bbg_star { get; set; }

		/// <summary>
		/// HP:生命
		/// </summary>
		public int bbg_HP { get; set; }

		/// <summary>
		/// ATC:攻击
		/// </summary>
		public int bbg_ATC { get; set; }

		/// <summary>
		/// INP:攻击间隔秒
		/// </summary>
		public int bbg_INP { get; set; }

		/// <summary>
		/// DEF:防御
		/// </summary>
		public int bbg_DEF { get; set; }

		/// <summary>
		/// HIT:命中
		/// </summary>
		public int bbg_HIT { get; set; }

		/// <summary>
		/// AGL:闪避
		/// </summary>
		public int bbg_AGL { get; set; }

		/// <summary>
		/// CRI:暴击
		/// </summary>
		public int bbg_CRI { get; set; }

		/// <summary>
		/// TGN:韧性
		/// </summary>
		public int bbg_TGN { get; set; }

		/// <summary>
		/// level_up_star_level:达到该等级开始
		/// </summary>
		public int bbg_level_up_star_level { get; set; }

		/// <summary>
		/// material_group_id:升星消耗材料组，配置在Base_Material_Cost里
		/// </summary>
		public int bmc_material_group_id { get; set; }

		/// <summary>
		/// level_up_star_price_type:消耗方式(1银币2金币3物品)
		/// </summary>
		public int bbg_level_up_star_price_type { get; set; }

		/// <summary>
		/// level_up_star_price:升星消耗，如果是直购物品请配成Base_Item_Store里的Id
		/// </summary>
		public int bbg_level_up_star_price { get; set; }

		/// <summary>
		/// next_id:下一阶段id
		/// </summary>
		public int bbg_next_id { get; set; }

		/// <summary>
		/// extra_attr:额外成长系数
		/// </summary>
		public int bbg_extra_piont { get; set; }
	}
}
