/*
 * Runs a window that previews one equipment piece at its next level and sends the level-up
 * request, paid for with the role's sui_hone_value. The opener sets the static mUserEquipment and
 * ShowChangeButton before enabling the window. UpdateInfo then rebuilds every label from role data
 * and base tables, and it is also passed to the equipment delegate while the window is enabled.
 * The canLevelUp and enoughMaterial flags that UpdateInfo computes gate OnClickLevelUp, and
 * OnClickChange hands the piece over to the equipment selection panel.
 */
using UnityEngine;
using System.Linq;
using GameServer.Model;
using GameServer.BaseModel;
using Client;
using static Client.GameRoleData;
using static Client.GameBaseData;
using GameLib.GameService;
using GameServer.IService;

public class UpanishadLevelUpController : MonoBehaviour
{
    public static Sys_User_Equipment mUserEquipment=null;
    /// <summary>
    /// Read on every UpdateInfo call, so it must be set before the window is enabled.
    /// </summary>
    public static bool ShowChangeButton;

    public EquipmentObject currEquipment;
    public EquipmentObject nextEquipment;
    public UILabel LabelCurrAttribute;
    public UILabel LabelNextAttribute;
    public UILabel LabelCondition;
    public GameObject BtnChange;

    /// <summary>
    /// Both flags are reset and recomputed on each UpdateInfo call and are read only by
    /// OnClickLevelUp.
    /// </summary>
    bool canLevelUp;
    bool enoughMaterial;


    [CommandID(40)]
    [MethodType(MethodTypeEnum.Switch)]
    public void LevelUpInternal(bool value)
    {
        // Only a true reply shows a message; a false reply is silent here.
        if (value)
        {
            WindowsManager.ShowMessage.Show("升级成功!", null);
        }
    }

    void OnEnable()
    {
        Env.TheU3DClient.RegisterInvokeInstance(null, this, "LevelUpInternal", new System.Type[] { typeof(bool) });
        // Paired with the call that passes false in OnDisable.
        GameManager.AddEquipmentDelegate(UpdateInfo, true);
        UpdateInfo();
    }

    void OnDisable()
    {
        GameManager.AddEquipmentDelegate(UpdateInfo,false);
    }

    void UpdateInfo()
    {
        BtnChange.gameObject.SetActive(ShowChangeButton);
        // The grid is repositioned so that showing or hiding the button moves its siblings.
        BtnChange.transform.parent.GetComponent<UIGrid>().Reposition();
        if (mUserEquipment == null)
        {
            gameObject.SetActive(false);
            return;
        }

        // The static reference is replaced by the current role-data entry with the same sue_id, so
        // the preview uses up-to-date level and FC. A piece that is gone leaves it null.
        mUserEquipment = RoleData.roleInfo.Sys_User_Equipments.FirstOrDefault(c => c.sue_id == mUserEquipment.sue_id);
        // A piece no longer in role data (sold or consumed) closes the window.
        if (mUserEquipment == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        currEquipment.UserEquipment = mUserEquipment;
        currEquipment.ItemName.text = Item.GetQualityColor(mUserEquipment.sue_quality) + currEquipment.BaseEquipment.be_name + "\nLv" + mUserEquipment.sue_level;
        // Flags and labels are reset before the next early return, so a top-level piece shows
        // blank attributes and cannot be levelled.
        canLevelUp = true;
        enoughMaterial = true;
        nextEquipment.UserEquipment = null;
        LabelCondition.text = string.Empty;
        LabelCurrAttribute.text = string.Empty;
        LabelCurrAttribute.transform.FindChild("Value").GetComponent<UILabel>().text = string.Empty;
        LabelCurrAttribute.transform.FindChild("FC").GetComponent<UILabel>().text = string.Empty;
        LabelNextAttribute.text = string.Empty;
        LabelNextAttribute.transform.FindChild("Value").GetComponent<UILabel>().text = string.Empty;
        LabelNextAttribute.transform.FindChild("FC").GetComponent<UILabel>().text = string.Empty;

        int level = mUserEquipment.sue_level + 1;
        // The next tier is the base row with the same type and quality at level plus one. For
        // example, a level 4 piece needs a be_level 5 row; if there is none, the piece is at its
        // top level.
        Base_Equipment next_base_equipment = BaseDatas.Base_Equipments.FirstOrDefault(c => c.be_type == currEquipment.BaseEquipment.be_type && c.be_quality == mUserEquipment.sue_quality && c.be_level == level);
        if (next_base_equipment == null)
        {
            canLevelUp = false;
            return;
        }
        Base_Equipment_Attribute currAttribute = BaseDatas.Base_Equipment_Attributes.FirstOrDefault(c => c.be_id == currEquipment.BaseEquipment.be_id);
        Base_Equipment_Attribute nextAttribute = BaseDatas.Base_Equipment_Attributes.FirstOrDefault(c => c.be_id == next_base_equipment.be_id);

        // The preview copies every field except sue_level, so its sue_FC still equals the current
        // value; the next FC shown below is derived from dFC instead.
        Sys_User_Equipment nextEquipmentItem = new Sys_User_Equipment() { sue_id = mUserEquipment.sue_id, su_user_id = mUserEquipment.su_user_id, be_id = mUserEquipment.be_id, be_star = mUserEquipment.be_star, sue_quality = mUserEquipment.sue_quality, sue_equip_type = mUserEquipment.sue_equip_type, sub_id = mUserEquipment.sub_id, sue_level = level, suea_group_id=mUserEquipment.suea_group_id, sue_FC = mUserEquipment.sue_FC };
        nextEquipment.UserEquipment = nextEquipmentItem;
        nextEquipment.ItemName.text = Item.GetQualityColor(nextEquipmentItem.sue_quality) + currEquipment.BaseEquipment.be_name + "\nLv" + nextEquipmentItem.sue_level;

        GameServer.ShareModel.Attribute attri1 = new GameServer.ShareModel.Attribute();
        CommonMethod.GetAttribute(attri1, currAttribute.be_attribute_type, currAttribute.be_attribute_value);

        GameServer.ShareModel.Attribute attri2 = new GameServer.ShareModel.Attribute();
        CommonMethod.GetAttribute(attri2, nextAttribute.be_attribute_type, nextAttribute.be_attribute_value);

        // dFC is the FC gained from the change in attribute. For example, if GetFC gives 300 now
        // and 450 next, dFC is 150, and a piece at sue_FC 1200 shows 1350 as its next value.
        long dFC = CommonMethod.GetFC(attri2) - CommonMethod.GetFC(attri1);

        LabelCurrAttribute.text = GameLanguage.AttributeText[currAttribute.be_attribute_type];
        LabelCurrAttribute.transform.FindChild("Value").GetComponent<UILabel>().text = currAttribute.be_attribute_value.ToString();
        LabelCurrAttribute.transform.FindChild("FC").GetComponent<UILabel>().text = "战斗力：" + mUserEquipment.sue_FC;

        LabelNextAttribute.text = GameLanguage.AttributeText[nextAttribute.be_attribute_type];
        LabelNextAttribute.transform.FindChild("Value").GetComponent<UILabel>().text = nextAttribute.be_attribute_value.ToString();
        LabelNextAttribute.transform.FindChild("FC").GetComponent<UILabel>().text = "战斗力：" + (mUserEquipment.sue_FC + dFC);

        #region 升级材料
        string itemCondition = string.Empty;

        // The cost row is looked up by the current quality and the current level, not level plus
        // one. If no row matches, the condition label stays empty and enoughMaterial stays true.
        Base_Internal_Level_Up lu_Equipment = BaseDatas.Base_Internal_Level_Ups.FirstOrDefault(c => c.bilu_quality == mUserEquipment.sue_quality && c.bilu_level == mUserEquipment.sue_level);
        if (lu_Equipment != null)
        {
            //检查材料是否足够
            //奥义
            if (RoleData.roleInfo.Sys_User_Internals.sui_hone_value < lu_Equipment.bilu_level_up_exp)
            {
                enoughMaterial = false;
                // The color tag turns the cost line red when the shortfall applies. The line reads
                // as owned over required, for example 80/120.
                itemCondition += "[ff0000]";
            }
            itemCondition += "奥义  " + RoleData.roleInfo.Sys_User_Internals.sui_hone_value + "/" + lu_Equipment.bilu_level_up_exp;
        }
        LabelCondition.text = itemCondition;
        #endregion
    }

    void OnClickLevelUp()
    {
        if (mUserEquipment == null)
            return;

        if (!canLevelUp)
            return;

        if (!enoughMaterial) 
        {
            WindowsManager.ShowMessage.Show("材料不足", null);
            return;
        }

        // Only sue_id is sent. The checks above rely on the flags from the latest UpdateInfo call.
        CommonMethod.SendMsg(ServerCommand.LevelUpInternal, new object[] { mUserEquipment.sue_id },true);
    }
    void OnClickChange()
    {
        // Finds the companion whose sub_id matches the piece's sub_id; the result is null if none
        // matches.
        Sys_User_Baby currbaby = RoleData.roleInfo.Sys_User_Babys.FirstOrDefault(c => c.sub_id == mUserEquipment.sub_id);

        // Reuses an existing SelectEquipment child under OtherFunction and creates it from the
        // prefab path only when it is missing. MyBabyController.mInstance must not be null here.
        Transform target = MyBabyController.mInstance.OtherFunction.FindChild("SelectEquipment");
        if (target == null)
        {
            target = CommonMethod.CreatePrefab("Prefabs/MyBaby/SelectEquipment", MyBabyController.mInstance.OtherFunction);
        }
        // These statics are set before SetActive(true) because SelectEquipmentController.OnEnable
        // reads them as soon as it runs.
        SelectEquipmentController.mUserBaby = currbaby;
        SelectEquipmentController.mUserEquipment = mUserEquipment;
        SelectEquipmentController.nEquipmentType = mUserEquipment.sue_equip_type;
        target.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
    void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
