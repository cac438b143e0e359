using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 装备表
    /// </summary>
    public class Base_Equipment
    {
		/// <summary>
		/// Properties start at 0 or null. Nothing here enforces the allowed type codes or price
		/// types.
		/// </summary>
		public Base_Equipment() 
		{
		}
		/// <summary>
		/// Run once by the runtime before the type is first used.
		/// </summary>
		static Base_Equipment()
		{
			// The generic argument is the only thing choosing what gets registered, so keep it
			// equal to Base_Equipment.
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Equipment>(); 
		}

		/// <summary>
		/// id:装备id
		/// </summary>
		public int be_id { get; set; }

		/// <summary>
		/// type:类型，1：天命石，2：装备碎片，3：装备
		/// </summary>
		public int be_type { get; set; }

		/// <summary>
		/// quality:品阶
		/// </summary>
		public int be_quality { get; set; }

		/// <summary>
		/// level:等级
		/// </summary>
		public int be_level { get; set; }

		/// <summary>
		/// equip_type:类型，1.武器2.戒指3.防具4.心档5.饰品
		/// </summary>
		public int be_equip_type { get; set; }

		/// <summary>
		/// series_type:功能，1.普通2.神秘3.提示
		/// </summary>
		public int be_series_type { get; set; }

		/// <summary>
		/// extra_attr:额外属性id
		/// </summary>
		public int beea_extra_id { get; set; }

		/// <summary>
		/// price_type:售价消耗资源类型，1：银币，2：金币
		/// </summary>
		public int be_sell_price_type { get; set; }

		/// <summary>
		/// sell_price:售价
		/// </summary>
		public int be_sell_price { get; set; }

		/// <summary>
		/// convert_value:分解返回天命石数量
		/// </summary>
		public int be_convert_value { get; set; }

		/// <summary>
		/// atlas:装备资源图集
		/// </summary>
		public string be_atlas { get; set; }

		/// <summary>
		/// sprite:装备资源图片
		/// </summary>
		public string be_sprite { get; set; }

		/// <summary>
		/// name:装备名称
		/// </summary>
		public string be_name { get; set; }

		/// <summary>
		/// desc:描述
		/// </summary>
		public string be_desc { get; set; }
	}
}
