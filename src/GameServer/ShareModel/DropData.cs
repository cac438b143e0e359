namespace GameServer.ShareModel
{
    /// <summary>
    /// 掉落数据
    /// </summary>
    public class DropData
    {
        /// <summary>
        /// One loot entry. state records whether adding the item to the player succeeded.
        /// </summary>
        public DropData()
        {
        }


        #region 属性
        /// <summary>
        /// 掉落类别
        /// </summary>
        public DropType dropType { get; set; }

        /// <summary>
        /// 品质
        /// </summary>
        public Quality quality { get; set; }

        /// <summary>
        /// 物品类型
        /// </summary>
        public int item_type { get; set; }

        /// <summary>
        /// 物品ID
        /// </summary>
        public int item_id { get; set; }

        /// <summary>
        /// 掉落数量
        /// </summary>
        public int item_num { get; set; }

        /// <summary>
        /// 添加成功状态
        /// </summary>
        public AddItemState state { get; set; }

        #endregion
    }
}
