/*
 * Shows one user baby in a selection list and asks the server to place it in the chosen formation
 * slot. Setting mUserBaby stores the record and refreshes the view at once, hiding the object when
 * the record is null.
 */
using UnityEngine;
using GameServer.Model;

public class SelectBabyObject : MonoBehaviour {

    private Sys_User_Baby userBaby;
    public Sys_User_Baby mUserBaby
    {
        get { return userBaby; }
        set
        {
            userBaby = value;
            UpdateInfo();
        }
    }

    public BabyObject babyObject;//显示宝宝外形等数据
    public UILabel LabelName;
    public UILabel LabelLevel;
    public UILabel LabelFC;
    public UILabel LabelSkill;
    public UILabel LabelType;

    public void UpdateInfo()
    {
        if (mUserBaby == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        // Must run before the labels are filled, because the name and skill lookups read
        // babyObject.BaseBaby.
        babyObject.UserBaby = mUserBaby;
        LabelName.text = Item.GetQualityColor(mUserBaby.sub_quality) + babyObject.BaseBaby.bb_name;
        LabelLevel.text = "Lv" + mUserBaby.sub_level;
        LabelFC.text = mUserBaby.sub_FC.ToString();

        // The skill is matched on the base baby's skill id together with this baby's own skill
        // level.
        var userSkill = Client.GameBaseData.BaseDatas.Base_Skills.Find((c) => c.bs_id == babyObject.BaseBaby.bs_id && c.bs_level == mUserBaby.bs_level);
        LabelSkill.text = userSkill == null ? string.Empty : userSkill.bs_name;
        if (userSkill == null)
        {
            LabelType.text = string.Empty;
            return;
        }
        // Uses the text before the first full-width comma; for example, "Fire，burns" gives "Fire".
        // With no comma, or one at index 0, it drops the description's last character, so "Heal."
        // gives "Heal".
        int pos = userSkill.bs_desc.IndexOf("，");
        LabelType.text = userSkill.bs_desc.Substring(0, pos > 0 ? pos : userSkill.bs_desc.Length - 1);
       
    }

    private void OnClickChange()
    {
        // Slot 0 counts as no valid slot, so it is only logged and no Lineup request is sent.
        if (SelectBabyController.current_pos == 0)
        {
            Debug.Log("位置错误:SelectBabyController.current_pos=" + SelectBabyController.current_pos);
            return;
        }
        CommonMethod.SendMsg(GameServer.IService.ServerCommand.Lineup, new object[] { babyObject.UserBaby.sub_id, (GameServer.ShareModel.FormationPos)SelectBabyController.current_pos }, true);
    }
}
