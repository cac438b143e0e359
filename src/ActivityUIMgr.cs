/*
 * Drives an activity panel with a list of entries built from the role's activities and one detail
 * page per activity type. Awake creates the row lists, registers the server reply handlers and
 * builds the list. A click sets current, and OpenActivityUI picks a page by sa_type. The store
 * page is the exception: it first requests records and is drawn only when GetActivityStoreRecord
 * replies. Every page reconciles its rows the same way, reusing existing rows, destroying surplus
 * ones and cloning missing ones. Reply handlers update RoleData or the store records, then redraw
 * the page at current.
 */
#region using
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

using Client;
using GameLib.GameService;
using GameServer.Model;
using GameServer.BaseModel;
using static Client.GameRoleData;
using static Client.GameBaseData;
using GameServer.IService;
using ShareModel = GameServer.ShareModel;
#endregion

/// <summary>
/// Publishes itself through the static instance set in Awake. The gos, items, grids and labels
/// arrays are wired in the scene, and the code reaches them only by fixed index, so reordering them
/// in the inspector changes which page or label each call touches.
/// </summary>
public class ActivityUIMgr : MonoBehaviour
{
	#region Unity3D Api
	/// <summary>
	/// The lists must be created before RefreshActTypeUI, which walks actItemList. RefreshActTypeUI
	/// also fills sysActList, which OnEnable's RefreshActHint reads; Unity runs Awake before
	/// OnEnable, so the list is ready in time.
	/// </summary>
	void Awake()
	{
		instance = this;

		actItemList = new List<Transform>();
		scRewardItemList = new List<Transform>();
		ipRewardItemList = new List<Transform>();
		srRewardItemList = new List<Transform>();
		actStoreItemList = new List<Transform>();
        // Seeds the invite rows with the existing Go4/Mid child, so the first invite reward reuses
        // that fixed layout; OpenInvitePlayersUI passes isFirst for index 0. If an invite activity
        // has no rewards, the reconcile loop destroys this object as surplus.
        ipRewardItemList.Add(transform.FindChild("Go4/Mid"));

		// Each string names one of the reply handlers in the server region, and the Type array
		// gives that handler's parameter list.
		Env.TheU3DClient.RegisterInvokeInstance(null, this, "GetActivityReward", new Type[] { typeof(Sys_User_Activity) });
		Env.TheU3DClient.RegisterInvokeInstance(null, this, "InputInviteCode", new Type[] { typeof(bool) });
		Env.TheU3DClient.RegisterInvokeInstance(null, this, "GetActivityStoreRecord", new Type[] { typeof(List<Sys_User_Activity_Store>) });
		Env.TheU3DClient.RegisterInvokeInstance(null, this, "BuyActivityStoreItem", new Type[] { typeof(Sys_User_Activity_Store) });
		RefreshActTypeUI();
	}

	/// <summary>
	/// Recomputes the reward hints every time the panel is shown, because claims and progress may
	/// have changed while it was hidden.
	/// </summary>
	void OnEnable()
	{
		RefreshActHint();
	}
	#endregion

	#region Data
	public GameObject[] gos;
	public GameObject[] items;
	public UIGrid[] grids;
	public UILabel[] labels;
	public UIInput input;

	/// <summary>
	/// Index of the open activity. It points into both sysActList and actItemList. ClickActItem
	/// sets it, OpenNextUI advances it, and the reply handlers read it to redraw the same page.
	/// </summary>
	int current;

	/// <summary>
	/// sysActList and actItemList are parallel: RefreshActTypeUI fills both in the same order, so
	/// row i always shows activity i.
	/// </summary>
	List<Sys_Activity> sysActList;
	List<Transform> actItemList;

	/// <summary>
	/// Each reward or store list is parallel to the Transform list after it, so row i shows entry
	/// i. The click handlers rely on this to map a pressed button back to its data.
	/// </summary>
	List<Sys_Activity_Reward> scRewardList;
	List<Transform> scRewardItemList;
	List<Sys_Activity_Reward> srRewardList;
	List<Transform> srRewardItemList;
	List<Sys_Activity_Store> actStoreList;
	/// <summary>
	/// Per-user store records from the latest GetActivityStoreRecord reply. The field is null until
	/// the first reply arrives.
	/// </summary>
	List<Sys_User_Activity_Store> sysUserActivityStoreList;
	List<Transform> actStoreItemList;

	List<Sys_Activity_Reward> ipRewardList;
	List<Transform> ipRewardItemList;
	#endregion

	#region 单例
	public static ActivityUIMgr instance;
	#endregion

	#region Function
	/// <summary>
	/// sa_atlas and sa_sprite are comma lists. Entry 0 of sa_atlas is loaded as a texture and entry
	/// 1 as an atlas, and entry 1 of sa_sprite gives the sprite name. Both strings need at least
	/// two entries.
	/// </summary>
	private void SetActItemUI(Sys_Activity mSysAct, Transform mItemUI)
	{
		string[] atlas = mSysAct.sa_atlas.Split(',');
		string[] sprite = mSysAct.sa_sprite.Split(',');

		mItemUI.FindChild("Texture0").GetComponent<UITexture>().mainTexture = Resources.Load(atlas[0]) as Texture;
		mItemUI.FindChild("Sprite0").GetComponent<UISprite>().atlas = Resources.Load(atlas[1]) as UIAtlas;
		mItemUI.FindChild("Sprite0").GetComponent<UISprite>().spriteName = sprite[1];

		// The handlers are cleared before adding because rows are reused; without the clear, a
		// reused row would call ClickActItem once for each refresh.
		mItemUI.GetComponent<UIButton>().onClick.Clear();
		mItemUI.GetComponent<UIButton>().onClick.Add(new EventDelegate(ClickActItem));
	}

	public void RefreshActTypeUI()
	{
		// Keeps only the seven activity types this panel can open, in their order in RoleData.
		sysActList = (from c in RoleData.roleInfo.Sys_Activitys where c.sa_type == (int)ShareModel.ActivityType.Sum_Consume || c.sa_type == (int)ShareModel.ActivityType.Sum_Recharge || c.sa_type == (int)ShareModel.ActivityType.First_Recharge || c.sa_type == (int)ShareModel.ActivityType.ActivityStore || c.sa_type == (int)ShareModel.ActivityType.Invite_Players || c.sa_type == (int)ShareModel.ActivityType.NewDisCount || c.sa_type == (int)ShareModel.ActivityType.AdventureDiscount select c).ToList();
		var actQueue = new Queue<Sys_Activity>(sysActList);

		// Reconciles the rows with the activities. With 5 rows and 3 activities, rows 0 to 2 are
		// redrawn and rows 3 and 4 are destroyed. With 2 rows and 4 activities, both rows are
		// reused and the while loop below clones 2 more.
		for (int i = 0; i < actItemList.Count; i++)
		{
			if (actQueue.Count > 0)
			{
				Sys_Activity tempAct = actQueue.Dequeue();

				SetActItemUI(tempAct, actItemList[i]);
			}
			else
			{
				Destroy(actItemList[i].gameObject);
				actItemList.RemoveAt(i);
				// RemoveAt shifts the next row into slot i, so i is stepped back to check that
				// slot again instead of skipping it.
				i--;
			}
		}

		while (actQueue.Count > 0)
		{
			Sys_Activity tempAct = actQueue.Dequeue();

			// The clone is reparented under the grid, then its scale and position are reset, so
			// the grid can lay it out as a fresh child.
			Transform newItem = Instantiate(items[0].transform) as Transform;
			newItem.parent = grids[0].transform;
			newItem.localScale = Vector3.one;
			newItem.localPosition = Vector3.zero;
			actItemList.Add(newItem);

			SetActItemUI(tempAct, newItem);
		}

		// Asks the UIGrid to re-lay out its children on its next update, which covers both
		// destroyed and added rows.
		grids[0].repositionNow = true;
	}

	/// <summary>
	/// An entry shows its RewardHint when any reward of that activity has a user record that is
	/// finished (sua_is_over 1) but not yet claimed (sua_is_get_reward 0). The hint is shown or
	/// hidden by its scale, not by SetActive. This relies on actItemList matching sysActList index
	/// by index.
	/// </summary>
	public void RefreshActHint()
	{
		for (int i = 0; i < sysActList.Count; i++)
		{
			bool hint = RoleData.roleInfo.Sys_Activity_Rewards.Exists(c => c.sa_id == sysActList[i].sa_id && RoleData.roleInfo.Sys_User_Activitys.Exists(o => o.sua_is_over == 1 && o.sua_is_get_reward == 0 && o.sar_id == c.sar_id));

			if (hint)
			{
				actItemList[i].FindChild("RewardHint").localScale = Vector3.one;
			}
			else
			{
				actItemList[i].FindChild("RewardHint").localScale = Vector3.zero;
			}
		}
	}

	public void ClickActItem()
	{
		// UIButton.current is the button whose click is being handled. Its position in actItemList
		// is also the activity's index in sysActList.
		current = actItemList.FindIndex(c => c == UIButton.current.transform);

		OpenActivityUI(sysActList[current]);
	}

	/// <summary>
	/// 刷新活动界面
	/// </summary>
	public void RefreshActivityUI()
	{
		OpenActivityUI(sysActList[current]);
	}

	/// <summary>
	/// Every caller passes sysActList[current], so the branches that read sysActList[current] draw
	/// the same activity as mSysAct.
	/// </summary>
	private void OpenActivityUI(Sys_Activity mSysAct)
	{
		if (mSysAct.sa_type == (int)ShareModel.ActivityType.Sum_Consume)
		{
			OpenSumConsumeUI(sysActList[current]);
			// The cumulative-consume page and the two discount types share one page. gos[6] is
			// shown only for cumulative consume.
			gos[6].SetActive(true);
		}
		else if (mSysAct.sa_type == (int)ShareModel.ActivityType.NewDisCount || mSysAct.sa_type == (int)ShareModel.ActivityType.AdventureDiscount)
		{
			OpenSumConsumeUI(sysActList[current]);
			gos[6].SetActive(false);
		}
		else if (mSysAct.sa_type == (int)ShareModel.ActivityType.Sum_Recharge)
		{
			OpenSumRechargeUI(sysActList[current]);
		}
		else if (mSysAct.sa_type == (int)ShareModel.ActivityType.First_Recharge)
		{
			OpenFirstRechargeUI(sysActList[current]);
		}
		else if (mSysAct.sa_type == (int)ShareModel.ActivityType.Invite_Players)
		{
			OpenInvitePlayersUI(sysActList[current]);
		}
		else if (mSysAct.sa_type == (int)ShareModel.ActivityType.ActivityStore)
		{
			// The store page is not drawn here. The request's reply arrives in
			// GetActivityStoreRecord, which draws the page once the per-user records exist.
			CommonMethod.SendMsg(ServerCommand.GetActivityStoreRecord, new object[] { mSysAct.sa_id });
		}
	}

	/// <summary>
	/// 显示累计消费界面
	/// </summary>
	private void OpenSumConsumeUI(Sys_Activity mSysAct)
	{
		// Each Open method activates exactly one of gos[1] to gos[4] or gos[7] and hides the rest,
		// including gos[0], the list that BackMainUI shows again.
		gos[0].SetActive(false);
		gos[1].SetActive(true);
		gos[2].SetActive(false);
		gos[3].SetActive(false);
		gos[4].SetActive(false);
		gos[7].SetActive(false);

		string[] atlas = mSysAct.sa_atlas.Split(',');
		string[] sprite = mSysAct.sa_sprite.Split(',');

		gos[1].transform.FindChild("Title/Texture0").GetComponent<UITexture>().mainTexture = Resources.Load(atlas[0]) as Texture;
		gos[1].transform.FindChild("Title/Sprite1").GetComponent<UISprite>().atlas = Resources.Load(atlas[1]) as UIAtlas;
		gos[1].transform.FindChild("Title/Sprite1").GetComponent<UISprite>().spriteName = sprite[1];

		SetRemainingTime(mSysAct, labels[0]);

		// Rewards are ordered by sar_pos, so the row order follows each reward's configured
		// position.
		scRewardList = (from c in RoleData.roleInfo.Sys_Activity_Rewards where c.sa_id == mSysAct.sa_id orderby c.sar_pos select c).ToList();
		var rewardQueue = new Queue<Sys_Activity_Reward>(scRewardList);

		for (int i = 0; i < scRewardItemList.Count; i++)
		{
			if (rewardQueue.Count > 0)
			{
				Sys_Activity_Reward tempReward = rewardQueue.Dequeue();

				SetScRewardItemUI(tempReward, scRewardItemList[i]);
			}
			else
			{
				Destroy(scRewardItemList[i].gameObject);
				scRewardItemList.RemoveAt(i);
				i--;
			}
		}

		while (rewardQueue.Count > 0)
		{
			Sys_Activity_Reward tempReward = rewardQueue.Dequeue();

			Transform newItem = Instantiate(items[1].transform) as Transform;
			newItem.parent = grids[1].transform;
			newItem.localScale = Vector3.one;
			newItem.localPosition = Vector3.zero;
			scRewardItemList.Add(newItem);

			SetScRewardItemUI(tempReward, newItem);
		}

		grids[1].repositionNow = true;

		// Shows progress taken from the reward with the highest threshold, not from every reward.
		SetSumConsumeLabel(scRewardList, labels[3]);

		labels[9].text = mSysAct.sa_desc;
	}

	/// <summary>
	/// 显示累计充值界面
	/// </summary>
	private void OpenSumRechargeUI(Sys_Activity mSysAct)
	{
		gos[0].SetActive(false);
		gos[1].SetActive(false);
		gos[2].SetActive(true);
		gos[3].SetActive(false);
		gos[4].SetActive(false);
		gos[7].SetActive(false);

		SetRemainingTime(mSysAct, labels[1]);

		srRewardList = (from c in RoleData.roleInfo.Sys_Activity_Rewards where c.sa_id == mSysAct.sa_id orderby c.sar_pos select c).ToList();
		var rewardQueue = new Queue<Sys_Activity_Reward>(srRewardList);

		for (int i = 0; i < srRewardItemList.Count; i++)
		{
			if (rewardQueue.Count > 0)
			{
				Sys_Activity_Reward tempReward = rewardQueue.Dequeue();

				SetSrRewardItemUI(tempReward, srRewardItemList[i]);
			}
			else
			{
				Destroy(srRewardItemList[i].gameObject);
				srRewardItemList.RemoveAt(i);
				i--;
			}
		}

		while (rewardQueue.Count > 0)
		{
			Sys_Activity_Reward tempReward = rewardQueue.Dequeue();

			Transform newItem = Instantiate(items[1].transform) as Transform;
			newItem.parent = grids[2].transform;
			newItem.localScale = Vector3.one;
			newItem.localPosition = Vector3.zero;
			srRewardItemList.Add(newItem);

			SetSrRewardItemUI(tempReward, newItem);
		}

		grids[2].repositionNow = true;

		// The recharge page shows the user's total recharge rather than per-reward progress.
		labels[4].text = RoleData.roleInfo.Sys_User.su_total_recharge.ToString();
	}

	/// <summary>
	/// 显示首冲界面
	/// </summary>
	private void OpenFirstRechargeUI(Sys_Activity mSysAct)
	{
		gos[0].SetActive(false);
		gos[1].SetActive(false);
		gos[2].SetActive(false);
		gos[3].SetActive(true);
		gos[4].SetActive(false);
		gos[7].SetActive(false);

		// The first-recharge text comes from a fixed base-data row (bd_id 100108), not from the
		// activity record.
		Base_Data mBaseData = BaseDatas.Base_Datas.Find(c => c.bd_id == 100108);
		labels[5].text = mBaseData.bd_desc;
		labels[6].text = mBaseData.bd_str_value;
	}

	private void OpenActivityStore(Sys_Activity mSysAct)
	{
		gos[0].SetActive(false);
		gos[1].SetActive(false);
		gos[2].SetActive(false);
		gos[3].SetActive(false);
		gos[4].SetActive(false);
		gos[7].SetActive(true);

		SetRemainingTime(mSysAct, labels[10]);

		// Store rows are ordered by VIP requirement, lowest first.
		actStoreList = (from c in RoleData.roleInfo.Sys_Activity_Stores where c.sa_id == mSysAct.sa_id orderby c.sas_vip_limit select c).ToList();
		var storeQueue = new Queue<Sys_Activity_Store>(actStoreList);

		for (int i = 0; i < actStoreItemList.Count; i++)
		{
			if (storeQueue.Count > 0)
			{
				Sys_Activity_Store tempStore = storeQueue.Dequeue();

				SetActStoreItemUI(tempStore, actStoreItemList[i]);
			}
			else
			{
				Destroy(actStoreItemList[i].gameObject);
				actStoreItemList.RemoveAt(i);
				i--;
			}
		}

		while (storeQueue.Count > 0)
		{
			Sys_Activity_Store tempStore = storeQueue.Dequeue();

			Transform newItem = Instantiate(items[3].transform) as Transform;
			newItem.parent = grids[4].transform;
			newItem.localScale = Vector3.one;
			newItem.localPosition = Vector3.zero;
			actStoreItemList.Add(newItem);

			SetActStoreItemUI(tempStore, newItem);
		}

		grids[4].repositionNow = true;
	}

	private void OpenInvitePlayersUI(Sys_Activity mSysAct)
	{
		gos[0].SetActive(false);
		gos[1].SetActive(false);
		gos[2].SetActive(false);
		gos[3].SetActive(false);
		gos[4].SetActive(true);
		gos[7].SetActive(false);

		SetRemainingTime(mSysAct, labels[2]);

		ipRewardList = (from c in RoleData.roleInfo.Sys_Activity_Rewards where c.sa_id == mSysAct.sa_id orderby c.sar_pos select c).ToList();
		var rewardQueue = new Queue<Sys_Activity_Reward>(ipRewardList);

		// Shows the player's own invite code, separate from the code typed into input.
		labels[7].text = RoleData.roleInfo.Sys_User.su_invite_code;

		for (int i = 0; i < ipRewardItemList.Count; i++)
		{
			if (rewardQueue.Count > 0)
			{
				Sys_Activity_Reward tempReward = rewardQueue.Dequeue();

				// Only row 0, the seeded Go4/Mid layout, is drawn as the first row with the
				// code-entry button. Rows cloned below never get it.
				SetIpRewardItemUI(tempReward, ipRewardItemList[i], i == 0);
			}
			else
			{
				Destroy(ipRewardItemList[i].gameObject);
				ipRewardItemList.RemoveAt(i);
				i--;
			}
		}

		while (rewardQueue.Count > 0)
		{
			Sys_Activity_Reward tempReward = rewardQueue.Dequeue();

			Transform newItem = Instantiate(items[2].transform) as Transform;
			newItem.parent = grids[3].transform;
			newItem.localScale = Vector3.one;
			newItem.localPosition = Vector3.zero;
			ipRewardItemList.Add(newItem);

			SetIpRewardItemUI(tempReward, newItem,false);
		}

		grids[3].repositionNow = true;
	}

	/// <summary>
	/// Subtracts the current local time from the end time in ticks. For an end time 1 day, 5 hours
	/// and 30 minutes away, the label reads 1天5小时30分钟. After the end time passes, the span is
	/// negative, so the parts print as negative numbers. With no end time, the label shows the
	/// permanent text.
	/// </summary>
	private void SetRemainingTime(Sys_Activity mSysAct, UILabel mLabel)
	{
		if (mSysAct.sa_end_time.HasValue)
		{
			TimeSpan ts = new TimeSpan(mSysAct.sa_end_time.Value.Ticks - DateTime.Now.Ticks);
			mLabel.text = String.Format("活动剩余时间：{0}天{1}小时{2}分钟", ts.Days, ts.Hours, ts.Minutes);
		}
		else
		{
			mLabel.text = String.Format("活动剩余时间：永久");
		}
	}

	/// <summary>
	/// sar_reward is a ';'-separated list of comma triples: field 0 is an id, field 1 a type code,
	/// and field 2 is shown in Label1. Only Item0 to Item2 exist. With two segments, Item0 and
	/// Item1 are filled and Item2 is hidden; a fourth segment is never shown.
	/// </summary>
	private void SetScRewardItemUI(Sys_Activity_Reward mReward, Transform mItemUI)
	{
		mItemUI.FindChild("Label0").GetComponent<UILabel>().text = mReward.sar_desc;
		string[] rewardArray = mReward.sar_reward.Split(';');

		for (int i = 0; i < 3; i++)
		{
			Transform mRewardItem = mItemUI.FindChild("Item" + i);

			if (i < rewardArray.Length)
			{
				UISprite bg = mRewardItem.FindChild("Sprite0").GetComponent<UISprite>();
				UISprite icon = mRewardItem.FindChild("Sprite1").GetComponent<UISprite>();

				string[] rewardInfo = rewardArray[i].Split(',');

				//baby
				if (int.Parse(rewardInfo[1]) == (int)ShareModel.GameItemType.Baby)
				{
					Base_Baby tempBaby = BaseDatas.Base_Babys.Find(c => c.bb_id == int.Parse(rewardInfo[0]));

					Item.ShowItem(tempBaby, icon, bg);
					// Baby icons are forced to 66 by 66 after ShowItem. The coin and gold branches
					// below instead size the icon with MakePixelPerfect.
					icon.width = 66;
					icon.height = 66;

					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = Item.GetQualityColor(tempBaby.bb_quality) + tempBaby.bb_name;
				}
				//money
				else if (int.Parse(rewardInfo[1]) == (int)ShareModel.DataType.Coin)
				{
					icon.atlas = Resources.Load("Atlas/Common/UI/UI_1") as UIAtlas;
					icon.spriteName = "money";
					icon.MakePixelPerfect();

					// Coin and gold use fixed sprites from UI_1 and a fixed quality background,
					// since they have no base-data record.
					Item.ShowItemQualityBG(10501, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = "贝里";
				}
				//gold
				else if (int.Parse(rewardInfo[1]) == (int)ShareModel.DataType.Gold)
				{
					icon.atlas = Resources.Load("Atlas/Common/UI/UI_1") as UIAtlas;
					icon.spriteName = "gold";
					icon.MakePixelPerfect();

					Item.ShowItemQualityBG(10501, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = "宝石";
				}
				//item
				else if (int.Parse(rewardInfo[1]) == (int)ShareModel.GameItemType.Item)
				{
					Base_Item tempItem = BaseDatas.Base_Items.Find(c => c.bi_id == int.Parse(rewardInfo[0]));

					Item.ShowItem(tempItem, icon, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = Item.GetQualityColor(tempItem.bi_quality) + tempItem.bi_name;
				}
				//equipment
				else
				{
					Base_Equipment tempEquip = BaseDatas.Base_Equipments.Find(c => c.be_id == int.Parse(rewardInfo[0]));

					Item.ShowItem(tempEquip, icon, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = Item.GetQualityColor(tempEquip.be_quality) + tempEquip.be_name;
				}

				mRewardItem.FindChild("Label1").GetComponent<UILabel>().text = rewardInfo[2];

				mRewardItem.gameObject.SetActive(true);
			}
			else
			{
				mRewardItem.gameObject.SetActive(false);
			}
		}

		// The record may be null when the user has no progress on this reward. SetRewardBtn treats
		// null as not reached.
		Sys_User_Activity mTempUser = RoleData.roleInfo.Sys_User_Activitys.Find(c => c.sar_id == mReward.sar_id);
		SetRewardBtn(mTempUser, mItemUI.FindChild("Btn0"), new EventDelegate(ClickScItemBtn));
	}

	/// <summary>
	/// Draws a recharge reward row. The layout, reward parsing and button handling are the same as
	/// for cumulative consume; only the click handler differs.
	/// </summary>
	private void SetSrRewardItemUI(Sys_Activity_Reward mReward, Transform mItemUI)
	{
		string[] complete = mReward.sar_complete.Split(',');
		mItemUI.FindChild("Label0").GetComponent<UILabel>().text = mReward.sar_desc;
		string[] rewardArray = mReward.sar_reward.Split(';');

		for (int i = 0; i < 3; i++)
		{
			Transform mRewardItem = mItemUI.FindChild("Item" + i);

			if (i < rewardArray.Length)
			{
				UISprite bg = mRewardItem.FindChild("Sprite0").GetComponent<UISprite>();
				UISprite icon = mRewardItem.FindChild("Sprite1").GetComponent<UISprite>();

				string[] rewardInfo = rewardArray[i].Split(',');

				//baby
				if (int.Parse(rewardInfo[1]) == (int)ShareModel.GameItemType.Baby)
				{
					Base_Baby tempBaby = BaseDatas.Base_Babys.Find(c => c.bb_id == int.Parse(rewardInfo[0]));

					Item.ShowItem(tempBaby, icon, bg);
					icon.width = 66;
					icon.height = 66;
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = Item.GetQualityColor(tempBaby.bb_quality) + tempBaby.bb_name;
				}
				//money
				else if (int.Parse(rewardInfo[1]) == (int)ShareModel.DataType.Coin)
				{
					icon.atlas = Resources.Load("Atlas/Common/UI/UI_1") as UIAtlas;
					icon.spriteName = "money";
					icon.MakePixelPerfect();

					Item.ShowItemQualityBG(10501, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = "贝里";
				}
				//gold
				else if (int.Parse(rewardInfo[1]) == (int)ShareModel.DataType.Gold)
				{
					icon.atlas = Resources.Load("Atlas/Common/UI/UI_1") as UIAtlas;
					icon.spriteName = "gold";
					icon.MakePixelPerfect();

					Item.ShowItemQualityBG(10501, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = "宝石";
				}
				//item
				else if (int.Parse(rewardInfo[1]) == (int)ShareModel.GameItemType.Item)
				{
					Base_Item tempItem = BaseDatas.Base_Items.Find(c => c.bi_id == int.Parse(rewardInfo[0]));

					Item.ShowItem(tempItem, icon, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = Item.GetQualityColor(tempItem.bi_quality) + tempItem.bi_name;
				}
				//equipment
				else
				{
					Base_Equipment tempEquip = BaseDatas.Base_Equipments.Find(c => c.be_id == int.Parse(rewardInfo[0]));

					Item.ShowItem(tempEquip, icon, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = Item.GetQualityColor(tempEquip.be_quality) + tempEquip.be_name;
				}

				mRewardItem.FindChild("Label1").GetComponent<UILabel>().text = rewardInfo[2];

				mRewardItem.gameObject.SetActive(true);
			}
			else
			{
				mRewardItem.gameObject.SetActive(false);
			}
		}

		Sys_User_Activity mTempUser = RoleData.roleInfo.Sys_User_Activitys.Find(c => c.sar_id == mReward.sar_id);
		SetRewardBtn(mTempUser, mItemUI.FindChild("Btn0"), new EventDelegate(ClickSrItemBtn));
	}

	/// <summary>
	/// Draws a store row. Its items come from sas_items, in the same triple format as sar_reward.
	/// </summary>
	private void SetActStoreItemUI(Sys_Activity_Store mStore, Transform mItemUI)
	{
		mItemUI.FindChild("Label0").GetComponent<UILabel>().text = mStore.sas_name;
		string[] rewardArray = mStore.sas_items.Split(';');

		for (int i = 0; i < 3; i++)
		{
			Transform mRewardItem = mItemUI.FindChild("Item" + i);

			if (i < rewardArray.Length)
			{
				UISprite bg = mRewardItem.FindChild("Sprite0").GetComponent<UISprite>();
				UISprite icon = mRewardItem.FindChild("Sprite1").GetComponent<UISprite>();

				string[] rewardInfo = rewardArray[i].Split(',');

				//baby
				if (int.Parse(rewardInfo[1]) == (int)ShareModel.GameItemType.Baby)
				{
					Base_Baby tempBaby = BaseDatas.Base_Babys.Find(c => c.bb_id == int.Parse(rewardInfo[0]));

					Item.ShowItem(tempBaby, icon, bg);
					icon.width = 66;
					icon.height = 66;
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = Item.GetQualityColor(tempBaby.bb_quality) + tempBaby.bb_name;
				}
				//money
				else if (int.Parse(rewardInfo[1]) == (int)ShareModel.DataType.Coin)
				{
					icon.atlas = Resources.Load("Atlas/Common/UI/UI_1") as UIAtlas;
					icon.spriteName = "money";
					icon.MakePixelPerfect();

					Item.ShowItemQualityBG(10501, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = "贝里";
				}
				//gold
				else if (int.Parse(rewardInfo[1]) == (int)ShareModel.DataType.Gold)
				{
					icon.atlas = Resources.Load("Atlas/Common/UI/UI_1") as UIAtlas;
					icon.spriteName = "gold";
					icon.MakePixelPerfect();

					Item.ShowItemQualityBG(10501, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = "宝石";
				}
				//item
				else if (int.Parse(rewardInfo[1]) == (int)ShareModel.GameItemType.Item)
				{
					Base_Item tempItem = BaseDatas.Base_Items.Find(c => c.bi_id == int.Parse(rewardInfo[0]));

					Item.ShowItem(tempItem, icon, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = Item.GetQualityColor(tempItem.bi_quality) + tempItem.bi_name;
				}
				//equipment
				else
				{
					Base_Equipment tempEquip = BaseDatas.Base_Equipments.Find(c => c.be_id == int.Parse(rewardInfo[0]));

					Item.ShowItem(tempEquip, icon, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = Item.GetQualityColor(tempEquip.be_quality) + tempEquip.be_name;
				}

				mRewardItem.FindChild("Label1").GetComponent<UILabel>().text = rewardInfo[2];

				mRewardItem.gameObject.SetActive(true);
			}
			else
			{
				mRewardItem.gameObject.SetActive(false);
			}
		}

		// Every store item needs a matching record in sysUserActivityStoreList, because mUserStore
		// is dereferenced below without a check.
		Sys_User_Activity_Store mUserStore = sysUserActivityStoreList.Find(c => c.sas_id == mStore.sas_id);

		// Remaining server-wide stock is clamped at zero. For example, a limit of 100 with 103
		// sold shows 0.
		mItemUI.FindChild("Label2").GetComponent<UILabel>().text = Mathf.Max(0, mStore.sas_limit_server_count - mUserStore.suas_server_num).ToString();
		// Shows the user's purchases against the per-user limit. For example, 2 bought of 5 reads
		// 购买次数: 2/5.
		mItemUI.FindChild("Go0/Label0").GetComponent<UILabel>().text = "购买次数: " + mUserStore.suas_num + "/" + mStore.sas_limit_per_user_count;
		mItemUI.FindChild("Go0/Label1").GetComponent<UILabel>().text = mStore.sas_price.ToString();

		UIButton itemButton = mItemUI.FindChild("Btn0").GetComponent<UIButton>();

		// The button is disabled if the VIP level is too low, the server stock is used up, or the
		// per-user limit is reached. For example, a per-user limit of 5 with 5 bought disables it.
		// Both branches clear onClick, so a reused row never keeps an old handler.
		if (mStore.sas_vip_limit > RoleData.roleInfo.Sys_User.su_vip
			|| mStore.sas_limit_server_count <= mUserStore.suas_server_num
			|| mStore.sas_limit_per_user_count <= mUserStore.suas_num)
		{
			itemButton.isEnabled = false;
			itemButton.onClick.Clear();
		}
		else
		{
			itemButton.isEnabled = true;
			itemButton.onClick.Clear();
			itemButton.onClick.Add(new EventDelegate(BuyActivityItem));
		}
	}

	private void SetIpRewardItemUI(Sys_Activity_Reward mReward, Transform mItemUI,bool isFirst)
	{
		// Rows other than the first show the last two fields of sar_complete. For "a,b,c", Label3
		// gets c and Label4 gets b, so the string needs at least two fields.
		if (!isFirst)
		{
			string[] complete = mReward.sar_complete.Split(',');
			mItemUI.FindChild("Label3").GetComponent<UILabel>().text = complete[complete.Length - 1];
			mItemUI.FindChild("Label4").GetComponent<UILabel>().text = complete[complete.Length - 2];
		}
	
		string[] rewardArray = mReward.sar_reward.Split(';');

		for (int i = 0; i < 3; i++)
		{
			Transform mRewardItem = mItemUI.FindChild("Item" + i);

			if (i < rewardArray.Length)
			{
				string[] rewardInfo = rewardArray[i].Split(',');
				UISprite bg = mRewardItem.FindChild("Sprite0").GetComponent<UISprite>();
				UISprite icon = mRewardItem.FindChild("Sprite1").GetComponent<UISprite>();

				//baby
				if (int.Parse(rewardInfo[1]) == (int)ShareModel.GameItemType.Baby)
				{
					Base_Baby tempBaby = BaseDatas.Base_Babys.Find(c => c.bb_id == int.Parse(rewardInfo[0]));

					Item.ShowItem(tempBaby, icon, bg);
					icon.width = 66;
					icon.height = 66;
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = Item.GetQualityColor(tempBaby.bb_quality) + tempBaby.bb_name;
				}
				//money
				else if (int.Parse(rewardInfo[1]) == (int)ShareModel.DataType.Coin)
				{
					icon.atlas = Resources.Load("Atlas/Common/UI/UI_1") as UIAtlas;
					icon.spriteName = "money";
					icon.MakePixelPerfect();

					Item.ShowItemQualityBG(10501, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = "贝里";
				}
				//gold
				else if (int.Parse(rewardInfo[1]) == (int)ShareModel.DataType.Gold)
				{
					icon.atlas = Resources.Load("Atlas/Common/UI/UI_1") as UIAtlas;
					icon.spriteName = "gold";
					icon.MakePixelPerfect();

					Item.ShowItemQualityBG(10501, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = "宝石";
				}
				//item
				else if (int.Parse(rewardInfo[1]) == (int)ShareModel.GameItemType.Item)
				{
					Base_Item tempItem = BaseDatas.Base_Items.Find(c => c.bi_id == int.Parse(rewardInfo[0]));

					Item.ShowItem(tempItem, icon, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = Item.GetQualityColor(tempItem.bi_quality) + tempItem.bi_name;
				}
				//equipment
				else
				{
					Base_Equipment tempEquip = BaseDatas.Base_Equipments.Find(c => c.be_id == int.Parse(rewardInfo[0]));
					Item.ShowItem(tempEquip, icon, bg);
					mRewardItem.FindChild("Label0").GetComponent<UILabel>().text = Item.GetQualityColor(tempEquip.be_quality) + tempEquip.be_name;
				}

				mRewardItem.FindChild("Label1").GetComponent<UILabel>().text = rewardInfo[2];
				mRewardItem.gameObject.SetActive(true);
			}
			else
			{
				mRewardItem.gameObject.SetActive(false);
			}
		}

		Sys_User_Activity mTempUser = RoleData.roleInfo.Sys_User_Activitys.Find(c => c.sar_id == mReward.sar_id);

		// The first row's button claims the reward when it is finished but not claimed. It is
		// disabled once claimed. Otherwise it opens the invite-code dialog. Spacing and font size
		// are set in every branch because the same label switches between texts of different
		// lengths.
		if (isFirst)
		{
			UIButton mButton = mItemUI.FindChild("Btn0").GetComponent<UIButton>();
			UILabel mButtonLabel = mItemUI.FindChild("Btn0/Label").GetComponent<UILabel>();
			mButton.onClick.Clear();

			if (mTempUser != null && mTempUser.sua_is_over == (sbyte)ShareModel.YesOrNo.Yes)
			{
				if (mTempUser.sua_is_get_reward == (sbyte)ShareModel.YesOrNo.Yes)
				{
					mButton.isEnabled = false;
					mButtonLabel.spacingX = 5;
					mButtonLabel.fontSize = 24;
					mButtonLabel.text = "已领取";
				}
				else
				{
					mButton.onClick.Add(new EventDelegate(ClickIpItemBtn));
					mButton.isEnabled = true;
					mButtonLabel.spacingX = 5;
					mButtonLabel.fontSize = 24;
					mButtonLabel.text = "领取";
				}
			}
			else
			{
				mButton.onClick.Add(new EventDelegate(ClickOpenCodeBtn));
					mButton.isEnabled = true;
					mButtonLabel.spacingX = -1;
					mButtonLabel.fontSize = 20;
					mButtonLabel.text = "输入邀请码";
			}
		}
		else
		{
			// Rows other than the first use the common three-state button and never offer code
			// entry.
			SetRewardBtn(mTempUser, mItemUI.FindChild("Btn0"), new EventDelegate(ClickIpItemBtn));
		}
	}

	/// <summary>
	/// Picks the reward whose last sar_complete field is largest. The first reward is always taken
	/// as the seed, and ties keep the earlier one. For thresholds 100, 500 and 300, the reward at
	/// 500 wins, and its user record's progress is shown. This needs at least one reward and a user
	/// record for the winner.
	/// </summary>
	private void SetSumConsumeLabel(List<Sys_Activity_Reward> mRewardList, UILabel mLabel)
	{
		int maxSumNumber = 0;
		Sys_Activity_Reward maxReward = null;

		foreach (var item in mRewardList)
		{
			string[] complete = item.sar_complete.Split(',');

			if (maxReward == null || int.Parse(complete[complete.Length - 1]) > maxSumNumber)
			{
				maxReward = item;
				maxSumNumber = int.Parse(complete[complete.Length - 1]);
			}
		}

		Sys_User_Activity mReward = RoleData.roleInfo.Sys_User_Activitys.Find(c => c.sar_id == maxReward.sar_id);
		mLabel.text = mReward.sua_progress.ToString();
	}

	/// <summary>
	/// The handler is attached in every state, but only the finished-and-unclaimed state enables
	/// the button. A null or unfinished record shows 未达成, and a claimed reward shows 已领取.
	/// </summary>
	private void SetRewardBtn(Sys_User_Activity mUserReward, Transform mBtnUI, EventDelegate mBtnEvent)
	{
		UIButton mButton = mBtnUI.GetComponent<UIButton>();
		UILabel mButtonLabel = mBtnUI.FindChild("Label").GetComponent<UILabel>();
		mButton.onClick.Clear();
		mButton.onClick.Add(mBtnEvent);

		if (mUserReward != null && mUserReward.sua_is_over == (sbyte)ShareModel.YesOrNo.Yes)
		{
			if (mUserReward.sua_is_get_reward == (sbyte)ShareModel.YesOrNo.Yes)
			{
				mButton.isEnabled = false;
				mButtonLabel.text = "已领取";
			}
			else
			{
				mButton.isEnabled = true;
				mButtonLabel.text = "领取";
			}
		}
		else
		{
			mButton.isEnabled = false;
			mButtonLabel.text = "未达成";
		}
	}
	#endregion

	#region 软按钮
	/// <summary>
	/// 回到主界面
	/// </summary>
	public void BackMainUI()
	{
		// Hides every detail page and shows the list again. gos[5] and gos[6] are left as they
		// are. Hints are refreshed because claims made on a detail page may have cleared them.
		gos[0].SetActive(true);
		gos[1].SetActive(false);
		gos[2].SetActive(false);
		gos[3].SetActive(false);
		gos[4].SetActive(false);
		gos[7].SetActive(false);

		RefreshActHint();
	}

	/// <summary>
	/// 下一个活动界面
	/// </summary>
	public void OpenNextUI()
	{
		// Wraps to the first activity. With 4 activities, current 3 becomes 0.
		if (current < sysActList.Count - 1)
		{
			current++;
		}
		else
		{
			current = 0;
		}

		OpenActivityUI(sysActList[current]);
	}

	/// <summary>
	/// 领取活动奖励
	/// </summary>
	public void ClickScItemBtn()
	{
		// The button's parent is the row, so the row's index selects the matching entry in
		// scRewardList. Buttons are enabled only when a user record exists, so the lookup below
		// finds the record id to send.
		int index = scRewardItemList.FindIndex(c => c == UIButton.current.transform.parent);
		Sys_User_Activity mReward = RoleData.roleInfo.Sys_User_Activitys.Find(c => c.sar_id == scRewardList[index].sar_id);

		CommonMethod.SendMsg(ServerCommand.GetActivityReward, new object[] { mReward.sua_id });
	}

	public void ClickSrItemBtn()
	{
		int index = srRewardItemList.FindIndex(c => c == UIButton.current.transform.parent);
		Sys_User_Activity mReward = RoleData.roleInfo.Sys_User_Activitys.Find(c => c.sar_id == srRewardList[index].sar_id);

		CommonMethod.SendMsg(ServerCommand.GetActivityReward, new object[] { mReward.sua_id });
	}

	public void ClickIpItemBtn()
	{
		int index = ipRewardItemList.FindIndex(c => c == UIButton.current.transform.parent);
		Sys_User_Activity mReward = RoleData.roleInfo.Sys_User_Activitys.Find(c => c.sar_id == ipRewardList[index].sar_id);

		CommonMethod.SendMsg(ServerCommand.GetActivityReward, new object[] { mReward.sua_id });
	}

	/// <summary>
	/// Opens the invite-code dialog; InputInviteCode closes it after a successful reply.
	/// </summary>
	public void ClickOpenCodeBtn()
	{
		gos[5].SetActive(true);
	}

	public void ClickCloseCodeBtn()
	{
		gos[5].SetActive(false);
	}

	public void ClickSendCodeBtn()
	{
		// Sends the typed code without checking it. The result arrives in InputInviteCode.
		CommonMethod.SendMsg(ServerCommand.InputInviteCode, new object[] { input.value });
	}

	/// <summary>
	/// 退出界面
	/// </summary>
	public void CloseActivityUI()
	{
        // Notifies GameManager before deactivating the panel; reopening it runs OnEnable again.
        GameManager.mInstance.FirstEnterGame();
        gameObject.SetActive(false);
	}

	public void BuyActivityItem()
	{
		int index = actStoreItemList.FindIndex(c => c == UIButton.current.transform.parent);

		// Sends the purchase only when HaveEnoughMoney returns true for the item's price type and
		// price; otherwise no request is sent.
		if (CommonMethod.HaveEnoughMoney(actStoreList[index].sas_price_type, actStoreList[index].sas_price))
		{
			CommonMethod.SendMsg(ServerCommand.BuyActivityStoreItem, new object[] { actStoreList[index].sas_id });
		}
	}
	#endregion

	#region 服务端
	/// <summary>
	/// Replaces the matching user record in RoleData with the server's updated copy, then redraws
	/// the current page so the row's button shows the claimed state. The list hints refresh later,
	/// in BackMainUI or OnEnable.
	/// </summary>
	[CommandID((int)ServerCommand.GetActivityReward), MethodType(MethodTypeEnum.RspSuccess)]
	public void GetActivityReward(Sys_User_Activity mSysUserActivity)
	{
		int index = RoleData.roleInfo.Sys_User_Activitys.FindIndex(c => c.sua_id == mSysUserActivity.sua_id);
		RoleData.roleInfo.Sys_User_Activitys[index] = mSysUserActivity;

		RefreshActivityUI();
	}

	[CommandID((int)ServerCommand.InputInviteCode), MethodType(MethodTypeEnum.RspSuccess)]
	public void InputInviteCode(bool mSuccess)
	{
		// On failure, the dialog stays open so the player can retry.
		if (mSuccess)
		{
			gos[5].SetActive(false);
		}
	}

	/// <summary>
	/// Reply to the record request sent from OpenActivityUI. The store page is drawn only here,
	/// after the per-user records arrive. SetActStoreItemUI looks up these records, so the store
	/// cannot be drawn before them. A null list leaves the previous page showing.
	/// </summary>
	[CommandID((int)ServerCommand.GetActivityStoreRecord), MethodType(MethodTypeEnum.RspSuccess)]
	public void GetActivityStoreRecord(List<Sys_User_Activity_Store> mSysUserActivityStoreList)
	{
		if (mSysUserActivityStoreList != null)
		{
			sysUserActivityStoreList = mSysUserActivityStoreList;
			// Draws sysActList[current], so the reply applies to whichever activity is current
			// when it arrives.
			OpenActivityStore(sysActList[current]);
		}
	}

	[CommandID((int)ServerCommand.BuyActivityStoreItem), MethodType(MethodTypeEnum.RspSuccess)]
	public void BuyActivityStoreItem(Sys_User_Activity_Store mSysUserActivityStore)
	{
		// Swaps in the server's updated record and redraws the store, so stock, purchase count and
		// button state reflect the purchase. A reply whose id is not in the list is ignored.
		int index = sysUserActivityStoreList.FindIndex(c => c.suas_id == mSysUserActivityStore.suas_id);

		if(index>=0)
		{
			sysUserActivityStoreList[index] = mSysUserActivityStore;
			OpenActivityStore(sysActList[current]);
		}
	}
	#endregion
}
