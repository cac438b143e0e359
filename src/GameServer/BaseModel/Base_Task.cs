using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 任务表
    /// </summary>
    public class Base_Task
    {
		public Base_Task() 
		{
		}
		/// <summary>
		/// Runs once before the first Base_Task instance or static access, so registration always
		/// precedes the first task row.
		/// </summary>
		static Base_Task()
		{
			// The type argument must stay Base_Task.
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Task>(); 
		}

		/// <summary>
		/// id:任务流水
		/// </summary>
		public int bt_id { get; set; }

		/// <summary>
		/// name:任务名称
		/// </summary>
		public string bt_name { get; set; }

		/// <summary>
		/// complete:只能用显示任务进度的文本，
		/// 目前支持：公会战 的马甲的翻译成任务进度
		/// </summary>
		public string bt_complete { get; set; }

		/// <summary>
		/// type:任务类型
		/// </summary>
		public int bt_type { get; set; }

		/// <summary>
		/// award_group_id:奖励组Id
		/// </summary>
		public int bd_group_id { get; set; }

		/// <summary>
		/// next_id:下一任务，如果可重置就没值呢
		/// </summary>
		public int bt_next_id { get; set; }

		/// <summary>
		/// can_repeat:是否可重置
		/// </summary>
		public int bt_can_repeat { get; set; }

		public string bt_sprite { get; set; }

		public string bt_altas { get; set; }

		public string bt_desc { get; set; }
	}
}
