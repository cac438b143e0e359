/*
 * Shows a fight statistics panel: each time it is enabled it asks the server for statistics. The
 * reply fills per-hour rates, the win rate and seconds per fight, then estimates the experience
 * still needed and the hours to the next level from the player's current level row.
 */
using static Client.Env;
using GameLib.GameService;
using GameServer.IService;
using UnityEngine;
using GameServer.BaseModel;
using GameServer.ShareModel;

public class GameCountController : MonoBehaviour {


    void Awake()
    {
        // Registered in Awake so that the reply to the request sent in OnEnable reaches this
        // instance.
        TheU3DClient.RegisterInvokeInstance(null, this, "GetFightStatistics", typeof(FightStatistics));
    }

    void OnEnable()
    {
        CommonMethod.SendMsg(ServerCommand.GetFightStatistics, new object[0], true);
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
    }

    /// <summary>
    /// Notification bound to command id 32, written as a literal rather than through ServerCommand.
    /// </summary>
    [CommandID(32)]
    [MethodType(MethodTypeEnum.Notification)]
    public void GetFightStatistics(FightStatistics fightStatistics)
    {
        UILabel labelBattleNum = transform.FindChild("LabelBattleNum").GetComponent<UILabel>();
        labelBattleNum.text = fightStatistics.FightCountPerHour + "/小时";

        UILabel labelHead = transform.FindChild("LabelHeadExperience").GetComponent<UILabel>();
        labelHead.text = fightStatistics.UserExpPerHour + "/小时";
        
        UILabel labelWinning = transform.FindChild("LabelWinning").GetComponent<UILabel>();
        labelWinning.text = fightStatistics.WinOdds + "%";
        
        UILabel labelEquip = transform.FindChild("LabelEqiup").GetComponent<UILabel>();
        labelEquip.text = fightStatistics.DropEquipmentPerHour + "/小时";

        UILabel labelGoldGet = transform.FindChild("LabelGoldGet").GetComponent<UILabel>();
        labelGoldGet.text = fightStatistics.CoinPerHour + "/小时";

        UILabel LabelBattleTime = transform.FindChild("LabelBattleTime").GetComponent<UILabel>();
        LabelBattleTime.text = fightStatistics.PerFightUseSeconds + "秒/场";

        //评估



        int level = Client.GameRoleData.RoleData.roleInfo.Sys_User.su_level + 1;
        int Exp = Client.GameRoleData.RoleData.roleInfo.Sys_User.su_exp;
        Base_User_Level_Up Base_User_Level_Up = Client.GameBaseData.baseDatas.Base_User_Level_Ups.Find(c => c.bulu_level == Client.GameRoleData.RoleData.roleInfo.Sys_User.su_level);
        UILabel labelLevel = transform.FindChild("LabelLevel").GetComponent<UILabel>();
        labelLevel.text = level.ToString();


        // Without a row for the current level, the experience and time labels keep their previous
        // text.
        if (Base_User_Level_Up != null)
        {
            //提升到下一级所需经验
            UILabel labelExperience = transform.FindChild("LabelExperience").GetComponent<UILabel>();
            int expNeeded = Base_User_Level_Up.bulu_level_up_exp - Exp;

            // Values above 10000 are shown in units of 10000 and truncated by integer division,
            // e.g. 25000 gives 2 with the unit suffix.
            if (expNeeded > 10000)
            {
                expNeeded = expNeeded / 10000;
                labelExperience.text = expNeeded.ToString() + "万";
            }
            else
            {
                labelExperience.text = expNeeded.ToString();
            }



            // A zero hourly rate skips the estimate instead of dividing by zero.
            if (fightStatistics.UserExpPerHour != 0)
            {
                // Hours = experience still needed / experience per hour, e.g. 7000 / 2000 = 3.5.
                float time = ((float)(Base_User_Level_Up.bulu_level_up_exp - Exp) / (float)fightStatistics.UserExpPerHour);
                // Rounds to one decimal by formatting and parsing back, e.g. 3.456 becomes "03.5"
                // and then 3.5.
                time = float.Parse(time.ToString("#00.0"));
                UILabel labelTime = transform.FindChild("LabelTime").GetComponent<UILabel>();
                labelTime.text = time.ToString();
            }
        }

    }
}
