using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 技能表
    /// </summary>
    public class Base_Skill
    {
		/// <summary>
		/// bs_main_hurt and bs_spurt_hurt are double and start at 0.0. The other numeric fields are
		/// int.
		/// </summary>
		public Base_Skill() 
		{
		}
		/// <summary>
		/// The runtime calls this once, before the first instance, registering the type.
		/// </summary>
		static Base_Skill()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Skill>(); 
		}

		/// <summary>
		/// id:技能id
		/// </summary>
		public int bs_id { get; set; }

		/// <summary>
		/// level:技能等级
		/// </summary>
		public int bs_level { get; set; }

		/// <summary>
		/// name:技能名
		/// </summary>
		public string bs_name { get; set; }

		/// <summary>
		/// type:技能类型
		/// </summary>
		public int bs_type { get; set; }

		/// <summary>
		/// quality:品质
		/// </summary>
		public int bs_quality { get; set; }

		/// <summary>
		/// odds:发生几率
		/// </summary>
		public int bs_odds { get; set; }

		/// <summary>
		/// main_hurt:主目标伤害
		/// </summary>
		public double bs_main_hurt { get; set; }

		/// <summary>
		/// spurt_hurt:溅射伤害
		/// </summary>
		public double bs_spurt_hurt { get; set; }

		/// <summary>
		/// atlas:技能资源图集
		/// </summary>
		public string bs_atlas { get; set; }

		/// <summary>
		/// sprite:技能资源图片
		/// </summary>
		public string bs_sprite { get; set; }

		/// <summary>
		/// desc:技能描述
		/// </summary>
		public string bs_desc { get; set; }
	}
}
