using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 装备属性表
    /// </summary>
    public class Base_Equipment_Attribute
    {
		public Base_Equipment_Attribute() 
		{
		}
		/// <summary>
		/// Registration happens once, before the first instance is constructed, so later rows never
		/// repeat it.
		/// </summary>
		static Base_Equipment_Attribute()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Equipment_Attribute>(); 
		}

		/// <summary>
		/// id:装备强化属性id
		/// </summary>
		public int be_id { get; set; }

		/// <summary>
		/// star:强化星级
		/// </summary>
		public int be_star { get; set; }

		/// <summary>
		/// quality:品阶
		/// </summary>
		public int be_quality { get; set; }

		/// <summary>
		/// attribute_type:属性类型
		/// </summary>
		public int be_attribute_type { get; set; }

		/// <summary>
		/// attribute_value:属性数值
		/// </summary>
		public int be_attribute_value { get; set; }

		/// <summary>
		/// material_group_id:天命石消耗，配置在Base_Material_Cost里
		/// </summary>
		public int bmc_material_group_id { get; set; }
	}
}
