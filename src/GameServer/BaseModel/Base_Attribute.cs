using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 属性表
    /// </summary>
    public class Base_Attribute
    {
		public Base_Attribute() 
		{
		}
		/// <summary>
		/// The runtime runs this at most once, before the first instance is created or a static
		/// member is touched, so the type is registered with BetterSerialize before any row exists.
		/// </summary>
		static Base_Attribute()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Attribute>(); 
		}

		/// <summary>
		/// id:属性id
		/// </summary>
		public int ba_id { get; set; }

		/// <summary>
		/// HP:生命
		/// </summary>
		public int ba_HP { get; set; }

		/// <summary>
		/// ATC:攻击
		/// </summary>
		public int ba_ATC { get; set; }

		/// <summary>
		/// INP:攻击间隔秒
		/// </summary>
		public int ba_INP { get; set; }

		/// <summary>
		/// DEF:防御
		/// </summary>
		public int ba_DEF { get; set; }

		/// <summary>
		/// HIT:命中
		/// </summary>
		public int ba_HIT { get; set; }

		/// <summary>
		/// AGL:闪避
		/// </summary>
		public int ba_AGL { get; set; }

		/// <summary>
		/// CRI:暴击
		/// </summary>
		public int ba_CRI { get; set; }

		/// <summary>
		/// TGN:韧性
		/// </summary>
		public int ba_TGN { get; set; }
	}
}
