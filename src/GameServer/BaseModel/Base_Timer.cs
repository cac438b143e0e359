using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 服务器定时体系
    /// </summary>
    public class Base_Timer
    {
		public Base_Timer() 
		{
		}
		/// <summary>
		/// Registers Base_Timer once. The runtime guarantees this finishes before the first
		/// instance is created.
		/// </summary>
		static Base_Timer()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Timer>(); 
		}

		/// <summary>
		/// id:定时器流水Id
		/// </summary>
		public int bt_id { get; set; }

		/// <summary>
		/// timer_group_id:定时器组
		/// </summary>
		public int bt_group_id { get; set; }

		/// <summary>
		/// day_of_month:每月
		/// </summary>
		public int bt_day_of_month { get; set; }

		/// <summary>
		/// day_of_month:每周，7是周天
		/// </summary>
		public int bt_day_of_week { get; set; }

		/// <summary>
		/// time:每日几点
		/// </summary>
		public string bt_time { get; set; }

		/// <summary>
		/// desc:描述
		/// </summary>
		public string bt_desc { get; set; }
	}
}
