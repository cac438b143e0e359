using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 公会等级表
    /// </summary>
    public class Base_Union_Level
    {
		public Base_Union_Level() 
		{
		}
		/// <summary>
		/// Called once by the runtime ahead of first use, so registration precedes every row of
		/// this table.
		/// </summary>
		static Base_Union_Level()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Union_Level>(); 
		}

		/// <summary>
		/// id:公会等级
		/// </summary>
		public int bul_id { get; set; }

		/// <summary>
		/// level:公会等级
		/// </summary>
		public int bul_level { get; set; }

		/// <summary>
		/// member_limit:公会最大人数
		/// </summary>
		public int bul_member_limit { get; set; }

		/// <summary>
		/// upgrad_need_weath:升级所需财富值
		/// </summary>
		public int bul_upgrad_need_weath { get; set; }

		/// <summary>
		/// next:下一等级
		/// </summary>
		public int bul_next_id { get; set; }

		/// <summary>
		/// donate_coin:捐献银币获得财富值
		/// </summary>
		public int bul_donate_coin { get; set; }

		/// <summary>
		/// donate_gold:捐献金币获得财富值
		/// </summary>
		public int bul_donate_gold { get; set; }
	}
}
