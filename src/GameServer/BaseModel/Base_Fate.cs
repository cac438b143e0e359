using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 缘分配置
    /// </summary>
    public class Base_Fate
    {
		public Base_Fate() 
		{
		}
		/// <summary>
		/// Runs once, before any Base_Fate instance exists or a static member is read. The
		/// registration below therefore always precedes the first row.
		/// </summary>
		static Base_Fate()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Fate>(); 
		}

		/// <summary>
		/// Id:缘分配置表
		/// </summary>
		public int bf_id { get; set; }

		/// <summary>
		/// baby_id:宝宝Id
		/// </summary>
		public int bb_id { get; set; }

		/// <summary>
		/// name:缘分组名称（分组内解决互斥问题）
		/// </summary>
		public string bf_name { get; set; }

		/// <summary>
		/// value_type:缘分值类型(1:宝宝id 配置为启用该缘分需要的宝宝）
		/// </summary>
		public int bf_type { get; set; }

		/// <summary>
		/// ID:缘分加成从表value获取值 如果需要启用缘分宝宝配置为对应值其余配置为宝宝ID
		/// </summary>
		public string bf_value { get; set; }

		/// <summary>
		/// addition_type:加成类型（1战术点每小时产量2战术点最大值3攻击4防御5减伤6闪避）
		/// </summary>
		public int bf_addition_type { get; set; }

		/// <summary>
		/// addition_value:加成数值
		/// </summary>
		public int bf_addition_value { get; set; }

		/// <summary>
		/// unlock_qulatity:解锁品阶
		/// </summary>
		public int bf_unlock_qulatity { get; set; }

		/// <summary>
		/// desc:描述
		/// </summary>
		public string bf_desc { get; set; }
	}
}
