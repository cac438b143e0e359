using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 材料消耗表
    /// </summary>
    public class Base_Material_Cost
    {
		public Base_Material_Cost() 
		{
		}
		/// <summary>
		/// The runtime runs this exactly once, ahead of the first Base_Material_Cost instance, so
		/// registration always comes first.
		/// </summary>
		static Base_Material_Cost()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Material_Cost>(); 
		}

		/// <summary>
		/// id:材料条目
		/// </summary>
		public int bmc_id { get; set; }

		/// <summary>
		/// material_group_id:材料分组
		/// </summary>
		public int bmc_material_group_id { get; set; }

		/// <summary>
		/// material_type:货币类型：体力，金币，勋章，城战币，物品等
		/// </summary>
		public int bmc_material_type { get; set; }

		/// <summary>
		/// material_id:货币Id
		/// </summary>
		public int bmc_material_id { get; set; }

		/// <summary>
		/// material_num:货币数量
		/// </summary>
		public int bmc_material_num { get; set; }
	}
}
