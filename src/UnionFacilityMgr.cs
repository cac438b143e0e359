/*
 * Drives the union facility panel, whose three tabs sit in gos: index 0 is incense offering, 1 the
 * union store and 2 donation. Open methods fill a tab from the cached union in
 * UnionInfoMgr.Instance, the role data and the base data tables, then show that tab and hide the
 * others. Button handlers check the player's choice and send a request through
 * CommonMethod.SendMsg. The store tab pages the player's union-store entries ten at a time,
 * keeping storePage and storeMaxPage between calls. The OnSubmit handlers clean the donation
 * fields, and ClickDonateCoin and ClickDonateGold then check them against the remaining allowance.
 */
using UnityEngine;
using System;
using Client;
using GameServer.IService;
using GameServer.Model;
using GameServer.BaseModel;
using GameServer.ShareModel;
using System.Collections.Generic;

public class UnionFacilityMgr : MonoBehaviour {

	/// <summary>
	/// Tab roots: 0 incense, 1 store, 2 donation.
	/// </summary>
	public GameObject[] gos;
	/// <summary>
	/// Label slots by index: 0 to 2 union level, wealth and upgrade need; 3 incense log; 4 to 6
	/// donation allowances and a base data text; 7 page counter; 8 the member's wealth.
	/// </summary>
	public UILabel[] labels;
	/// <summary>
	/// Store rows; rows beyond the current page's entries are hidden.
	/// </summary>
	public List<Transform> storeItems;
	/// <summary>
	/// Inputs by index: 0 coin donation, 1 gold donation, 2 page jump.
	/// </summary>
	public UIInput[] inputs;
	/// <summary>
	/// After a refresh this holds only the current page's entries, so ClickBuyBtn can index it by
	/// row.
	/// </summary>
	private List<Sys_User_Item_Store> storeItemInfo;
	private int storeMaxPage;
	private int storePage;
	/// <summary>
	/// Last accepted coin amount, written back into the field when a new entry is refused.
	/// </summary>
	private string donateCoinStr;
	private string donateGoldStr;

	//刷新上香UI
	public void RefreshIncenseUI(Sys_Union mSysUnion){
		Base_Union_Level baseUnionLevel = Client.GameBaseData.BaseDatas.Base_Union_Levels.Find (c=> c.bul_id == mSysUnion.bul_id);
		labels [0].text = "Lv"+baseUnionLevel.bul_level;  
		labels [1].text = mSysUnion.su_weath.ToString();  
		labels [2].text = baseUnionLevel.bul_upgrad_need_weath.ToString();  
		// Only the first three incense rows are filled, matching Item0 to Item2 and ClickIncense0
		// to ClickIncense2.
		for(int i = 0; i < 3; i++){
			Base_Union_Incense mBaseUnionIncense = Client.GameBaseData.BaseDatas.Base_Union_Incenses[i];
			Transform mItemsTransform = transform.FindChild ("Go0/Items/Item"+i);  
			mItemsTransform.FindChild("Label2").GetComponent<UILabel>().text = mBaseUnionIncense.bui_price.ToString();  
			mItemsTransform.FindChild("Label4").GetComponent<UILabel>().text = mBaseUnionIncense.bui_get_weath.ToString();  
			mItemsTransform.FindChild("Label5").GetComponent<UILabel>().text = mBaseUnionIncense.bui_get_reputation.ToString();  
		}
	}
	//刷新上香记录UI
	public void RefreshUnionIncenseLog(List<Sys_Union_Incense> mUnionIncenseLog){
		// Turns true if any log entry is by this player and timed today or later.
		bool isIncense = false;
		// Cleared first because the loop appends one line per entry; an empty log leaves it empty
		// and all three buttons enabled.
		labels [3].text = string.Empty;
		foreach (Sys_Union_Incense incense in mUnionIncenseLog) {
			Base_Union_Incense mBaseUnionIncense = Client.GameBaseData.BaseDatas.Base_Union_Incenses.Find (c=> c.bui_id == incense.bui_id);
			labels [3].text += incense.su_name+" 贡献了 [d9ff3c]"+mBaseUnionIncense.bui_get_weath+"[-] 贡献值\n"; 
			// DateTime.Today is local midnight, so an offering made earlier today counts and one
			// from yesterday does not.
			if (incense.su_user_id == GameRoleData.RoleData.roleInfo.Sys_User.su_user_id && incense.sui_time>=DateTime.Today) {
				isIncense = true;
			}
		}
		transform.FindChild("Go0/Items/Item0/Btn0").GetComponent<UIButton>().isEnabled = !isIncense;
		transform.FindChild("Go0/Items/Item1/Btn0").GetComponent<UIButton>().isEnabled = !isIncense;
		transform.FindChild("Go0/Items/Item2/Btn0").GetComponent<UIButton>().isEnabled = !isIncense;
	}

	//刷新联盟热卖UI
	public void RefreshUnionStoreUI(){
		// FindAll builds a new list on every refresh, so the GetRange below never shrinks the role
		// data.
		storeItemInfo = GameRoleData.RoleData.roleInfo.Sys_User_Item_Stores.FindAll(c=>c.bs_id == (int)Store.UnionStore);
		// Integer division gives the zero-based index of the last page: 25 items give 2, shown as
		// page 3; 20 items give 1, and no items give 0.
		storeMaxPage = (storeItemInfo.Count - 1) / 10;
		// Sorted before paging, so the order holds across pages.
		storeItemInfo.Sort ((a,b) => a.bis_id.CompareTo (b.bis_id));
		// Takes up to ten entries starting at storePage*10; with 25 entries, page index 2 gives
		// GetRange(20, 5).
		storeItemInfo = storeItemInfo.GetRange (storePage*10,Mathf.Min(10,storeItemInfo.Count-storePage*10));
		// Shown one-based: page index 2 of last index 2 reads 3/3.
		labels [7].text = (storePage + 1) + "/" + (storeMaxPage + 1);
		labels [8].text = GameRoleData.RoleData.roleInfo.Sys_User_Union.suu_weath.ToString ();  
		for (int i = 0; i < storeItems.Count; i++) {
			if (i < storeItemInfo.Count && storeItemInfo[i] != null) {
				storeItems [i].gameObject.SetActive (true);
				Base_Item_Store baseItemStore = Client.GameBaseData.BaseDatas.Base_Item_Stores.Find (c => c.bis_id == storeItemInfo [i].bis_id);
				Base_Item baseItem = Client.GameBaseData.BaseDatas.Base_Items.Find (c => c.bi_id == baseItemStore.bis_item_id);
				UISprite itemZhezhao = storeItems [i].FindChild ("Sprite1").GetComponent<UISprite> ();
				UISprite itemSprite = storeItems [i].FindChild ("Sprite2").GetComponent<UISprite> ();
				Item.ShowItem (baseItem, itemSprite, itemZhezhao);
				storeItems [i].FindChild ("Label0").GetComponent<UILabel> ().text = Item.GetQualityColor (baseItem.bi_quality) + baseItem.bi_name;
				storeItems [i].FindChild ("Label3").GetComponent<UILabel> ().text = storeItemInfo [i].suis_price.ToString ();
				storeItems [i].FindChild ("Label4").GetComponent<UILabel> ().text = "联盟等级" + baseItemStore.bis_level_lower_limit;
				storeItems [i].FindChild ("Label5").GetComponent<UILabel> ().text = baseItemStore.bis_item_num.ToString ();
				// Shows remaining purchases: a limit of 5 with 2 bought reads (3/5).
				storeItems [i].FindChild ("Label1").GetComponent<UILabel> ().text = "(" + (baseItemStore.bis_limit_count - storeItemInfo [i].suis_buy_count) + "/" + baseItemStore.bis_limit_count + ")";
				Base_Union_Level baseUnionLevel = Client.GameBaseData.BaseDatas.Base_Union_Levels.Find(c=>c.bul_id == UnionInfoMgr.Instance.sysUnion.bul_id);
				// Buy is enabled only when suis_buy_count is positive and the union's level
				// reaches the item's minimum level.
				if (storeItemInfo [i].suis_buy_count > 0 && baseUnionLevel.bul_level>=baseItemStore.bis_level_lower_limit) {
					storeItems [i].FindChild ("Btn0").GetComponent<UIButton> ().isEnabled = true;
				} else {
					storeItems [i].FindChild ("Btn0").GetComponent<UIButton> ().isEnabled = false;
				}
			} else {
				storeItems [i].gameObject.SetActive (false);
			}
		}
	}

	//刷新捐献UI
	public void RefreshUnionDonateUI(){
		// Remaining allowance is the level's cap minus what the player has donated; a cap of 50000
		// with 20000 donated shows 30000, formatted by SwapNum.
		Base_Union_Level baseUnionLevel = Client.GameBaseData.BaseDatas.Base_Union_Levels.Find(c=>c.bul_id == UnionInfoMgr.Instance.sysUnion.bul_id);
		int coinLastNum = baseUnionLevel.bul_donate_coin - GameRoleData.RoleData.roleInfo.Sys_User_Union.suu_donate_coin;
		int goldLastNum = baseUnionLevel.bul_donate_gold - GameRoleData.RoleData.roleInfo.Sys_User_Union.suu_donate_gold;
		labels [4].text = "今日还能捐献"+CommonMethod.SwapNum(coinLastNum)+"贝里"; 
		labels [5].text = "今日还能捐献"+CommonMethod.SwapNum(goldLastNum)+"宝石"; 
		labels [6].text = Client.GameBaseData.BaseDatas.Base_Datas.Find (c => c.bd_id == 100107).bd_str_value; 
	}

	//开启上香界面
	public void OpenIncenseUI(){
		// The log request goes out first, but the incense labels are filled at once from the
		// cached union; the log text changes only when RefreshUnionIncenseLog runs.
		CommonMethod.SendMsg (ServerCommand.GetSysUnionIncense, new object[0], true);
		RefreshIncenseUI (UnionInfoMgr.Instance.sysUnion);
		gos [0].SetActive (true);
		gos [1].SetActive (false);
		gos [2].SetActive (false);
		gameObject.SetActive (true);
	}
	//开启捐献界面
	public void OpenUnionDonateUI(){
		RefreshUnionDonateUI ();
		gos [0].SetActive (false);
		gos [1].SetActive (false);
		gos [2].SetActive (true);
		gameObject.SetActive (true);
	}
	//关闭设施界面
	public void CloseFacilityUI(){
		// Closing only sends EnterUnion; nothing here hides the panel.
		CommonMethod.SendMsg (ServerCommand.EnterUnion, new object[0], true);
	}
	
	//开启联盟热卖界面
	public void OpenUnionStoreUI(){
		// The store is built only on the first open; later opens show the page left from before
		// until a page button or jump refreshes it.
		if (storeItemInfo == null) {
			RefreshUnionStoreUI ();
		}
		gos [0].SetActive (false);
		gos [1].SetActive (true);
		gos [2].SetActive (false);
		gameObject.SetActive (true);
	}
	public void ClickIncense0(){
		// Sends the bui_id of row 0 of the incense table; ClickIncense1 and ClickIncense2 do the
		// same with rows 1 and 2.
		CommonMethod.SendMsg (ServerCommand.UnionIncense, new object[]{Client.GameBaseData.BaseDatas.Base_Union_Incenses [0].bui_id}, true);
	}
	public void ClickIncense1(){
		CommonMethod.SendMsg (ServerCommand.UnionIncense, new object[]{Client.GameBaseData.BaseDatas.Base_Union_Incenses [1].bui_id}, true);
	}
	public void ClickIncense2(){
		CommonMethod.SendMsg (ServerCommand.UnionIncense, new object[]{Client.GameBaseData.BaseDatas.Base_Union_Incenses [2].bui_id}, true);
	}
	public void ClickBtnSkip(){
		int page;
		// Accepts one-based pages from 1 to storeMaxPage+1, so 1 to 3 with 25 entries; anything
		// else restores the field to the current page and shows a message.
		if (int.TryParse (inputs[2].value,out page) && page>0 && page <= storeMaxPage+1) {
			storePage = page - 1; 
			RefreshUnionStoreUI ();
		} else {
			inputs[2].value = (storePage+1).ToString(); 
			WindowsManager.ShowMessage.Show("输入页数不合法!");
		}
	}
	public void ClickBtnLastPage(){
		if (storePage <= 0) {
			WindowsManager.ShowMessage.Show("已到达第一页!");
		} else {
			storePage--;
			RefreshUnionStoreUI ();
		}
	}
	public void ClickBtnNextPage(){
		// Stops at the last zero-based page index computed by the previous refresh.
		if (storePage == storeMaxPage) {
			WindowsManager.ShowMessage.Show("已到达最后一页!");
		} else {
			storePage++;
			RefreshUnionStoreUI ();
		}
	}
	public void OnSubmit0(){
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		char ch; 
		string str = UIInput.current.value;
		for (int i = 0; i < str.Length; i++)
		{ 
			ch = str[i]; 
			// Keeps only digits and drops leading zeros: the first kept digit must be 1 to 9,
			// later ones may be 0, so "0a1234" becomes "1234".
			if ((sb.Length == 0 && ch > '0' && ch <= '9') || (sb.Length > 0 && ch >= '0' && ch <= '9'))
			{ 
				sb.Insert(sb.Length,ch); 
			} 
		} 
		// With more than three digits the last three are forced to zero, rounding down to a
		// multiple of 1000, so "1234" becomes "1000"; three digits or fewer restore the last
		// accepted amount.
		if (sb.Length > 3) { 
			sb[sb.Length - 1] = '0'; 
			sb[sb.Length-2] = '0';
			sb[sb.Length-3] = '0';
			donateCoinStr = sb.ToString(); 
			UIInput.current.value = donateCoinStr;
		}
		else {
			UIInput.current.value = donateCoinStr;
			WindowsManager.ShowMessage.Show("捐献金币不能低于1000");
		}
	}
	public void OnSubmit1(){
		System.Text.StringBuilder sb = new System.Text.StringBuilder (); 
		char ch; 
		string str = UIInput.current.value;
		for (int i = 0; i < str.Length; i++)
		{ 
			ch = str[i]; 
			if ((sb.Length == 0 && ch > '0' && ch <= '9') || (sb.Length > 0 && ch >= '0' && ch <= '9'))
			{ 
				sb.Insert(sb.Length,ch); 
			} 
		}  
		// Gold is cleaned the same way but not rounded, and the result is stored even when empty.
		donateGoldStr = sb.ToString(); 
		UIInput.current.value = donateGoldStr;
	}

	public void ClickDonateCoin(){
		string donateValue = inputs [0].value;
		// This repeats the input rule from OnSubmit0 because the field may be sent without
		// submitting; a value that is not a positive int is refused as well.
		int num;
		// Needs at least four characters ending in "000" that parse to a positive int: "25000"
		// passes, while "2500" fails the length test.
		if (donateValue.Length > 3 && donateValue [donateValue.Length - 1] == '0' && donateValue [donateValue.Length - 2] == '0' && donateValue [donateValue.Length - 3] == '0' && int.TryParse (donateValue, out num) && num > 0) {
			Base_Union_Level b_union_level = Client.GameBaseData.BaseDatas.Base_Union_Levels.Find (c=>c.bul_id == UnionInfoMgr.Instance.sysUnion.bul_id);
			int coin_last_num = b_union_level.bul_donate_coin - GameRoleData.RoleData.roleInfo.Sys_User_Union.suu_donate_coin;
			// The amount may not exceed the remaining allowance, the level's cap minus what has
			// already been donated.
			if (num > coin_last_num) {
				WindowsManager.ShowMessage.Show ("今日捐献金币总金额不能超过上限");
			} else {
				// DataType.Coin tells the request which currency the amount is in; the gold path
				// sends DataType.Gold.
				CommonMethod.SendMsg (ServerCommand.UnionDonate, new object[]{DataType.Coin, num}, true);
			}
		}
		else {
			WindowsManager.ShowMessage.Show("捐献贝里必须为1000的倍数");
		}
	}

	public void ClickDonateGold(){
		string donateValue = inputs [1].value;
		// An empty, non-numeric, over-long or non-positive field is refused, as the coin field's is.
		int num;
		if (int.TryParse (donateValue, out num) && num > 0) {
			Base_Union_Level b_union_level = Client.GameBaseData.BaseDatas.Base_Union_Levels.Find (c=>c.bul_id == UnionInfoMgr.Instance.sysUnion.bul_id);
			int gold_last_num = b_union_level.bul_donate_gold - GameRoleData.RoleData.roleInfo.Sys_User_Union.suu_donate_gold;
			if (num > gold_last_num) {
				WindowsManager.ShowMessage.Show ("今日捐献宝石总金额不能超过上限");
			} else {
				CommonMethod.SendMsg (ServerCommand.UnionDonate, new object[]{DataType.Gold, num}, true);
			}
		}
		else {
			WindowsManager.ShowMessage.Show("捐献宝石不能低于1");
		}
	}

	public void ClickBuyBtn(){
		// The clicked button's parent is its row; rows are filled in order, so the row's index in
		// storeItems is also its index in the current page's storeItemInfo.
		int index = storeItems.FindIndex (c=>c == UIButton.current.transform.parent); 
		Base_Item_Store mBaseItemStore = Client.GameBaseData.BaseDatas.Base_Item_Stores.Find (c=>c.bis_id == storeItemInfo[index].bis_id);
		// The request is sent only when HaveEnoughMoney accepts the price type and price from the
		// base store row; otherwise nothing happens here.
		if(CommonMethod.HaveEnoughMoney(mBaseItemStore.bis_price_type,mBaseItemStore.bis_price)){
			CommonMethod.SendMsg(ServerCommand.BuyStoreItem, new object[]{storeItemInfo[index].suis_id}, true);
		}
	}
}
