using UnityEngine;
using GameServer.Model;

/// <summary>
/// Static facade over one active panel; every Open overload dereferences mInstance, so calling any
/// of them while no panel is enabled throws.
/// </summary>
public class ItemDetailsController : MonoBehaviour
{
	public static ItemDetailsController mInstance;

	public EquipmentDetails equipmentDetails;
	public GoodsDetails goodsDetails;
	public BabyDetails babyDetails;

    void OnEnable()
    {
        mInstance = this;
    }

    /// <summary>
    /// Clears mInstance when the panel is disabled; OnEnable sets it again.
    /// </summary>
    void OnDisable()
    {
        mInstance = null;
    }

    public static void Open(GameServer.Model.Sys_User_Equipment data, bool showChange = false)
    {
        mInstance.equipmentDetails.UpdateUserEquipmentInfo(data, showChange);
    }

    public static void Open(GameServer.Model.Sys_User_Item data)
    {
        mInstance.goodsDetails.UpdateUserItemInfo(data);
    }

    public static void Open(GameServer.Model.Sys_User_Baby data)
    {
		mInstance.babyDetails.UpdateBabyInfo(data);
    }

    public static void Open(Sys_User_Internal_Item data)
    {
        mInstance.equipmentDetails.UpdateVisitUpanishadInfo(data);
    }
}
