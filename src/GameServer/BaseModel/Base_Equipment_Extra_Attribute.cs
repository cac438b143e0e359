using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 装备额外属性表
    /// </summary>
    public class Base_Equipment_Extra_Attribute
    {
		public Base_Equipment_Extra_Attribute() 
		{
		}
		/// <summary>
		/// The runtime calls this before the first instance, registering the type with
		/// BetterSerialize exactly once.
		/// </summary>
		static Base_Equipment_Extra_Attribute()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Equipment_Extra_Attribute>(); 
		}

		/// <summary>
		/// id:装备额外属性id
		/// </summary>
		public int beea_id { get; set; }

		/// <summary>
		/// extra_id:额外id
		/// </summary>
		public int beea_extra_id { get; set; }

		/// <summary>
		/// attribute_type:属性类型
		/// </summary>
		public int beea_attribute_type { get; set; }

		/// <summary>
		/// attribute_min_value:属性数值，随机范围最小值
		/// </summary>
		public int beea_attribute_min_value { get; set; }

		/// <summary>
		/// attribute_max_value:属性数值，随机范围最大值
		/// </summary>
		public int beea_attribute_max_value { get; set; }
	}
}
