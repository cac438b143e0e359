/*
 * Drives one recruitment option button: setting BaseData shows its price. For the Enlist02 option
 * it also starts a countdown to the free draw and shows a count sprite. Setting EndTime stops any
 * running coroutine before starting StartTiming, so only one timer ticks per option. A click sends
 * the EnlistBaby command with the option's bbsp_id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameServer.BaseModel;
using GameServer.Model;

public class EnlistObject : MonoBehaviour
{
    private Base_Baby_Stroe_Price baseData;
    public UISprite PriceIcon;
    public UILabel PriceLabel;
    public UILabel LabelTime;
    private TimeSpan ts = TimeSpan.Zero;
    private DateTime endTime;
    public Base_Baby_Stroe_Price BaseData 
    {
        get { return baseData; }
        set 
        { 
            baseData = value; 
            UpdateInfo();
        }
    }
    private DateTime EndTime 
    {
        get { return endTime; }
        set
        {
            endTime = value;
            StopAllCoroutines();
            StartCoroutine(StartTiming());
        }
    }
    #region 方法

    private void UpdateInfo() 
    {
        if (BaseData != null) CommonMethod.SetMoneyValue(BaseData.bbsp_money_type, BaseData.bbsp_money.ToString(), PriceIcon, PriceLabel);
        if (gameObject.name == "Enlist02")
        {
            EndTime = Client.GameRoleData.RoleData.roleInfo.Sys_User_Baby_Store.subs_thousand_free_time;
            var count = Client.GameRoleData.RoleData.roleInfo.Sys_User_Baby_Store.subs_thousand;
            UISprite countSprite = transform.FindChild("SpriteCount").GetComponent<UISprite>();
            // Shows how many draws remain to the next multiple of ten: count 3 gives (10 − 3) % 10
            // = 7, while count 10 and count 0 both give 0.
            countSprite.spriteName = ((10 - (count % 10)) % 10).ToString();
            countSprite.MakePixelPerfect();
        }
    }

    //执行招募
    private void OnClickEnlist() 
    {
        if (BaseData == null) return;
        if (this.gameObject.name == "Enlist01" || this.gameObject.name == "Enlist02")
        {
            CommonMethod.SendMsg(GameServer.IService.ServerCommand.EnlistBaby, new object[] { BaseData.bbsp_id }, true);
        }
        else 
        {
            CommonMethod.SendMsg(GameServer.IService.ServerCommand.EnlistBaby, new object[] { BaseData.bbsp_id }, true);
        }
    }

    #endregion

    #region 协同程序

    IEnumerator StartTiming() 
    {
        CommonMethod.SetMoneyValue(BaseData.bbsp_money_type, BaseData.bbsp_money.ToString(), PriceIcon, PriceLabel);
        // Remaining time is recomputed from ServerTime every second rather than counted down
        // locally.
        ts = EndTime - Client.GameRoleData.RoleData.ServerTime;
        while (true)
        {
            // Hours include whole days, so 1 day 2 h 3 min 4 s prints as 26:03:04.
            LabelTime.text = (ts.Days * 24 + ts.Hours).ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
            // The check comes after the label is written; once the end time has passed, the loop
            // exits and the label and price are replaced with free-draw text.
            if (ts < TimeSpan.Zero) break;
            yield return new WaitForSeconds(1);
            ts = EndTime - Client.GameRoleData.RoleData.ServerTime;
        }
        LabelTime.text = "本次免费";
        PriceLabel.text = "免费";
    }

    #endregion

    #region OnDisable
    void OnDisable()
    {
        // Deactivating the object also stops the coroutine, so the timer stays blank until
        // BaseData is set again, which GetBabyController.UpdateEnlist does on enable.
        if (LabelTime != null) LabelTime.text = string.Empty;
    }
    #endregion
}
