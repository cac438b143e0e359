using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 普通掉落组
    /// </summary>
    public class Base_Drop
    {
		public Base_Drop() 
		{
		}
		/// <summary>
		/// Runs once before the first Base_Drop instance or static access. Every drop row therefore
		/// exists only after the type has been registered.
		/// </summary>
		static Base_Drop()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Drop>(); 
		}

		/// <summary>
		/// id:普通掉落id
		/// </summary>
		public int bd_id { get; set; }

		/// <summary>
		/// group_id:掉落组
		/// </summary>
		public int bd_group_id { get; set; }

		/// <summary>
		/// drop_group_id:普通掉落掉落组可以设置为固定物品或者物品组
		/// </summary>
		public int bd_drop_group_id { get; set; }

		/// <summary>
		/// item_id:物品Id
		/// </summary>
		public int bd_item_id { get; set; }

		/// <summary>
		/// item_type:物品类型
		/// </summary>
		public int bd_item_type { get; set; }

		/// <summary>
		/// item_num:物品数量
		/// </summary>
		public int bd_item_num { get; set; }

		/// <summary>
		/// odds:物品掉落概率（万分比ex100=1%,因为不存在10000必掉所以取值0-9999，仅仅针对item_type为2的物品有效，其余情况填写10000）
		/// </summary>
		public int bd_odds { get; set; }
	}
}
