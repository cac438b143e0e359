using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 宝宝升阶升星表
    /// </summary>
    public class Base_Baby_Level_Star
    {
		public Base_Baby_Level_Star() 
		{
		}
		/// <summary>
		/// Runs exactly once before the type is first used, so every Base_Baby_Level_Star row is
		/// created only after the type has been registered for serialization.
		/// </summary>
		static Base_Baby_Level_Star()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Baby_Level_Star>(); 
		}

		/// <summary>
		/// id:升阶升星id
		/// </summary>
		public int bbls_id { get; set; }

		/// <summary>
		/// bb_base_quality:宝宝基础品阶（60级的品阶）
		/// </summary>
		public int bb_base_quality { get; set; }

		/// <summary>
		/// bb_new_quality:宝宝当前品阶
		/// </summary>
		public int bb_new_quality { get; set; }

		/// <summary>
		/// bb_star:宝宝当前星级
		/// </summary>
		public int bb_star { get; set; }

		/// <summary>
		/// ba_HP:生命
		/// </summary>
		public int ba_HP { get; set; }

		/// <summary>
		/// ba_ATC:攻击
		/// </summary>
		public int ba_ATC { get; set; }

		/// <summary>
		/// ba_INP:攻击间隔秒
		/// </summary>
		public int ba_INP { get; set; }

		/// <summary>
		/// ba_DEF:防御
		/// </summary>
		public int ba_DEF { get; set; }
	}
}
