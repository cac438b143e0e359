using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// VIP奖励表
    /// </summary>
    public class Base_Vip_Reward
    {
		public Base_Vip_Reward() 
		{
		}
		/// <summary>
		/// The runtime calls this a single time before the first Base_Vip_Reward instance, so
		/// registration always happens first.
		/// </summary>
		static Base_Vip_Reward()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Vip_Reward>(); 
		}

		/// <summary>
		/// id:任务流水id
		/// </summary>
		public int bvr_id { get; set; }

		/// <summary>
		/// vip_level:VIP等级
		/// </summary>
		public int vip_level { get; set; }

		/// <summary>
		/// type:奖励类型
		/// </summary>
		public int bvr_type { get; set; }

		/// <summary>
		/// count:奖励数目
		/// </summary>
		public int bvr_count { get; set; }

		/// <summary>
		/// desc:奖励描述
		/// </summary>
		public string bvr_desc { get; set; }
	}
}
