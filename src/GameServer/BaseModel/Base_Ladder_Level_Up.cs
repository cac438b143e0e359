/*
 * Holds one row of the ladder level table, giving the experience needed at each level. The type
 * registers with the serializer once, on first use.
 */
using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 天梯等级表
    /// </summary>
    public class Base_Ladder_Level_Up
    {
		public Base_Ladder_Level_Up() 
		{
		}
		/// <summary>
		/// Registration sits in the static constructor, so it runs once, the first time this type
		/// is touched.
		/// </summary>
		static Base_Ladder_Level_Up()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Ladder_Level_Up>(); 
		}

		/// <summary>
		/// level:战棋等级
		/// </summary>
		public int bllu_level { get; set; }

		/// <summary>
		/// level_up_exp:升级所需经验
		/// </summary>
		public int bllu_level_up_exp { get; set; }
	}
}
