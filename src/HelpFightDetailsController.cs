/*
 * Shows the support lineup. Babies with equip positions from 1 to 127 fill slots Baby0, Baby1 and
 * so on, in position order. The number of open slots comes from the Help formation rows the
 * player's level has reached, and each locked slot shows the level that unlocks it. A help rate
 * from base data is applied to each help attribute. Lineup results are merged the same way the
 * fighting lineup merges them. Clicking a slot opens the selection panel with a 1-based position.
 */
using System.Collections.Generic;
using System.Linq;
using GameLib.GameService;
using GameServer;
using GameServer.Model;
using GameServer.ShareModel;
using UnityEngine;

public class HelpFightDetailsController : MonoBehaviour
{
    public Transform BabyList;

    public UILabel Attribute0;
    public UILabel Attribute1;
    public UILabel Attribute2;
    public UILabel Attribute3;

    public UILabel LabelRate;
    public UILabel LabelDesc;
    /// <summary>
    /// Set by Lineup when babies were returned. OnDisable uses it to refresh MyBabyController once,
    /// then clears it.
    /// </summary>
    private bool isChange;

    [CommandID(12)]
    [MethodType(MethodTypeEnum.CM_RESULTMETHOD)]
    public void Lineup(List<Sys_User_Baby> mSysUserBabys)
    {
        if (mSysUserBabys.Count > 0)
        {
            foreach (var baby in mSysUserBabys)
            {
                // The returned baby takes the place of the stored entry with the same sub_id, and
                // is appended at the end of the list.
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

        // Refreshed before UpdateInfo, which reads help_attribute from GameManager.mUD.
        GameManager.mUD = new GameServer.Service.Fight.RoleDatas.UserData(Client.GameRoleData.RoleData.roleInfo);
        UpdateInfo();
    }

    private void OnEnable()
    {
        // Registered on each enable, so the command 12 result is routed to this instance's Lineup.
        Client.Env.TheU3DClient.RegisterInvokeInstance(null, this, "Lineup", new[] { typeof(List<Sys_User_Baby>) });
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

    private void UpdateInfo()
    {
        var formations = Client.GameBaseData.BaseDatas.Base_Formations.OrderBy(c => c.su_level).ToList();
        // The open support count comes from the highest Help-type row at or below the player level.
        // For example, with rows (10→1, 20→2, 30→3) at level 25, two slots are open.
        var baseFormation = formations.Where(c => c.su_level <= Client.GameRoleData.RoleData.PlayerLevel && c.bf_type == (int)FormationType.Help).OrderByDescending(c => c.su_level).FirstOrDefault();
        // Slots with an index below count are open. The rest are locked.
        var count = baseFormation.bf_open_count;

        // Slots are filled by order, not by matching position. Babies at positions 2 and 5 go into
        // Baby0 and Baby1.
        var helpBabys = Client.GameRoleData.RoleData.roleInfo.Sys_User_Babys.Where(c => c.sub_equip_pos > 0 && c.sub_equip_pos < 128).OrderBy(c => c.sub_equip_pos).ToList();

        for (var i = 0; i < BabyList.childCount; i++)
        {
            // Slot children must be named "Baby" plus their index.
            var t = BabyList.FindChild("Baby" + i);

            if (i >= count)
            {
                // The unlocking row is the lowest-level Help row whose open count equals the slot
                // number. Slot index 2 therefore shows the level of the row that opens 3 slots.
                var unlockFormation = formations.FirstOrDefault(c => c.bf_open_count == (i + 1) && c.bf_type == (int)FormationType.Help);

                t.FindChild("Baby").GetComponent<BabyObject>().UserBaby = null;
                t.FindChild("Locked").gameObject.SetActive(true);
                t.FindChild("Locked/LabelValue").GetComponent<UILabel>().text = unlockFormation.su_level + "级解锁";
                Debug.Log(unlockFormation.su_level);
            }
            else
            {
                // An open slot with no baby for it stays empty and unlocked.
                if (i >= helpBabys.Count)
                {
                    t.FindChild("Baby").GetComponent<BabyObject>().UserBaby = null;
                    t.FindChild("Locked").gameObject.SetActive(false);
                }
                else
                {
                    t.FindChild("Baby").GetComponent<BabyObject>().UserBaby = helpBabys[i];
                    t.FindChild("Locked").gameObject.SetActive(false);
                }
            }
        }

        var helpAddData = Client.GameBaseData.BaseDatas.Base_Datas.Find(c => c.bd_id == (int)BaseDataType.HelpAdds);
        // bd_value is a percentage, so 15 becomes 0.15.
        float helpRate = helpAddData.bd_value.Value / 100f;
        LabelRate.text = helpAddData.bd_value + "%";
        LabelDesc.text = helpAddData.bd_str_value;

        // Each bonus is the base value times the rate, truncated. For example, HP 1234 at 0.15
        // gives 185.1, shown as 185.
        SetAttribute(Attribute0, AttributeType.HP, GameManager.mUD.help_attribute.ba_HP, (int)(GameManager.mUD.help_attribute.ba_HP * helpRate));
        SetAttribute(Attribute1, AttributeType.ATC, GameManager.mUD.help_attribute.ba_ATC, (int)(GameManager.mUD.help_attribute.ba_ATC * helpRate));
        SetAttribute(Attribute2, AttributeType.DEF, GameManager.mUD.help_attribute.ba_DEF, (int)(GameManager.mUD.help_attribute.ba_DEF * helpRate));
        SetAttribute(Attribute3, AttributeType.INP, GameManager.mUD.help_attribute.ba_INP, (int)(GameManager.mUD.help_attribute.ba_INP * helpRate));
    }

    private void SetAttribute(UILabel mLabel, AttributeType mType, int Value, int AddValue)
    {
        // The attribute name is looked up by the enum's integer value. The base value and the
        // bonus go into the child labels "Value" and "Add".
        mLabel.text = GameLanguage.AttributeText[(int)mType];
        mLabel.transform.FindChild("Value").GetComponent<UILabel>().text = Value.ToString();
        mLabel.transform.FindChild("Add").GetComponent<UILabel>().text = AddValue.ToString();
    }

    private void OnClickBaby(GameObject go)
    {
        // position is a 1-based slot position. It stays -1 when no slot can be chosen.
        var position = -1;
        // Clicking an empty slot picks the first unlocked empty slot in index order, which may not
        // be the slot that was clicked.
        if (go.transform.FindChild("Baby").GetComponent<BabyObject>().UserBaby == null)
        {
            for (int i = 0; i < BabyList.childCount; i++)
            {
                var t = BabyList.FindChild("Baby" + i);

                if (!t.FindChild("Locked").gameObject.activeSelf && t.FindChild("Baby").GetComponent<BabyObject>().UserBaby == null)
                {
                    position = i + 1;
                    break;
                }
            }
        }
        else { position = int.Parse(go.name.Replace("Baby", string.Empty)) + 1; }

        // When no slot is unlocked and empty, position stays -1 and nothing opens.
        if (position > 0)
            MyBabyController.mInstance.OpenSelectBabyPanel(position);
    }

    private void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
