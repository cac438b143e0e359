/*
 * Holds one row of the VIP level table, pairing a VIP level with the experience needed to rise
 * from it, and registers with the serializer on first use.
 */
using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// VIP等级表
    /// </summary>
    public class Base_Vip_Level_Up
    {
		public Base_Vip_Level_Up() 
		{
		}
		/// <summary>
		/// Runs once, before the type is first used.
		/// </summary>
		static Base_Vip_Level_Up()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Vip_Level_Up>(); 
		}

		/// <summary>
		/// level:Vip等级
		/// </summary>
		public int bvlu_level { get; set; }

		/// <summary>
		/// level_up_exp:升级所需经验
		/// </summary>
		public int bblu_level_up_exp { get; set; }
	}
}
