using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 副本分组表
    /// </summary>
    public class Base_Copy_Group
    {
		public Base_Copy_Group() 
		{
		}
		/// <summary>
		/// The runtime invokes this once, before the first instance or static member access, so
		/// registration never repeats however many group rows are made.
		/// </summary>
		static Base_Copy_Group()
		{
			// The type argument must match the enclosing class, because it alone selects what is
			// registered.
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Copy_Group>(); 
		}

		/// <summary>
		/// id:副本分组
		/// </summary>
		public int bcg_id { get; set; }

		/// <summary>
		/// type:副本类型
		/// </summary>
		public int bcg_type { get; set; }

		/// <summary>
		/// copy_id:副本战棋id
		/// </summary>
		public int bc_id { get; set; }

		/// <summary>
		/// drop_group_id:掉落组
		/// </summary>
		public int bd_group_id { get; set; }

		/// <summary>
		/// next_id:下一战斗
		/// </summary>
		public int bcg_next_id { get; set; }

		/// <summary>
		/// fight_per_hour:每小时战术点上限
		/// </summary>
		public int bcg_fight_per_hour { get; set; }

		/// <summary>
		/// win_odds:战斗胜率
		/// </summary>
		public int bcg_win_odds { get; set; }

		/// <summary>
		/// limit_daily_fight_count:每日挑战次数限制
		/// </summary>
		public int bcg_limit_daily_fight_count { get; set; }

		/// <summary>
		/// monster_group_id:固定第N战副本怪物组Id
		/// </summary>
		public int bcm_FC { get; set; }

		/// <summary>
		/// name:分组名称
		/// </summary>
		public string bcg_name { get; set; }

		/// <summary>
		/// desc:分组描述
		/// </summary>
		public string bcm_desc { get; set; }

		/// <summary>
		/// bg:战棋背景
		/// </summary>
		public string bcm_bg { get; set; }

		/// <summary>
		/// pannel_bg:面板背景图
		/// </summary>
		public string bcg_pannel_bg { get; set; }
	}
}
