/*
 * Shows a detail panel for one item in one of two modes and turns its button clicks into window
 * changes or server commands. UpdateUserEquipmentInfo shows an owned item;
 * UpdateVisitUpanishadInfo shows a viewed internal item, and each clears the other's field. Later
 * clicks check which field is set to pick the path, and check sue_equip_type against
 * EquipType.TypeLine to tell equipment from upanishad. Enabling the panel registers SellItem so
 * the server's sale reply can report the gain and close the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameLib.GameService;
using GameServer.IService;
using GameServer.Model;
using GameServer.ShareModel;
using GameServer.BaseModel;
using GameServer.Service.Fight.RoleDatas;
/// <summary>
/// 装备详情
/// </summary>
public class EquipmentDetails:MonoBehaviour
{
    //用户装备信息
    public Sys_User_Equipment mUserEquipment;
    //查看时用户装备信息
    public Sys_User_Internal_Item mUserInternalItem;
    //装备物体
    public EquipmentObject equipmentObject;
    //标题标签
    public UILabel LabelTitle;
    //装备类别文本标签
    public UILabel LabelEquipmentType;
    //属性类型标签
    public UILabel LabelAttributeType;
    //属性值标签
    public UILabel LabelAttributeValue;
    //战斗力标签
    public UILabel LabelFC;
    /// <summary>
    /// 附加属性
    /// </summary>
    public List<UILabel> LabelExtraAttributes;
    //描述标签
    public UILabel LabelDesc;
    //出售金额类型图标
    public UISprite MoneyIcon;
    //出售价格
    public UILabel SellPrice;
    /// <summary>
    /// 附加属性
    /// </summary>
    public GameObject ExtraAttributes;
    //升级按钮
    public Transform btnUp;
    //出售
    public Transform btnSell;
    //更换
    public GameObject BtnChange;
    /// <summary>
    /// //刷新用户装备信息
    /// </summary>
    /// <param name="data"></param>
    public void UpdateUserEquipmentInfo(Sys_User_Equipment data, bool showChange = false)
    {
        // Clearing mUserInternalItem here makes OnClickUp and OnClickSell take the owned-item
        // path; a null argument just hides the panel.
        mUserEquipment = data;
        mUserInternalItem = null;
        if (mUserEquipment == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        // The lines below read equipmentObject.BaseEquipment, so this assignment has to come
        // first.
        equipmentObject.UserEquipment = mUserEquipment;
        LabelEquipmentType.text = GameLanguage.EquipmentTypeText[equipmentObject.BaseEquipment.be_series_type];
        GameManager.mUD = new UserData(Client.GameRoleData.RoleData.roleInfo);
        // The attribute row must match the base id and also this item's own quality and star, so a
        // star-up changes which row's value is shown.
        Base_Equipment_Attribute mBaseEquipmentAttribute = Client.GameBaseData.BaseDatas.Base_Equipment_Attributes.FirstOrDefault(c => c.be_id == equipmentObject.BaseEquipment.be_id && c.be_quality == mUserEquipment.sue_quality && c.be_star == mUserEquipment.be_star);
        LabelAttributeType.text = GameLanguage.AttributeText[mBaseEquipmentAttribute.be_attribute_type];
        LabelAttributeValue.text = mBaseEquipmentAttribute.be_attribute_value.ToString();
        LabelFC.text = mUserEquipment.sue_FC.ToString();
        LabelDesc.text = equipmentObject.BaseEquipment.be_desc;
        // Types below EquipType.TypeLine are equipment; TypeLine and above are upanishad.
        // OnClickUp, OnClickSell and SellItem use the same split.
        if (mUserEquipment.sue_equip_type < (int)EquipType.TypeLine)
        {
            ShowEquipmentInfo(showChange);
        }
        else
        {
            ShowUpanishadInfo(showChange);
        }
        // This runs after the branch, so for base quality 10501 it overrides the type text set
        // above.
        if (equipmentObject.BaseEquipment.be_quality == 10501)
        {
            LabelEquipmentType.text = string.Empty;
        }
        CommonMethod.SetMoneyIcon(equipmentObject.BaseEquipment.be_sell_price_type, MoneyIcon);
    }
    /// <summary>
    /// 刷新查看时奥义信息
    /// </summary>
    /// <param name="data"></param>
    public void UpdateVisitUpanishadInfo(Sys_User_Internal_Item data)
    {
        mUserInternalItem = data;
        mUserEquipment = null;
        if (mUserInternalItem == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        // A viewed item has no user equipment, so the base record is looked up directly by be_id.
        equipmentObject.BaseEquipment = Client.GameBaseData.BaseDatas.Base_Equipments.FirstOrDefault(c => c.be_id == data.be_id);
        LabelEquipmentType.text = GameLanguage.EquipmentTypeText[equipmentObject.BaseEquipment.be_series_type];
        if (equipmentObject.BaseEquipment.be_quality != 10501)
        {
            // A viewed item has no star or upgraded quality of its own, so the row is keyed on the
            // base quality and star 0.
            Base_Equipment_Attribute mBaseEquipmentAttribute = Client.GameBaseData.BaseDatas.Base_Equipment_Attributes.FirstOrDefault(c => c.be_id == equipmentObject.BaseEquipment.be_id && c.be_quality == equipmentObject.BaseEquipment.be_quality && c.be_star == 0);
            LabelAttributeType.text = GameLanguage.AttributeText[mBaseEquipmentAttribute.be_attribute_type];
            LabelAttributeValue.text = mBaseEquipmentAttribute.be_attribute_value.ToString();
            // The fighting capacity comes from a fresh Attribute holding only this one base
            // attribute, not from a stored value.
            GameServer.ShareModel.Attribute attribute = new GameServer.ShareModel.Attribute();
            CommonMethod.GetAttribute(attribute, mBaseEquipmentAttribute.be_attribute_type, mBaseEquipmentAttribute.be_attribute_value);
            LabelFC.text = CommonMethod.GetFC(attribute).ToString();

        }
        else
        {
            // For quality 10501 no attribute row is read, so the capacity shows 0 and the type
            // text is blanked.
            LabelFC.text = "0";
            LabelEquipmentType.text = string.Empty;
        }
        LabelDesc.text = equipmentObject.BaseEquipment.be_desc;
        ShowVisitUpanishadInfo();
        CommonMethod.SetMoneyIcon(equipmentObject.BaseEquipment.be_sell_price_type, MoneyIcon);
    }
    /// <summary>
    /// 显示装备信息
    /// </summary>
    void ShowEquipmentInfo(bool showChange)
    {
        MoneyIcon.gameObject.SetActive(true);
        btnSell.gameObject.SetActive(true);
        // With the sell button visible, the up button sits at x = -143 beside it;
        // ShowVisitUpanishadInfo centres it at zero when the sell button is hidden.
        btnUp.transform.localPosition = new Vector3(-143, 0, 0);
        LabelTitle.text = "装备详情";
        ExtraAttributes.SetActive(true);
        // Extra attributes are matched to the item only by suea_group_id, searching the whole
        // role's extra-attribute list.
        var extraAttributes = Client.GameRoleData.RoleData.roleInfo.Sys_User_Equipment_Extra_Attributes.Where(c => c.suea_group_id == mUserEquipment.suea_group_id).ToList();
        // Labels are filled in order and the rest are cleared. With 4 labels and 2 matches, labels
        // 0 and 1 show "name+value" and labels 2 and 3 are blank; matches beyond the label count
        // are not shown.
        for (int i = 0; i < LabelExtraAttributes.Count; i++)
        {
            if (i < extraAttributes.Count)
                LabelExtraAttributes[i].text = GameLanguage.AttributeText[extraAttributes[i].suea_attribute_type] + "+" + extraAttributes[i].suea_attribute_value;
            else
                LabelExtraAttributes[i].text = string.Empty;
        }
        btnUp.FindChild("Label").GetComponent<UILabel>().text = "升星";
        // The sell button doubles as the change button: showChange swaps its text and the
        // UIButtonMessage target to OnClickChange.
        btnSell.FindChild("Label").GetComponent<UILabel>().text = showChange ? "更换" : "卖出";
        btnSell.GetComponent<UIButtonMessage>().functionName = showChange ? "OnClickChange" : "OnClickSell";
        SellPrice.text = "出售价格:" + equipmentObject.BaseEquipment.be_sell_price + "贝里";
    }
    /// <summary>
    /// 显示奥义信息
    /// </summary>
    void ShowUpanishadInfo(bool showChange)
    {
        MoneyIcon.gameObject.SetActive(false);
        btnSell.gameObject.SetActive(true);
        btnUp.transform.localPosition = new Vector3(-143, 0, 0);
        LabelTitle.text = "奥义详情";
        ExtraAttributes.SetActive(false);
        btnUp.FindChild("Label").GetComponent<UILabel>().text = "升级";
        btnSell.FindChild("Label").GetComponent<UILabel>().text = showChange ? "更换" : "领悟";
        btnSell.GetComponent<UIButtonMessage>().functionName = showChange ? "OnClickChange" : "OnClickSell";
        // For upanishad, be_sell_price is shown as the upanishad gained, which is why the money
        // icon is hidden.
        SellPrice.text = "领悟获得奥义:" + equipmentObject.BaseEquipment.be_sell_price;
    }
    void ShowVisitUpanishadInfo()
    {
        MoneyIcon.gameObject.SetActive(false);
        LabelTitle.text = "奥义详情";
        ExtraAttributes.SetActive(false);
        if (equipmentObject.BaseEquipment.be_quality != 10501)
        {
            btnUp.FindChild("Label").GetComponent<UILabel>().text = "拾取";
            btnSell.FindChild("Label").GetComponent<UILabel>().text = "领悟";
            btnSell.gameObject.SetActive(true);
            btnUp.transform.localPosition = new Vector3(-143, 0, 0);
        }
        else
        {
            btnUp.FindChild("Label").GetComponent<UILabel>().text = "拾取";
            btnSell.gameObject.SetActive(false);
            btnUp.transform.localPosition = Vector3.zero;
        }
        SellPrice.text = "领悟获得奥义:" + equipmentObject.BaseEquipment.be_sell_price;
    }
    /// <summary>
    /// 升级按钮
    /// </summary>
    void OnClickUp()
    {
        // A set mUserInternalItem means the panel came from UpdateVisitUpanishadInfo.
        if (mUserInternalItem == null)
        {
            if (mUserEquipment.sue_equip_type < (int)EquipType.TypeLine)
            {
                EquipmentQualityUpController.mUserEquipment = mUserEquipment;
                EquipmentQualityUpController.ShowChangeButton = false;
                WindowsManager.SetWindow((int)WindowsType.EquipmentQualityUp);
                gameObject.SetActive(false);
            }
            else
            {
                UpanishadLevelUpController.mUserEquipment = mUserEquipment;
                UpanishadLevelUpController.ShowChangeButton = false;
                WindowsManager.SetWindow((int)WindowsType.UpanishadLevelUp);
                gameObject.SetActive(false);
            }
        }
        else
        {
            // In view mode the up button is the pick-up action: it sends GetInternal with the
            // item's suii_id and closes.
            CommonMethod.SendMsg(ServerCommand.GetInternal, new object[] { mUserInternalItem.suii_id }, true);
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 卖出按钮
    /// </summary>
    void OnClickSell()
    {
        // On the owned-item path the panel stays open after sending; the SellItem callback closes
        // it when the server replies.
        if (mUserInternalItem == null)
        {
            if (mUserEquipment.sue_equip_type < (int)EquipType.TypeLine)
                CommonMethod.SendMsg(ServerCommand.SellItem, new object[] { mUserEquipment.sue_id, GameItemType.Equipment }, true);
            else
                CommonMethod.SendMsg(ServerCommand.SellItem, new object[] { mUserEquipment.sue_id, GameItemType.Internal }, true);
        }
        else
        {
            // A viewed item is sold with its own command and suii_id, and the panel closes at once
            // without waiting for a reply.
            CommonMethod.SendMsg(ServerCommand.SellInternal, new object[] { mUserInternalItem.suii_id }, true);
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Registration runs on every enable, binding this instance's SellItem with an Int32 parameter
    /// so the server's reply reaches the panel on screen.
    /// </summary>
    void OnEnable()
    {
        //在游戏客户端上给服务器注册桥接方法
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "SellItem", new Type[] { typeof(Int32) });
    }
    /// <summary>
    /// Command id 19 is the id this handler is bound to for the server's sale reply.
    /// </summary>
    [CommandID(19)]
    [MethodType(MethodTypeEnum.Default)]
    //客户端方法 出售
    public void SellItem(Int32 value)
    {
        // The currency word follows the same TypeLine split, and value is appended after it. For
        // equipment with value 500, the text is the gain word, the currency word, then 500.
        WindowsManager.ShowMessage.Show("获得" + (mUserEquipment.sue_equip_type < (int)EquipType.TypeLine ? "贝里" : "奥义") + value);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
    void OnClickClose()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 更换
    /// </summary>
    void OnClickChange()
    {
        // The owning unit is found by sub_id, and then the item, its unit and its slot type are
        // handed to the selection window before it opens.
        Sys_User_Baby mUserBaby = Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.FirstOrDefault(c => c.sub_id == mUserEquipment.sub_id);
        SelectEquipmentController.mUserBaby = mUserBaby;
        SelectEquipmentController.mUserEquipment = mUserEquipment;
        SelectEquipmentController.nEquipmentType = mUserEquipment.sue_equip_type;
        WindowsManager.SetWindow((int)WindowsType.SelectEquipment);
        gameObject.SetActive(false);
    }
}
