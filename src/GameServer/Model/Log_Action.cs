using System; 
using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.Model
{
    /// <summary>
    /// 玩家所有操作和获得的行为记录
    /// </summary>
    public class Log_Action
    {
		/// <summary>
		/// la_id and su_user_id are long. time holds the DateTime default until set.
		/// </summary>
		public Log_Action() 
		{
		}
		/// <summary>
		/// Runs once before the first log row is created, so the type is registered before any
		/// entry exists.
		/// </summary>
		static Log_Action()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Log_Action>(); 
		}

		/// <summary>
		/// 行为编号
		/// </summary>
		public long la_id { get; set; }

		/// <summary>
		/// 服务器Id
		/// </summary>
		public int server_id { get; set; }

		/// <summary>
		/// 操作
		/// </summary>
		public int action { get; set; }

		/// <summary>
		/// 角色Id
		/// </summary>
		public long su_user_id { get; set; }

		/// <summary>
		/// 角色名
		/// </summary>
		public string su_name { get; set; }

		/// <summary>
		/// 对应的角色等级
		/// </summary>
		public int su_level { get; set; }

		/// <summary>
		/// VIP等级：在此处有冗余记录是方便筛查日志，当然统计进程也可以通过UserId联查SU_User表获取
		/// </summary>
		public int su_vip { get; set; }

		/// <summary>
		/// 发生时间
		/// </summary>
		public DateTime time { get; set; }

		/// <summary>
		/// 关联编号,业务需求：局部性对账以便追踪来源
		/// </summary>
		public int getway { get; set; }

		/// <summary>
		/// 额外信息
		/// </summary>
		public string extraMsg { get; set; }
	}
}
