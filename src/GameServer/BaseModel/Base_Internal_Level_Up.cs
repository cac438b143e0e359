using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 内功等级表
    /// </summary>
    public class Base_Internal_Level_Up
    {
		public Base_Internal_Level_Up() 
		{
		}
		/// <summary>
		/// The runtime calls this once before the type is first used, so registration precedes
		/// every instance.
		/// </summary>
		static Base_Internal_Level_Up()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Internal_Level_Up>(); 
		}

		/// <summary>
		/// id:内功等级Id
		/// </summary>
		public int bilu_id { get; set; }

		/// <summary>
		/// quality:内功品阶
		/// </summary>
		public int bilu_quality { get; set; }

		/// <summary>
		/// level:等级，表示当前阶段等级，非综合等级
		/// </summary>
		public int bilu_level { get; set; }

		/// <summary>
		/// level_up_exp:升级所需经验
		/// </summary>
		public int bilu_level_up_exp { get; set; }
	}
}
