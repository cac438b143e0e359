/*
 * Carries a payment order and converts it to bytes and back through InstanceBytes. The getter
 * writes seven fields in one fixed order, and the setter reads them back in that same order.
 * Unlike the table rows, this class implements ISerializeable itself and does not call the
 * serializer registration.
 */
using System; 
using System.Linq.Expressions; 
using GameLib.BetterSerialize; 

namespace PayService
{ /// <summary>
  /// 支付订单信息
  /// </summary>
    public class PayOrderInfo : ISerializeable
    {
        public PayOrderInfo() { }

        /// <summary>
        /// 服务器ID
        /// </summary>
        public int ServerID;

        /// <summary>
        /// 账户的登录ID
        /// </summary>
        public long UserLoginID;

        /// <summary>
        /// 产品ID
        /// </summary>
        public int ProductID;

        /// <summary>
        /// 产品单价
        /// </summary>
        public decimal UnitPrice;

        /// <summary>
        /// 购买数量
        /// </summary>
        public int OrderQuantity;

        /// <summary>
        /// 平台名称(如：mini_ios)
        /// </summary>
        public string Platform;

        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName;

        /// <summary>
        /// Becomes true only after the InstanceBytes setter has read a non-null array, and nothing
        /// else in this class sets it.
        /// </summary>
        public bool IsSerialized
        {
            get;
            private set;
        }

        public byte[] InstanceBytes
        {
            get
            {
                // ProductName must not be null here. A name longer than 100 characters is cut to
                // its first 100 before it is written.
                string pn = ProductName;
                if (pn.Length > 100)
                    pn = pn.Substring(0, 100);

                ZipBytesWriter bw = new ZipBytesWriter(50, 1400);
                // The write order must match the setter's read order exactly, or decoding will
                // assign values to the wrong fields.
                bw.Write(ServerID);
                bw.Write(UserLoginID);
                bw.Write(ProductID);
                bw.Write(UnitPrice);
                bw.Write(OrderQuantity);
                bw.Write(Platform);
                bw.Write(pn);

                // Copies only the written part of the writer's buffer, so the returned length
                // equals EffectiveBytesLength.
                byte[] _bytes = new byte[bw.EffectiveBytesLength];
                Buffer.BlockCopy(bw.Bytes, 0, _bytes, 0, bw.EffectiveBytesLength);
                return _bytes;
            }

            set
            {
                // A null array leaves every field and IsSerialized unchanged.
                if (value != null)
                {
                    ZipBytesReader br = new ZipBytesReader(0, 1400, value);
                    ServerID = br.ReadInt32();
                    UserLoginID = br.ReadInt64();
                    ProductID = br.ReadInt32();
                    UnitPrice = br.ReadDecimal();
                    OrderQuantity = br.ReadInt32();
                    Platform = br.ReadString();
                    ProductName = br.ReadString();
                    IsSerialized = true;
                }
            }
        }
    }
}
