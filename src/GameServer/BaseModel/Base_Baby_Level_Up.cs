/*
 * Holds one row of the baby level table: the experience needed to level up at a stage level. The
 * type registers itself with the serializer on first use.
 */
using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 宝宝等级表
    /// </summary>
    public class Base_Baby_Level_Up
    {
		public Base_Baby_Level_Up() 
		{
		}
		/// <summary>
		/// The static constructor runs once, before the first instance or static member is used, so
		/// registration happens lazily and not at program start.
		/// </summary>
		static Base_Baby_Level_Up()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Baby_Level_Up>(); 
		}

		/// <summary>
		/// level:等级，表示当前阶段等级，非综合等级
		/// </summary>
		public int bblu_level { get; set; }

		/// <summary>
		/// level_up_exp:升级所需经验
		/// </summary>
		public int bblu_level_up_exp { get; set; }
	}
}
