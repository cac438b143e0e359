using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 公会上香表
    /// </summary>
    public class Base_Union_Incense
    {
		public Base_Union_Incense() 
		{
		}
		/// <summary>
		/// Runs one time only, before the first instance or static member use, registering the type
		/// for serialization.
		/// </summary>
		static Base_Union_Incense()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Union_Incense>(); 
		}

		/// <summary>
		/// id:公会上香类型Id
		/// </summary>
		public int bui_id { get; set; }

		/// <summary>
		/// incense_name:公会上香名称
		/// </summary>
		public string bui_name { get; set; }

		/// <summary>
		/// get_reputation:公会上香获得声望
		/// </summary>
		public int bui_get_reputation { get; set; }

		/// <summary>
		/// get_weath:公会上香财富值
		/// </summary>
		public int bui_get_weath { get; set; }

		/// <summary>
		/// price_type:公会上香价格类型
		/// </summary>
		public int bui_price_type { get; set; }

		/// <summary>
		/// price:公会上香价格
		/// </summary>
		public int bui_price { get; set; }
	}
}
