using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 角色布局
    /// </summary>
    public class Base_Formation
    {
		public Base_Formation() 
		{
		}
		/// <summary>
		/// Registers the type once, before the first instance is created.
		/// </summary>
		static Base_Formation()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Formation>(); 
		}

		/// <summary>
		/// user_level:用户等级
		/// </summary>
		public int su_level { get; set; }

		/// <summary>
		/// formation_type:阵容类型
		/// </summary>
		public int bf_type { get; set; }

		/// <summary>
		/// pos:上阵数量
		/// </summary>
		public int bf_open_count { get; set; }
	}
}
