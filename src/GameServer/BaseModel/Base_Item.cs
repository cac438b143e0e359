using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 物品表
    /// </summary>
    public class Base_Item
    {
		public Base_Item() 
		{
		}
		/// <summary>
		/// Run once by the runtime before the first Base_Item is created, so the type is registered
		/// before any item row exists.
		/// </summary>
		static Base_Item()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Item>(); 
		}

		/// <summary>
		/// id:物品Id
		/// </summary>
		public int bi_id { get; set; }

		/// <summary>
		/// name:物品名
		/// </summary>
		public string bi_name { get; set; }

		/// <summary>
		/// type:物品类型
		/// </summary>
		public int bi_type { get; set; }

		/// <summary>
		/// value:物品价值
		/// </summary>
		public int bi_value { get; set; }

		/// <summary>
		/// quality:物品品质
		/// </summary>
		public int bi_quality { get; set; }

		/// <summary>
		/// use_time:使用时长
		/// </summary>
		public int bi_use_time { get; set; }

		/// <summary>
		/// desc:物品描述
		/// </summary>
		public string be_desc { get; set; }

		/// <summary>
		/// atlas:物品首图资源图集
		/// </summary>
		public string bi_atlas { get; set; }

		/// <summary>
		/// sprite:物品首图资源图片
		/// </summary>
		public string bi_sprite { get; set; }
	}
}
