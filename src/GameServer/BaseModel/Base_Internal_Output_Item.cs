using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 内功产出装备表
    /// </summary>
    public class Base_Internal_Output_Item
    {
		public Base_Internal_Output_Item() 
		{
		}
		/// <summary>
		/// Runs a single time before the first instance, registering the row type with the
		/// serializer.
		/// </summary>
		static Base_Internal_Output_Item()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Internal_Output_Item>(); 
		}

		/// <summary>
		/// id:内功产出装备Id
		/// </summary>
		public int bioi_id { get; set; }

		/// <summary>
		/// internal_output_id:内功类型
		/// </summary>
		public int bio_id { get; set; }

		/// <summary>
		/// item_id:装备Id
		/// </summary>
		public int be_id { get; set; }

		/// <summary>
		/// item_odds:产出道具出现几率
		/// </summary>
		public int bioi_odds { get; set; }
	}
}
