using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 怪物表
    /// </summary>
    public class Base_Monster
    {
		public Base_Monster() 
		{
		}
		/// <summary>
		/// Runs once, ahead of the first Base_Monster instance or static access. The registration
		/// below is therefore in place before any monster row exists.
		/// </summary>
		static Base_Monster()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Monster>(); 
		}

		/// <summary>
		/// id:怪物id，9990开始的，用来给视为测试计算伤害用
		/// </summary>
		public int bm_id { get; set; }

		/// <summary>
		/// name:怪物名称
		/// </summary>
		public string bm_name { get; set; }

		/// <summary>
		/// level:怪物等级
		/// </summary>
		public int bm_level { get; set; }

		/// <summary>
		/// quality:怪物品质，4紫色，3蓝色，2绿色，1白色
		/// </summary>
		public int bm_quality { get; set; }

		/// <summary>
		/// attribute_id:怪物属性id
		/// </summary>
		public int ba_id { get; set; }

		/// <summary>
		/// skill:怪物技能id
		/// </summary>
		public int bs_id { get; set; }

		/// <summary>
		/// sprite_atlas:怪物资源图集
		/// </summary>
		public string bs_atlas { get; set; }

		/// <summary>
		/// sprite:怪物资源图片
		/// </summary>
		public string bs_sprite { get; set; }
	}
}
