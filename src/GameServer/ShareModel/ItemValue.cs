namespace GameServer.ShareModel
{
    public class ItemValue
    {
        static ItemValue()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<ItemValue>();
        }

        /// <summary>
        /// GameItemType or DataType code
        /// </summary>
        public int nType { get; set; }
        public int nItemID { get; set; }
        public int nValue { get; set; }
        /// <summary>
        /// Owned instance id (sue_id or sub_id)
        /// </summary>
        public long nUserID { get; set; }

        public enum EType
        {
            宝石 = (int)DataType.Gold
        }
    }
}
