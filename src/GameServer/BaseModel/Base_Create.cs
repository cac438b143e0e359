using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 宝宝创建类型表
    /// </summary>
    public class Base_Create
    {
		public Base_Create() 
		{
		}
		/// <summary>
		/// Runs a single time before first use, so Base_Create is registered before any row is
		/// created.
		/// </summary>
		static Base_Create()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Create>(); 
		}

		/// <summary>
		/// id:宝宝id
		/// </summary>
		public int bb_id { get; set; }

		/// <summary>
		/// name:宝宝id
		/// </summary>
		public string bc_name { get; set; }

		/// <summary>
		/// grow_type:性格，存储1,1,1,1,1,英文逗号隔开，目前的配置里没有英文分号隔开的情况
		/// </summary>
		public string bc_grow_type { get; set; }

		/// <summary>
		/// skill:技能，技能id，逗号隔开写有多个，创建时随机选择
		/// </summary>
		public string bc_skill { get; set; }

		/// <summary>
		/// skill:是否享有属性加成，逗号隔开每列对应，创建宝宝时会消耗此
		/// </summary>
		public string bc_attack { get; set; }
	}
}
