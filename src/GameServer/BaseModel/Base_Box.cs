using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 钱庄箱子掉落组
    /// </summary>
    public class Base_Box
    {
		public Base_Box() 
		{
		}
		/// <summary>
		/// Runs once before the first Base_Box is created, so the type is always registered before
		/// any rows are built.
		/// </summary>
		static Base_Box()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Box>(); 
		}

		/// <summary>
		/// id:钱庄箱子掉落组
		/// </summary>
		public int bbox_id { get; set; }

		/// <summary>
		/// name:掉落组名称
		/// </summary>
		public string bbox_name { get; set; }

		/// <summary>
		/// drop_group_id:掉落组
		/// </summary>
		public int bd_group_id { get; set; }

		/// <summary>
		/// open_bi_id:开启钥匙Id，配置在Base_Item里
		/// </summary>
		public int bbox_open_bi_id { get; set; }

		/// <summary>
		/// open_bi_num:开启所需要钥匙数量
		/// </summary>
		public int bbox_open_bi_num { get; set; }
	}
}
