/*
 * Shows the result of a quick fight. On enable it animates a waiting message until the FastFight
 * reply arrives. A null reply stops the animation and closes the panel. Otherwise, after a
 * one-second delay, it stops the animation, increments the locally cached daily quick-fight count
 * and writes the fight's items into the label.
 */
using GameServer.ShareModel;
using GameLib.GameService;
using GameServer.IService;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameFastFightInfoController : MonoBehaviour
{

    public List<ItemValue> Items;

    void Awake()
    {
    }

    void OnEnable()
    {
        // Started by name so that StopCoroutine("WaitingFightInfo") in FastFight and
        // UpdateFightInfo can stop it.
        StartCoroutine("WaitingFightInfo");
    }

    private void OnCloseClick()
    {
        gameObject.SetActive(false);
    }

    private void OnBtnCancelClick()
    {
        gameObject.SetActive(false);
    }

    private void OnBtnSaveClick()
    {
        gameObject.SetActive(false);
    }

    [CommandID((int)ServerCommand.FastFight)]
    [MethodType(MethodTypeEnum.Notification)]
    public void FastFight(List<ItemValue> items)
    {
        Items = items;
        // Items is stored before this check, so a null reply also clears the pending result.
        if (items == null)
        {
            StopCoroutine("WaitingFightInfo");
            gameObject.SetActive(false);
        }
        else {
            StartCoroutine("UpdateFightInfo");
        }
    }

    IEnumerator WaitingFightInfo()
    {
        // Waits one frame before looking up the label.
        yield return 0;
        UILabel labelTip = transform.FindChild("ScrollView/LabelTip").GetComponent<UILabel>();
        string strDot = string.Empty;

        while (true)
        {
            labelTip.text = "正在计算战斗结果" + strDot;
            // The dots cycle "", ".", "..", "..." every half second; after "..." the fourth dot
            // makes the length 4 and resets it to empty.
            strDot += ".";
            if (strDot.Length > 3)
            {
                strDot = string.Empty;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator UpdateFightInfo()
    {
        // The waiting text stays at least one more second before the result replaces it.
        yield return new WaitForSeconds(1);
        StopCoroutine("WaitingFightInfo");
        if (Items != null)
        {
            // Increments the cached count that GameFastController reads on its next enable.
            Client.GameRoleData.RoleData.roleInfo.Sys_User_Daily_Notes.sudn_fast_fight_count++;
            string strFastFightInfo = "[ffffff]此次战斗" + System.Environment.NewLine;
            strFastFightInfo += CommonMethod.GetFightItemInfo(Items);
            strFastFightInfo += "[-]";

            UILabel labelTip = transform.FindChild("ScrollView/LabelTip").GetComponent<UILabel>();

            labelTip.text = strFastFightInfo;
            // NGUITools.AddWidgetCollider gives the label a collider matching its size, so it can
            // receive input.
            NGUITools.AddWidgetCollider(labelTip.gameObject);
        }
        Items = null;
    }
}
