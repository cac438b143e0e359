using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 宝宝基础表
    /// </summary>
    public class Base_Baby
    {
		/// <summary>
		/// Every property starts at its default, 0 for ints and null for strings, until assigned.
		/// </summary>
		public Base_Baby() 
		{
		}
		/// <summary>
		/// Runs once, ahead of the first Base_Baby instance, so registration always precedes any
		/// row of this table.
		/// </summary>
		static Base_Baby()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Baby>(); 
		}

		/// <summary>
		/// id:宝宝id
		/// </summary>
		public int bb_id { get; set; }

		/// <summary>
		/// star:初始星级，25%发生+1
		/// </summary>
		public int bb_star { get; set; }

		/// <summary>
		/// quality:初始品阶
		/// </summary>
		public int bb_quality { get; set; }

		/// <summary>
		/// name:宝宝昵称 
		/// </summary>
		public string bb_name { get; set; }

		/// <summary>
		/// grow_type:性格，存储1,1,1,1,1,英文逗号隔开
		/// 目前的配置里没有英文分号隔开的情况
		/// </summary>
		public string bb_grow_type { get; set; }

		/// <summary>
		/// ba_id:属性id
		/// </summary>
		public int ba_id { get; set; }

		/// <summary>
		/// bs_id:技能id
		/// </summary>
		public int bs_id { get; set; }

		/// <summary>
		/// equipment:装备类型，存储1;1;1;1;1，分号隔开，装备只出现类型不考虑星级或品阶
		/// </summary>
		public string bb_equipment { get; set; }

		/// <summary>
		/// atlas:宝宝资源图集
		/// </summary>
		public string bb_atlas { get; set; }

		/// <summary>
		/// sprite:宝宝资源图片
		/// </summary>
		public string bb_sprite { get; set; }
	}
}
