using GameLib.BetterSerialize; 
using System.Linq.Expressions; 

namespace GameServer.BaseModel
{
    /// <summary>
    /// 充值表
    /// </summary>
    public class Base_Recharge
    {
		/// <summary>
		/// br_rmb is decimal, so amounts keep exact base-10 values. It starts at 0 like the int
		/// fields.
		/// </summary>
		public Base_Recharge() 
		{
		}
		/// <summary>
		/// Runs once before first use and registers the type.
		/// </summary>
		static Base_Recharge()
		{
			GameLib.BetterSerialize.Serialization.RegisterSerializeType<Base_Recharge>(); 
		}

		/// <summary>
		/// id:累加购买产品Key
		/// </summary>
		public int br_id { get; set; }

		/// <summary>
		/// type:充值产品类型，目前固定1为金币
		/// </summary>
		public int br_type { get; set; }

		/// <summary>
		/// rmb:money:第三方需要收费金额
		/// </summary>
		public decimal br_rmb { get; set; }

		/// <summary>
		/// chipValue:产品数量
		/// </summary>
		public int br_gold { get; set; }

		/// <summary>
		/// presentValue:赠送数量
		/// </summary>
		public int br_extra_gold { get; set; }

		/// <summary>
		/// name:产品名称
		/// </summary>
		public string br_name { get; set; }

		/// <summary>
		/// desc:显示描述
		/// </summary>
		public string br_desc { get; set; }

		/// <summary>
		/// sprite:显示图片
		/// </summary>
		public string br_sprite { get; set; }

		/// <summary>
		/// altas:显示图集
		/// </summary>
		public string br_altas { get; set; }
	}
}
