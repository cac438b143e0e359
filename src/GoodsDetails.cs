/*
 * Shows one user item's name, count and description in a panel, and hides the panel when given
 * null or when close is clicked.
 */
using GameServer.BaseModel;
using GameServer.Model;

/// <summary>
/// 物品详情
/// </summary>
public class GoodsDetails : UnityEngine.MonoBehaviour
{
    //用户物品
    public Sys_User_Item mUserItem;
    //物品对象
    public GoodsObject goodsObject;
    //名称
    public UILabel LabelName;
    //数量
    public UILabel LabelNum;
    //描述
    public UILabel LabelDesc;

    /// <summary>
    /// //刷新用户物品信息
    /// </summary>
    /// <param name="data"></param>
    public void UpdateUserItemInfo(Sys_User_Item data)
    {
        mUserItem = data;
        if (mUserItem == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        // Name and description are read from goodsObject.BaseGoods after this assignment, so it
        // has to come first.
        goodsObject.UserGoods = mUserItem;
        LabelName.text = goodsObject.BaseGoods.bi_name;
        LabelNum.text = mUserItem.sui_num.ToString();
        LabelDesc.text = goodsObject.BaseGoods.be_desc;
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
