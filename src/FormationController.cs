/*
 * Shows the fighting lineup and rebuilds it whenever the command 12 lineup result arrives.
 * OnEnable registers Lineup as this instance's result handler and then refreshes the slots. Lineup
 * merges the returned babies into the shared role data by sub_id, rebuilds GameManager.mUD and
 * refreshes again. When any baby came back, isChange is set so that OnDisable asks
 * MyBabyController to reload its list and info once and then clears the flag.
 */
using System.Collections.Generic;
using System.Linq;
using GameLib.GameService;
using GameServer;
using GameServer.Model;
using UnityEngine;

public class FormationController : MonoBehaviour
{
    /// <summary>
    /// Static, so other code can read how many fighting babies UpdateInfo last counted without
    /// holding this instance.
    /// </summary>
    public static int CurrBabyCount = 0;
    public Transform BabyList;
    public UILabel LabelBabyCount;
    public UILabel LabelFC;
    public UILabel LabelDesc;
    /// <summary>
    /// Set by Lineup only when the result held at least one baby, and cleared by OnDisable after it
    /// pushes the refresh.
    /// </summary>
    private bool isChange;

    private void OnEnable()
    {
        // Registration is redone on every enable, so this instance is the one bound to the
        // "Lineup" method name.
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "Lineup", new[] {typeof (List<Sys_User_Baby>)});

        UpdateInfo();
    }

    private void OnDisable()
    {
        if (isChange)
        {
            MyBabyController.mInstance.UpdateBabyList();
            MyBabyController.mInstance.UpdateBabyInfo();
            isChange = false;
        }
    }

    [CommandID(12)]
    [MethodType(MethodTypeEnum.CM_RESULTMETHOD)]
    public void Lineup(List<Sys_User_Baby> mSysUserBabys)
    {
        if (mSysUserBabys.Count > 0)
        {
            foreach (var baby in mSysUserBabys)
            {
                // Each returned baby replaces the stored entry with the same sub_id, and the new
                // entry is appended at the end of the list.
                var oldBaby = Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.FirstOrDefault(c => c.sub_id == baby.sub_id);
                Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Remove(oldBaby);
                Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Add(baby);
            }
            isChange = true;
        }

        if (SelectBabyController.mInstance != null)
        {
            SelectBabyController.mInstance.gameObject.SetActive(false);
        }

        // Rebuilt here so that other readers of GameManager.mUD see the new lineup.
        GameManager.mUD = new GameServer.Service.Fight.RoleDatas.UserData(Client.GameRoleData.RoleData.roleInfo);
        UpdateInfo();
    }

    private void UpdateInfo()
    {
        // Equip positions of 128 and above mark fighting babies.
        var fightBabys = Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Where(c =>  c.sub_equip_pos >= 128).ToList();

        for (var i = 0; i < BabyList.childCount; i++)
        {
            var t = BabyList.GetChild(i);
            // Each slot's child name must be a number equal to an equip position, or int.Parse
            // throws. For example, child "129" gets the baby at position 129, and a slot with no
            // match is set to null.
            var mBaby = fightBabys.FirstOrDefault(c => c.sub_equip_pos == int.Parse(t.name));
            t.GetComponent<FormationBabyObject>().babyObject.UserBaby = mBaby;
        }

        CurrBabyCount = fightBabys.Count;

        LabelBabyCount.text = CurrBabyCount + "/" + MyBabyController.MaxBabyCount;
        // Built only to read the combat value su_FC, and not stored.
        var mUD = new GameServer.Service.Fight.RoleDatas.UserData(Client.GameRoleData.RoleData.roleInfo);
        LabelFC.text = mUD.sys_user.su_FC.ToString();

        var mBase_Formations = Client.GameBaseData.BaseDatas.Base_Formations.OrderBy(c => c.su_level).ToList();
        // Picks the lowest su_level strictly above the player level. With rows at 10, 20 and 30
        // and a player at level 20, it picks 30. Above the highest row it is null, and the
        // description is left empty.
        var nextFormation = mBase_Formations.Where(c => c.su_level > Client.GameRoleData.RoleData.PlayerLevel).OrderBy(c => c.su_level).FirstOrDefault();

        LabelDesc.text = (nextFormation != null) ? nextFormation.su_level + "级上阵人数+1" : string.Empty;
    }

    private void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
