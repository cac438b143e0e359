/*
 * Shows the equipment piece the panel was opened for and lists pieces of the same type that are
 * linked to no companion (sub_id 0), highest sue_FC first. The opener must set the static
 * mUserEquipment, mUserBaby and nEquipmentType before activating the panel, because OnEnable reads
 * them straight away. OnEnable also registers the two command handlers with the client, and either
 * of them closes the panel.
 */
using UnityEngine;
using System.Linq;
using GameServer.Model;
using System.Collections.Generic;
using GameServer.BaseModel;
using Client;
using static Client.GameRoleData;
using GameLib.GameService;
using GameServer.IService;

public class SelectEquipmentController : MonoBehaviour {

    public static Sys_User_Equipment mUserEquipment=null;//打开选择界面的装备
    public static Sys_User_Baby mUserBaby = null;//打开选择界面的小伙伴

    /// <summary>
    /// Compared with sue_equip_type to choose which pieces are listed.
    /// </summary>
    public static int nEquipmentType = 0;

    public SelectEquipmentObject currEquipment;

    public Transform EquipmentList;
    public GameObject EquipmentPrefab;

    /// <summary>
    /// The panel closes whether value is true or false; the argument is never read.
    /// </summary>
    [CommandID(10)]
    [MethodType(MethodTypeEnum.Switch)]
    public void EquipEquipment(bool value)
    {
        gameObject.SetActive(false);
    }

    [CommandID(11)]
    [MethodType(MethodTypeEnum.Switch)]
    public void UnEquipEquipment(bool value)
    {
        gameObject.SetActive(false);
    }
    void OnEnable()
    {
        // Each handler is passed by name as a string, with a parameter list of one bool that
        // matches its signature.
        Env.TheU3DClient.RegisterInvokeInstance(null, this, "EquipEquipment", new System.Type[] { typeof(bool) });
        Env.TheU3DClient.RegisterInvokeInstance(null, this, "UnEquipEquipment", new System.Type[] { typeof(bool) });
        UpdateCurrItem();
        UpdateItemList();
    }

    void UpdateCurrItem()
    {
        // The opener's piece goes into the fixed slot, marked as current and separate from the
        // list below.
        currEquipment.mUserEquipment = mUserEquipment;
        currEquipment.isCurrent = true;
    }
    void UpdateItemList()
    {
        // sub_id links a piece to a companion, so 0 keeps only unlinked pieces of the requested
        // type.
        List<Sys_User_Equipment> items = RoleData.roleInfo.Sys_User_Equipments.Where(c => c.sue_equip_type == nEquipmentType && c.sub_id==0).OrderByDescending(c=>c.sue_FC).ToList();
        for (int i = 0; i < items.Count; i++)
        {
            Transform temp = EquipmentList.FindChild("Equipment" + i.ToString("00"));
            if (temp == null)
            {
                temp = CommonMethod.CreatePrefab(EquipmentPrefab, EquipmentList, "Equipment" + i.ToString("00"));
            }
            temp.GetComponent<SelectEquipmentObject>().mUserEquipment = items[i];
        }
        // Rows past the item count stay in the grid with their equipment cleared to null.
        for (int i = items.Count; i < EquipmentList.childCount; i++)
        {
            EquipmentList.FindChild("Equipment" + i.ToString("00")).GetComponent<SelectEquipmentObject>().mUserEquipment = null;
        }
        EquipmentList.GetComponent<UIGrid>().Reposition();
        EquipmentList.GetComponent<UIScrollView>().ResetPosition();
        // The scroll threshold here is three items, not the four used by the companion list.
        EquipmentList.GetComponent<UIScrollView>().enabled = items.Count >= 3;
    }

    void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
