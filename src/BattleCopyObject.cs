/*
 * Drives one entry in the copy list. Setting mData refreshes the entry, or hides it on null. The
 * controller's current type decides which labels are shown and what a click does: it either sends
 * SetCopyFight with a fight kind or hands the group to the difficulty selector. Every entry is
 * registered for the SetCopyFight reply, which opens the battle window on success. Only the entry
 * whose background was clicked also records its group as the current one.
 */
using static Client.Env;
using GameLib.GameService;
using GameServer.BaseModel;
using GameServer.IService;
using GameServer.Model;
using UnityEngine;
using System.Linq;
using GameServer.ShareModel;

public class BattleCopyObject : MonoBehaviour
{

	private Base_Copy_Group data;
	/// <summary>
	/// Every assignment runs UpdateInfo, so setting the same value again still redraws the entry.
	/// </summary>
	public Base_Copy_Group mData
	{
		get { return data; }
		set
		{
			data = value;
			UpdateInfo();
		}
	}
	
	public UILabel LabelCopyName;
	public UILabel LabelCopyDescribe;
	public UISprite BOSSIcon;
    public UITexture textureCopyBG;
	
	/// <summary>
	/// -1 means no boss monster was found for the group; it is reset on each refresh, and while it
	/// is -1 a boss-icon click on type 1 does nothing.
	/// </summary>
	private int monsterID = -1;
	/// <summary>
	/// Set together with isSelBCG by a type 1 background click, and used and cleared by the next
	/// SetCopyFight reply.
	/// </summary>
	private int selBCGID = -1;
	private bool isSelBCG = false;
	
	void Awake()
	{
		// Registered in Awake, so each entry receives SetCopyFight replies from then on, even
		// while inactive or holding no data.
		TheU3DClient.RegisterInvokeInstance(null, this, "SetCopyFight", typeof(bool));
	}
	
	private void UpdateInfo()
	{
		if (mData == null)
		{
			gameObject.SetActive(false);
			return;
		}
		
		gameObject.SetActive(true);

        LabelCopyName.text = data.bcg_name;
        // The description is reassigned here on every refresh, so the counts appended below for
        // types 2 and 3 do not pile up.
        LabelCopyDescribe.text = data.bcm_desc;

        monsterID = -1;
        // Chain from group to copy to monster: the icon and monsterID are set only when both
        // lookups succeed.
        Base_Copy base_copy = Client.GameBaseData.baseDatas.Base_Copys.Find(c => c.bc_id == data.bc_id);
		if(base_copy != null)
		{
			Base_Monster base_monster = Client.GameBaseData.baseDatas.Base_Monsters.Find(c => c.bm_id == base_copy.bm_id);
			if(base_monster != null)
			{
                BOSSIcon.atlas = Resources.Load<UIAtlas>("Atlas/Common/" + base_monster.bs_atlas);
                BOSSIcon.spriteName = base_monster.bs_sprite;


                monsterID = base_monster.bm_id;
			}
		}

        textureCopyBG.mainTexture = Resources.Load(mData.bcg_pannel_bg) as Texture;

        // Depends on BattleCopyController.mInstance being non-null, which holds while UpdateList
        // assigns data.
        if (BattleCopyController.mInstance.nCopyType == 1)
        {


            transform.FindChild("ItemBOSS/Sprite0").gameObject.SetActive(true);
            transform.FindChild("ItemBOSS/Sprite1").gameObject.SetActive(true);
            transform.FindChild("ItemBOSS/LabelName").gameObject.SetActive(true);
            transform.FindChild("ItemBOSS/LabelDailyCopy").gameObject.SetActive(false);
        }
        else if (BattleCopyController.mInstance.nCopyType == 2)
        {
            transform.FindChild("ItemBOSS/Sprite0").gameObject.SetActive(false);
            transform.FindChild("ItemBOSS/Sprite1").gameObject.SetActive(false);
            transform.FindChild("ItemBOSS/LabelName").gameObject.SetActive(false);
            transform.FindChild("ItemBOSS/LabelDailyCopy").gameObject.SetActive(true);

            // The reward word depends on whether the group name contains a fixed keyword.
            string str = data.bcg_name.IndexOf("经验") >= 0 ? "经验果实" : "贝里";
            transform.FindChild("ItemBOSS/LabelDailyCopy").GetComponent<UILabel>().text = "挑战胜利可获得大量" + str;


            //每张副本还可挑战次数
            Sys_User_Copy_Group userCopyGroup = Client.GameRoleData.RoleData.roleInfo.Sys_User_Copy_Groups.Where(c => c.bcg_id == mData.bcg_id).FirstOrDefault();
            // Appends the fights left today: the group's daily limit minus the player's fights,
            // e.g. 5 - 2 shows 3.
            LabelCopyDescribe.text += (mData.bcg_limit_daily_fight_count - userCopyGroup.sucg_daily_fight_count);
        }
        else if (BattleCopyController.mInstance.nCopyType == 3)
        {
            transform.FindChild("ItemBOSS/Sprite0").gameObject.SetActive(false);
            transform.FindChild("ItemBOSS/Sprite1").gameObject.SetActive(false);
            transform.FindChild("ItemBOSS/LabelName").gameObject.SetActive(false);
            transform.FindChild("ItemBOSS/LabelDailyCopy").gameObject.SetActive(true);
            transform.FindChild("ItemBOSS/LabelDailyCopy").GetComponent<UILabel>().text = "挑战胜利可获得大量奖励";


            //每张副本还可挑战次数
            Sys_User_Copy_Group userCopyGroup = Client.GameRoleData.RoleData.roleInfo.Sys_User_Copy_Groups.Where(c => c.bcg_id == mData.bcg_id).FirstOrDefault();
            LabelCopyDescribe.text += (mData.bcg_limit_daily_fight_count - userCopyGroup.sucg_daily_fight_count);
        }

        // The group the player is currently set on shows an extra marker label; all others hide
        // it.
        int curbcg_id = Client.GameRoleData.RoleData.roleInfo.Sys_User_Fight_Notes.sufn_cur_bcg_id;
        if (curbcg_id == data.bcg_id)
        {
            //显示停留在此例
            transform.FindChild("ItemBOSS/LabelGuaji").gameObject.SetActive(true);
        }
        else {
            transform.FindChild("ItemBOSS/LabelGuaji").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Type 1 with a resolved boss sends SetCopyFight as NormalBoss after storing the copy's name
    /// in BattleController.flagString; type 3 sends ChallengeCopy with the group name; type 2
    /// clicks do nothing here.
    /// </summary>
    private void OnBossIconClick()
	{
        if (BattleCopyController.mInstance.nCopyType == 1)
        {
            if (monsterID != -1)
            {
                if (BattleCopyController.mInstance.nCopyType == 1)
                {
                    Base_Copy bc = Client.GameBaseData.BaseDatas.Base_Copys.Where(c => c.bc_id == data.bc_id).FirstOrDefault();
                    BattleController.flagString = bc.bc_name;
                    CommonMethod.SendMsg(ServerCommand.SetCopyFight, new object[] { this.data.bcg_id, FightExtraMsg.NormalBoss }, true);
                }
                else {
                    BattleCopyController.mInstance.selectDifficult.mData = mData;
                }
            }
        }
        else if (BattleCopyController.mInstance.nCopyType == 3)
        {
            //挑战副本npc
            BattleController.flagString = data.bcg_name;
            CommonMethod.SendMsg(ServerCommand.SetCopyFight, new object[] { this.data.bcg_id, FightExtraMsg.ChallengeCopy }, true);
        }
	}

    /// <summary>
    /// Type 1 sends NormalCopy and remembers this group for the reply; type 3 sends ChallengeCopy;
    /// type 2 passes the group to the difficulty selector instead of fighting.
    /// </summary>
    private void OnCopyBGClick()
    {
        if (BattleCopyController.mInstance.nCopyType == 1)
        {
            //点击挑战图
            BattleController.flagString = data.bcg_name;
            CommonMethod.SendMsg(ServerCommand.SetCopyFight, new object[] { this.data.bcg_id, FightExtraMsg.NormalCopy }, true);
            selBCGID = data.bcg_id;
            isSelBCG = true;
        }
        else if (BattleCopyController.mInstance.nCopyType == 3)
        {
            //点击副本npc
            BattleController.flagString = data.bcg_name;
            CommonMethod.SendMsg(ServerCommand.SetCopyFight, new object[] { this.data.bcg_id, FightExtraMsg.ChallengeCopy }, true);
        }
        else if (BattleCopyController.mInstance.nCopyType == 2)
        {
            //铜贝森林，经验森林
            BattleCopyController.mInstance.selectDifficult.mData = mData;
        }
    }

    /// <summary>
    /// Server reply to SetCopyFight, which every item gets; opens the battle window on success, and
    /// stores the remembered group only in the item whose background was clicked for this reply.
    /// </summary>
    [CommandID((int)ServerCommand.SetCopyFight)]
    [MethodType(MethodTypeEnum.Notification)]
    public void SetCopyFight(bool success)
    {
        if (success)
        {
            WindowsManager.OpenWindow((int)WindowsType.Venture);

            //存储所点击的副本
            if (isSelBCG == true)
            {
                Client.GameRoleData.RoleData.roleInfo.Sys_User_Fight_Notes.sufn_cur_bcg_id = selBCGID;
            }
        }
        // Cleared on every reply, successful or not, so a background click is remembered for one
        // reply only.
        isSelBCG = false;
    }
}
