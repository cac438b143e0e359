using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 宝宝培养表
    /// </summary>
    public class Base_Baby_Culture
    {
		public Base_Baby_Culture() 
		{
		}
		/// <summary>
		/// Called once by the runtime before first use of the type, so registration happens exactly
		/// once however many rows are created.
		/// </summary>
		static Base_Baby_Culture()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Baby_Culture>(); 
		}

		/// <summary>
		/// id:培养类型id
		/// </summary>
		public int bbc_id { get; set; }

		/// <summary>
		/// material_group_id:养育消耗，1001：银币，1002：金币；配置在Base_Material_Cost里
		/// </summary>
		public int bmc_material_group_id { get; set; }

		/// <summary>
		/// min_value:培养最小值
		/// </summary>
		public int bbc_min_value { get; set; }

		/// <summary>
		/// max_value:培养最大值
		/// </summary>
		public int bbc_max_value { get; set; }

		/// <summary>
		/// name:培养名称 
		/// </summary>
		public string bbc_name { get; set; }

		/// <summary>
		/// cost:单项单次培养消耗
		/// </summary>
		public string bbc_cost { get; set; }
	}
}
