using System; 
using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 公告表
    /// </summary>
    public class Base_Notice
    {
		/// <summary>
		/// bn_type and both params start null rather than 0, while bn_id and bn_time start at 0.
		/// </summary>
		public Base_Notice() 
		{
		}
		/// <summary>
		/// Once-only registration.
		/// </summary>
		static Base_Notice()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Notice>(); 
		}

		/// <summary>
		/// 公告编号
		/// </summary>
		public int bn_id { get; set; }

		/// <summary>
		/// 公告到期时间
		/// </summary>
		public int bn_time { get; set; }

		/// <summary>
		/// 公告类型
		/// </summary>
		public Nullable<int> bn_type { get; set; }

		/// <summary>
		/// 参数1
		/// </summary>
		public Nullable<int> bn_param1 { get; set; }

		/// <summary>
		/// 参数2
		/// </summary>
		public Nullable<int> bn_param2 { get; set; }

		/// <summary>
		/// 公告内容
		/// </summary>
		public string bn_content { get; set; }
	}
}
