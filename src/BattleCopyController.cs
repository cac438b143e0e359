/*
 * Shows the copy list panel: it lists copy groups of the selected type (1, 2 or 3), shows how many
 * boss fights are left today, and handles buying more boss fights from the server. OnEnable
 * publishes the instance in mInstance, refreshes the counter and starts the UpdateList coroutine,
 * which fills reused child items named Copy00, Copy01 and so on. Each item reads nCopyType back
 * through mInstance when its data is set, so the list must only be built while the panel is
 * enabled. A purchase goes out through BuyCount, and the server answers through the
 * BuyBossFightCount notification, which refreshes the counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLib.GameService;
using static Client.Env;
using GameServer.Model;
using System.Linq;
using GameServer.BaseModel;
using GameServer.IService;
using GameServer.ShareModel;

public class BattleCopyController : MonoBehaviour {

	/// <summary>
	/// Set in OnEnable and cleared in OnDisable, so it is non-null only while the panel is active;
	/// BattleCopyObject reads nCopyType and selectDifficult through it.
	/// </summary>
	public static BattleCopyController mInstance;
	
	public SelectDifficultController selectDifficult;
	public UIScrollBar scrollBar;
	public Transform CopyList;
	public GameObject CopyPrefab;
    public UILabel labelNum;
    private int bossFightsLeft;    
	private int copyType;
	/// <summary>
	/// Assigning a type stores it always, but rebuilds the list only while mInstance is set;
	/// OnEnable starts the rebuild itself for the value already stored.
	/// </summary>
	public int nCopyType
	{
		get{ return copyType; }
		set
		{
			copyType = value;
			if(mInstance != null)
			{
				StartCoroutine(UpdateList(true));
			}
		}
	} 
	
	/// <summary>
	/// The BuyBossFight row for the player's VIP level, cached by UpdateInfo and read by
	/// OnClickBuyCount as the daily purchase limit; null when no row matches.
	/// </summary>
	private Base_Vip_Reward vipReward;

    /// <summary>
    /// Server notification after a purchase: the returned daily notes replace the cached record, so
    /// UpdateInfo computes the remaining count from the new fight count.
    /// </summary>
    [CommandID((int)ServerCommand.BuyBossFightCount)]
    [MethodType(MethodTypeEnum.Notification)]
    public void BuyBossFightCount(Sys_User_Daily_Notes mSysUserDailyNotes)
    {
        Client.GameRoleData.RoleData.roleInfo.Sys_User_Daily_Notes = mSysUserDailyNotes;
        UpdateInfo();
    }

    /// <summary>
    /// Reached only through the UIButtonMessage added in OnEnable while Toggle3's own toggle
    /// components are disabled, so a click shows the level notice instead of switching type.
    /// </summary>
    private void OnClickToggle3()
    {
        if (Client.GameRoleData.RoleData.PlayerLevel < 20)
        {
            WindowsManager.ShowMessage.Show("20级开发此功能");
        }
    }

    // Use this for initialization
    void OnEnable () {
        // Registration runs on every enable so that BuyBossFightCount replies from the server
        // reach this instance.
        TheU3DClient.RegisterInvokeInstance(null, this, "BuyBossFightCount", typeof(Sys_User_Daily_Notes));
        // Must be set before UpdateList runs, because item setters read nCopyType through
        // mInstance.
        mInstance = this;

        // Below level 20 the third toggle is made inert and redirected to OnClickToggle3;
        // otherwise both components are re-enabled, since an earlier enable may have turned them
        // off.
        if (Client.GameRoleData.RoleData.PlayerLevel < 20)
        {
            Transform toggle3 = transform.parent.FindChild("CheckBox/Toggle3");
            toggle3.GetComponent<UIToggle>().enabled = false;
            toggle3.GetComponent<ToggleController>().enabled = false;
            // A UIButtonMessage is added on the first enable below level 20 and reused after.
            if (toggle3.GetComponent<UIButtonMessage>() == null)
                toggle3.gameObject.AddComponent<UIButtonMessage>();
            toggle3.GetComponent<UIButtonMessage>().target = gameObject;
            toggle3.GetComponent<UIButtonMessage>().functionName = "OnClickToggle3";
        }
        else {
            Transform toggle3 = transform.parent.FindChild("CheckBox/Toggle3");
            toggle3.GetComponent<UIToggle>().enabled = true;
            toggle3.GetComponent<ToggleController>().enabled = true;
        }

        UpdateInfo();
		StartCoroutine(UpdateList(true));
	}
	
	void OnDisable()
	{
		mInstance = null;
	}
	
	/// <summary>
	/// Remaining boss fights = the VIP level's DailyBossFight minus fights used today, e.g. 10 - 3
	/// = 7. The label is left unchanged when no DailyBossFight row exists for the VIP level.
	/// </summary>
	public void UpdateInfo(){
		vipReward = Client.GameBaseData.BaseDatas.Base_Vip_Rewards.Where(c => c.vip_level == Client.GameRoleData.RoleData.PlayerVIP && c.bvr_type == (int)VipRewardType.BuyBossFight).FirstOrDefault();
        Base_Vip_Reward dailyReward = Client.GameBaseData.BaseDatas.Base_Vip_Rewards.Where(c => c.vip_level == Client.GameRoleData.RoleData.PlayerVIP && c.bvr_type == (int)VipRewardType.DailyBossFight).FirstOrDefault();
        if (dailyReward != null)
        {
            bossFightsLeft = dailyReward.bvr_count -
                Client.GameRoleData.RoleData.roleInfo.Sys_User_Daily_Notes.sudn_fight_boss_count;
            labelNum.text = bossFightsLeft.ToString();
        }
	}
	
	/// <summary>
	/// Coroutine that maps the player's copy groups of the current type onto child items and hides
	/// the leftovers. Base groups are filtered by type and sorted by id, but the entries shown
	/// follow the order of the player's own group list. The scroll view is enabled only with 4 or
	/// more entries.
	/// </summary>
	public IEnumerator UpdateList(bool reposition = false)
	{
		transform.FindChild("Background").gameObject.SetActive(nCopyType == 1);
		transform.FindChild("BackgroundDaily").gameObject.SetActive(nCopyType != 1);
		
        List<Base_Copy_Group> base_copy_group_datas = Client.GameBaseData.baseDatas.Base_Copy_Groups.Where(c => c.bcg_type == nCopyType).OrderBy(c=>c.bcg_id).ToList();
		
		// Keeps only the player's groups whose id belongs to the current type's base groups.
		List<Sys_User_Copy_Group> role_datas = Client.GameRoleData.RoleData.roleInfo.Sys_User_Copy_Groups
			.Where(c => base_copy_group_datas.Exists(d => d.bcg_id == c.bcg_id)).ToList();

		UIGrid grid = CopyList.GetComponent<UIGrid>();
		
		for(int i = 0 ; i < role_datas.Count ; i++)
		{
			// Entry i goes to the child named with two digits, e.g. i = 3 gives Copy03.
			Transform t = CopyList.FindChild("Copy" + i.ToString("00"));
			if(t == null)
			{
				// A new item is laid out and given a frame before its data is set, so the grid
				// places it first.
				t = CommonMethod.CreatePrefab(CopyPrefab, CopyList,"Copy" + i.ToString("00"));
                grid.Reposition();
                yield return new WaitForEndOfFrame();
            }
			
			// This lookup always finds a row, because role_datas was filtered to ids present in
			// base_copy_group_datas.
			Base_Copy_Group bcg = base_copy_group_datas.Where(c => c.bcg_id == role_datas[i].bcg_id).FirstOrDefault();
			
			// Assigning mData runs BattleCopyObject.UpdateInfo at once, which shows the item and
			// fills it for the current type.
			t.GetComponent<BattleCopyObject>().mData = bcg;

            // The guide arrow 401 is shown only for type 1, the same id passed to
            // CheckNewPlayerGuide at the end.
            if (nCopyType == 1)
            {
                Transform arrow = t.FindChild("ItemBOSS/Icon/GuideArrow_" + 401);
                if (arrow != null)
                {
                    arrow.gameObject.SetActive(true);
                }
            }
            else
            {
                Transform arrow = t.FindChild("ItemBOSS/Icon/GuideArrow_" + 401);
                if (arrow != null)
                {
                    arrow.gameObject.SetActive(false);
                }
            }
        }
		
		// Children past the entry count get null data, which deactivates them; e.g. 5 children and
		// 3 entries hide Copy03 and Copy04.
		for(int i = role_datas.Count ; i < CopyList.childCount ; i++)
		{
			CopyList.FindChild("Copy" + i.ToString("00")).GetComponent<BattleCopyObject>().mData = null;
		}
		
		grid.Reposition();
									
		// A frame is waited before scrolling so the grid layout from Reposition is applied first.
		// With 4 or more entries, type 1 moves the scroll bar to value 1 and other types reset the
		// view; with fewer, the view is reset.
		if(reposition)
		{
            if (role_datas.Count >= 4)
            {
                yield return new WaitForEndOfFrame();

                if (nCopyType == 1)
                {
                    scrollBar.value = 1;
                }
                else
                {
                    CopyList.GetComponent<UIScrollView>().ResetPosition();
                }
            }
            else
            {
                yield return new WaitForEndOfFrame();

                CopyList.GetComponent<UIScrollView>().ResetPosition();
            }
		}

        CopyList.GetComponent<UIScrollView>().enabled = role_datas.Count >= 4;

        if (nCopyType == 1)
        {
            WindowsManager.CheckNewPlayerGuide(401);
        }
	}
	
	/// <summary>
	/// Maps the clicked toggle's name to a copy type; the property setter then rebuilds the list.
	/// Other names are ignored.
	/// </summary>
	private void OnClickCheck(GameObject go)
	{
		if(go.name == "Toggle1"){
			nCopyType = 1;
        }
        else if (go.name == "Toggle2")
        {
            nCopyType = 2;
		}
		else if(go.name == "Toggle3"){
			nCopyType = 3;
		}
	}
	
	private void OnClickBuyCount(){
		string str = "是否花费";
        // Looks up the price of the next purchase: the row whose bp_count is one more than today's
        // purchases, e.g. 2 bought selects the row with count 3.
        Base_Price basePrice = Client.GameBaseData.BaseDatas.Base_Prices.Where(c => c.bp_type == (int)BasePriceType.BuyBossFight && c.bp_count == Client.GameRoleData.RoleData.roleInfo.Sys_User_Daily_Notes.sudn_buy_fight_boss_count + 1).FirstOrDefault();
		// Purchases left = the BuyBossFight reward minus purchases made today, e.g. 5 - 2 =
		// 3.
		int purchasesLeft = vipReward.bvr_count - Client.GameRoleData.RoleData.roleInfo.Sys_User_Daily_Notes.sudn_buy_fight_boss_count;
        // The confirm dialog opens only when purchases remain and a price row exists; otherwise a
        // notice that none are left is shown.
        if (purchasesLeft > 0 && basePrice != null)
        {
            // The currency word depends on whether bp_money_type is Coin; the [fe2a2a]...[-] pairs
            // are NGUI color tags around the price and the item bought.
            str += "[fe2a2a]" + basePrice.bp_money + (basePrice.bp_money_type == (int)DataType.Coin ? "贝里" : "宝石") + "[-]购买一次[fe2a2a]副本BOSS[-]挑战次数?";
            str += "\n\n(您是VIP" + Client.GameRoleData.RoleData.PlayerVIP + ",今日剩余购买次数" + purchasesLeft + "次)";

            WindowsManager.PopUpPanel.Open(str, BuyCount, true);
        }
        else {
            str = "今日剩余购买次数为0";
            WindowsManager.PopUpPanel.Open(str, true, true);
        }
    }

	private void BuyCount()
	{
        // Sends no arguments; the result comes back through the BuyBossFightCount notification.
        CommonMethod.SendMsg(ServerCommand.BuyBossFightCount, new object[0], true);
	}
	
}
