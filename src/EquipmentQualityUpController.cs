/*
 * Drives a Unity panel that raises one piece of equipment by one star at its current quality. The
 * opener sets the target in the static mUserEquipment and the change-button visibility in
 * ShowChangeButton before enabling it. OnEnable registers LevelUpEquipmentStar for the server
 * reply and subscribes UpdateInfo to equipment changes, so data changes redraw the panel.
 * UpdateInfo re-reads the piece by sue_id and compares the attribute rows for the current and next
 * star to show values and power. It also builds the material text and sets canQualityUp and
 * enoughMaterial, which OnClickQualityUp checks before sending the request; OnClickChange hands
 * the piece to the SelectEquipment panel instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameServer;
using GameServer.IService;
using GameServer.Model;
using GameServer.BaseModel;
using GameLib.GameService;
using ShareModel = GameServer.ShareModel;

public class EquipmentQualityUpController : MonoBehaviour
{
	/// <summary>
	/// Read at the start of every UpdateInfo to show or hide BtnChange.
	/// </summary>
	public static bool ShowChangeButton;
    public EquipmentObject currEquipment;
    public EquipmentObject nextEquipment;
    public UILabel LabelCurrAttribute;
    public UILabel LabelNextAttribute;
    public UILabel LabelCondition;

	public GameObject BtnChange;

    /// <summary>
    /// Both are reset to true at each UpdateInfo and cleared by its checks; OnClickQualityUp reads
    /// them.
    /// </summary>
    private bool canQualityUp; 
    private bool enoughMaterial;
    
    /// <summary>
    /// Static target; only its sue_id is trusted, since UpdateInfo swaps it for the current object
    /// from role data.
    /// </summary>
    public static Sys_User_Equipment mUserEquipment = null;
    #region Service
    [MethodType(MethodTypeEnum.RemoveLoading)]
    [CommandID(9)]
    public void LevelUpEquipmentStar(bool value)
    {
        if (value)
        {
            WindowsManager.ShowMessage.Show("升星成功!");
        }
    }
    #endregion

    void OnEnable()
    {
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "LevelUpEquipmentStar", new Type[] { typeof(bool) });

        GameManager.AddEquipmentDelegate(UpdateInfo, true);

        UpdateInfo();
    }

    void OnDisable()
    {
        GameManager.AddEquipmentDelegate(UpdateInfo, false);
    }
    
    void UpdateInfo()
    {
		// Visibility is set before the null check, and the parent grid is repositioned so hiding
		// the button leaves no gap.
		BtnChange.gameObject.SetActive(ShowChangeButton);
		BtnChange.transform.parent.GetComponent<UIGrid>().Reposition();

        if (mUserEquipment == null)
        {
            gameObject.SetActive(false);
            return;
        }

        mUserEquipment = Client.GameRoleData.RoleData.roleInfo.Sys_User_Equipments.FirstOrDefault(c => c.sue_id == mUserEquipment.sue_id);
        // A piece no longer in role data (sold or consumed) closes the panel.
        if (mUserEquipment == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        currEquipment.UserEquipment = mUserEquipment;
        canQualityUp = true;
        enoughMaterial = true;

        // The preview and every label are blanked first, so the final-star path returns with an
        // empty next column.
        nextEquipment.UserEquipment = null;

        LabelCondition.text = string.Empty;
        LabelCurrAttribute.text = string.Empty;
        LabelCurrAttribute.transform.FindChild("Value").GetComponent<UILabel>().text = string.Empty;
        LabelCurrAttribute.transform.FindChild("FC").GetComponent<UILabel>().text = string.Empty;
        LabelNextAttribute.text = string.Empty;
        LabelNextAttribute.transform.FindChild("Value").GetComponent<UILabel>().text = string.Empty;
        LabelNextAttribute.transform.FindChild("FC").GetComponent<UILabel>().text = string.Empty;

        // Next step is one star higher at the same quality; e.g. star 3 looks up the star 4 row.
        int star = mUserEquipment.be_star + 1;

        Base_Equipment_Attribute nextBaseEquipmentAttribute = Client.GameBaseData.BaseDatas.Base_Equipment_Attributes.FirstOrDefault(c => c.be_id == mUserEquipment.be_id &&
                                                                                                                            c.be_quality == mUserEquipment.sue_quality &&
                                                                                                                            c.be_star == star);

        if (nextBaseEquipmentAttribute == null)//this equipment has reach the MAX
        {
            // Returning here leaves enoughMaterial true and the labels blank; canQualityUp alone
            // blocks the request.
            canQualityUp = false;           
            return;
        }

        Base_Equipment_Attribute currBaseEquipmentAttribute = Client.GameBaseData.BaseDatas.Base_Equipment_Attributes.FirstOrDefault(c => c.be_id == mUserEquipment.be_id &&
                                                                                                                            c.be_quality == mUserEquipment.sue_quality &&
                                                                                                                            c.be_star == mUserEquipment.be_star);
        // Preview copy with the star raised; sue_FC is copied unchanged and the next power is
        // shown through addFc instead.
        Sys_User_Equipment userEquipment = new Sys_User_Equipment()
        {
            sue_id = mUserEquipment.sue_id,
            su_user_id = mUserEquipment.su_user_id,
            be_id = mUserEquipment.be_id,
            be_star = star,
            sue_quality = mUserEquipment.sue_quality,
            sue_equip_type = mUserEquipment.sue_equip_type,
            sub_id = mUserEquipment.sub_id,
            sue_level = mUserEquipment.sue_level,
            suea_group_id = mUserEquipment.suea_group_id,
            sue_FC = mUserEquipment.sue_FC,    
        };
      
        nextEquipment.UserEquipment = userEquipment;

        ShareModel.Attribute currAttribute = new ShareModel.Attribute();
        CommonMethod.GetAttribute(currAttribute, currBaseEquipmentAttribute.be_attribute_type, 
            currBaseEquipmentAttribute.be_attribute_value);

        ShareModel.Attribute nextAttribute = new ShareModel.Attribute();
        CommonMethod.GetAttribute(nextAttribute, nextBaseEquipmentAttribute.be_attribute_type,
            nextBaseEquipmentAttribute.be_attribute_value);

        // GetAttribute fills each object from one attribute type and value; e.g. current power 120
        // and next 150 give addFc 30, added to the stored sue_FC.
        long addFc = CommonMethod.GetFC(nextAttribute) - CommonMethod.GetFC(currAttribute);

        LabelCurrAttribute.text = GameLanguage.AttributeText[currBaseEquipmentAttribute.be_attribute_type];
        LabelCurrAttribute.transform.FindChild("Value").GetComponent<UILabel>().text = currBaseEquipmentAttribute.be_attribute_value.ToString();
        // The current power shown is the stored sue_FC, not one computed from the attribute row.
        LabelCurrAttribute.transform.FindChild("FC").GetComponent<UILabel>().text = mUserEquipment.sue_FC.ToString();
        LabelNextAttribute.text = GameLanguage.AttributeText[nextBaseEquipmentAttribute.be_attribute_type];
        LabelNextAttribute.transform.FindChild("Value").GetComponent<UILabel>().text = nextBaseEquipmentAttribute.be_attribute_value.ToString();
        LabelNextAttribute.transform.FindChild("FC").GetComponent<UILabel>().text = (mUserEquipment.sue_FC + addFc).ToString();


        // Cost comes from the current star's row.
        List<Base_Material_Cost> base_material_cost = Client.GameBaseData.BaseDatas.Base_Material_Costs.Where(c => c.bmc_material_group_id ==
            currBaseEquipmentAttribute.bmc_material_group_id).ToList();
        
        string labeltext = string.Empty;
        for (int i = 0; i < base_material_cost.Count; i++)
        {  
            // Each material line opens a white NGUI color tag that the closing [-] after the
            // newline reverts.
            labeltext += "[ffffff]需要";

            ShareModel.ItemValue itemValue = new ShareModel.ItemValue()
            {
                nType = base_material_cost[i].bmc_material_type,
                nItemID = base_material_cost[i].bmc_material_id,
                nValue = base_material_cost[i].bmc_material_num,
            };

            labeltext += Item.GetItemName(itemValue) + ":" + base_material_cost[i].bmc_material_num + "(当前拥有";
            // Coins compare with PlayerMoney, gold with PlayerIngot and items with the inventory
            // count; other types show no owned count and never clear enoughMaterial.
            if (base_material_cost[i].bmc_material_type == (int)ShareModel.DataType.Coin)//金接币
            {
                labeltext += Client.GameRoleData.RoleData.PlayerMoney + ")";
                if (base_material_cost[i].bmc_material_num > Client.GameRoleData.RoleData.PlayerMoney)
                {
                    enoughMaterial = false;
                }
            }
            else if (base_material_cost[i].bmc_material_type == (int)ShareModel.DataType.Gold)//元宝
            {
                labeltext += Client.GameRoleData.RoleData.PlayerIngot + ")";
                if (base_material_cost[i].bmc_material_num > Client.GameRoleData.RoleData.PlayerIngot)
                {
                    enoughMaterial = false;
                }
            }
            else if (base_material_cost[i].bmc_material_type == (int)ShareModel.GameItemType.Item)//Item
            {
                Sys_User_Item userItem =
                    Client.GameRoleData.RoleData.roleInfo.Sys_User_Items.FirstOrDefault(c => c.bi_id == base_material_cost[i].bmc_material_id);

                int itemNumber = (userItem == null ? 0 : userItem.sui_num);
                labeltext += itemNumber + ")";
                if (base_material_cost[i].bmc_material_num > itemNumber)
                {
                    enoughMaterial = false;
                }
            }
            labeltext += "\n[-]";
        }

        LabelCondition.text = labeltext;
    }

    void OnClickQualityUp()
    {
        if (mUserEquipment == null)
        {
            return;
        }
        if (!canQualityUp)
        {
            WindowsManager.ShowMessage.Show("无法升星");
            return;
        }
        if (!enoughMaterial)
        {
            WindowsManager.ShowMessage.Show("材料不足");
            return;
        }
        // Sends only sue_id; the reply arrives at LevelUpEquipmentStar.
        CommonMethod.SendMsg(ServerCommand.LevelUpEquipmentStar, new object[] { mUserEquipment.sue_id }, true);
    }

	void OnClickChange ()
	{

		// The owning baby is found through the equipment's sub_id.
		Sys_User_Baby userBaby = Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.FirstOrDefault(c=>c.sub_id==mUserEquipment.sub_id);
		// Reuses an existing SelectEquipment child under MyBabyController's OtherFunction or
		// creates it from the prefab, so MyBabyController.mInstance must exist.
		Transform trans = MyBabyController.mInstance.OtherFunction.FindChild ("SelectEquipment");
		if(trans==null)
		{
			trans = CommonMethod.CreatePrefab("Prefabs/MyBaby/SelectEquipment",MyBabyController.mInstance.OtherFunction,string.Empty);
		}
		// The selection panel's statics are set before it is activated, the same way this panel
		// receives its target.
		SelectEquipmentController.mUserBaby = userBaby;
		SelectEquipmentController.mUserEquipment = mUserEquipment;
		SelectEquipmentController.nEquipmentType= mUserEquipment.sue_equip_type;
		trans.gameObject.SetActive(true);
		gameObject.SetActive (false);
	}

    void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
