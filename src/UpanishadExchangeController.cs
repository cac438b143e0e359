/*
 * Fills the exchange panel. OnEnable stores this instance in the static field, registers BuyItem
 * as a reply handler, shows the residual page count and starts a coroutine that lists base store
 * rows whose bs_id is 3. The coroutine reuses or creates children named "Exchange00" onward and
 * hides any leftovers by giving them null data. OnDisable clears the static field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Client;
using System.Linq;
using GameServer.BaseModel;
using GameLib.GameService;
using GameServer.IService;
using GameServer.Model;

public class UpanishadExchangeController : MonoBehaviour
{
    public static UpanishadExchangeController mInstance;
    public Transform ExchangeList;
    public GameObject ExchangePrefab;
    public UILabel labelNum;
    private int nNum;

    void OnEnable()
    {
        mInstance = this;
        // Registers the reply handler by the name "BuyItem" and a single bool parameter, so both
        // must match the method below.
        Client.Env.TheU3DClient.RegisterInvokeInstance((SwitchAction)null, this, "BuyItem", new System.Type[] { typeof(bool) });
        UpdateInfo();
        StartCoroutine(UpdateList());
    }

    void OnDisable()
    {
        mInstance = null;
    }

    [MethodType(MethodTypeEnum.ServerReply)]
    [CommandID(15)]
    public void BuyItem(bool success)
    {
        // Only success shows a message; a failed reply shows nothing.
        if (success)
        {
            WindowsManager.ShowMessage.Show("兑换成功");
        }
    }

    public void UpdateInfo()
    {
        labelNum.text = GameRoleData.RoleData.roleInfo.Sys_User_Internals.sui_residual_page.ToString();
        nNum = GameRoleData.RoleData.roleInfo.Sys_User_Internals.sui_residual_page;
    }

    IEnumerator UpdateList()
    {
        List<Base_Item_Store> datas = GameBaseData.BaseDatas.Base_Item_Stores.Where(c => c.bs_id == 3).ToList();

        UIGrid grid = ExchangeList.GetComponent<UIGrid>();
        int i = 0;
        for (; i < datas.Count; i++)
        {
            // Names use two digits, so i = 3 looks for "Exchange03".
            Transform t = ExchangeList.FindChild("Exchange" + i.ToString("00"));
            if (t == null)
            {
                t = CommonMethod.CreatePrefab(ExchangePrefab, ExchangeList, "Exchange" + i.ToString("00"));
                grid.Reposition();
                // Each new child waits for the end of the frame before its data is assigned, which
                // spreads creation over several frames.
                yield return new WaitForEndOfFrame();
            }
            t.GetComponent<UpanishadExchangeObject>().mData = datas[i];
        }
        // i carries on from datas.Count, so with 5 rows and 8 children, Exchange05 through
        // Exchange07 get null and hide themselves.
        for (; i < ExchangeList.childCount; i++)
        {
            ExchangeList.FindChild("Exchange" + i.ToString("00")).GetComponent<UpanishadExchangeObject>().mData = null;
        }
        grid.Reposition();
    }
}
