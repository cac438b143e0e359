/*
 * Keeps one static registry of UI panels: each panel is built from a prefab (or looked up in the
 * scene) the first time its property is read, then cached. OpenWindow closes the tracked window,
 * stores the new type in WindowsType (which fires windowChange), and shows the new panel through
 * SetWindow. Both opening paths check a minimum player level from WindowsOpenLevel.
 * CheckNewPlayerGuide runs tutorial steps from NewPlayerGuide. It records finished steps in
 * PlayerPrefs under a key per server, user and step, and follows NextKey to the next step once a
 * step is done.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WindowsManager{
	/// <summary>
	/// Takes no arguments, so handlers learn the new window only by reading WindowsType.
	/// </summary>
	public delegate void WindowChange();

	/// <summary>
	/// Minimum player level per window type id; a type with no entry has no level limit. For
	/// example, GroupPanel needs 15, so a level 14 player is refused with a message.
	/// </summary>
	public static Dictionary<int,int> WindowsOpenLevel = new Dictionary<int, int> (){
		{Config.WindowsTypes.FightingPanel,10},
		{Config.WindowsTypes.UpanishadPanel,20},
		{Config.WindowsTypes.GroupPanel,15},
		{Config.WindowsTypes.HelpFightPanel,15}
	}; 

	/// <summary>
	/// Guide steps keyed by step id. showPopUp steps display GuideTitle and GuideContent; showArrow
	/// steps attach an arrow under the object at GuideArrowPath. NextKey names the step checked
	/// next once this one is finished: 303 leads to 10000, 401 to 10001 and 302 to 10002. The
	/// GuideModel instances are shared static objects, so the ArrowisCreated flag set on them lasts
	/// for the whole session.
	/// </summary>
	public static Dictionary<int,GuideModel> NewPlayerGuide = new Dictionary<int, GuideModel>(){
		{101,new GuideModel{Type = GuideType.showPopUp,
				GuideTitle = "熔炼说明",GuideContent = "当您的仓库快要装满的时候，请记得使用熔炼功能，它可以消耗低级的装备或船员，使其品质进行提示"}},

		{303,new GuideModel{Type = GuideType.showPopUp, 
				GuideTitle = "战斗说明",GuideContent = "战斗采用‘放置类’玩法，全程自动打怪升级，您只要在适当的时机调整挂机的地图即可获得更高的收益，操作流程为点击‘世界地图’后选择‘守关BOSS’胜利后即可前往更高级的地图，马上开始吧！",NextKey = 10000}},

		{104,new GuideModel{Type = GuideType.showPopUp, 
				GuideTitle = "决斗说明",GuideContent = "与其他玩家切磋竞技的地方，每次会刷新3名对手，您可以选择其中之一进行对战，胜利后得到竞技经验并以此值排名，名次越高得到的声望越多，可以在‘兑换’界面中兑换一些紧俏资源！"}},
		
		{401,new GuideModel{Type = GuideType.showArrow, 
				GuideArrowPath = "UI Root/WindowCamera/WorldMapPanel/CopyPanel/CopyList/Copy00/ItemBOSS/Icon", NextKey = 10001}},//第一个BOSS战引导动画
	
		{302,new GuideModel{Type = GuideType.showArrow, 
				GuideArrowPath = "UI Root/WindowCamera/MyBabyPanel/Background/Buttons/BtnFormation", NextKey = 10002}},//站位引导动画

		{10000,new GuideModel{Type = GuideType.showArrow, 
				GuideArrowPath = "UI Root/WindowCamera/VenturePanel/ButtonBottom/ButtonBattleMap"}},//第一次挂机提示引导动画

		{10001,new GuideModel{Type = GuideType.showPopUp, 
				GuideTitle = "战斗说明",GuideContent = "守关BOSS是考验队伍整体实力的台阶，打不过便无法前往更高级的挂机副本，想要打败他可不是一件简单的事，需要您细心为团队成员搭配装备、调整阵型站位方可过关，好了！第一场BOSS战即将开始，让我们拭目以待吧~"}},//第一次BOSS战
				
		{10002,new GuideModel{Type = GuideType.showPopUp, 
				GuideTitle = "布阵说明",GuideContent = "通过船长升级，可以解锁更多的阵位供船员们上阵，点击界面中的‘阵首、阵中、阵尾’按钮，选定要上阵的船员即可，拖动船员头像至其他位置，可以调整上阵船员的站位，快来试一下吧！"}}

	};

	/// <summary>
	/// Invoked only from the WindowsType setter, and only when the stored value actually changes.
	/// </summary>
	public static WindowChange windowChange;

	/// <summary>
	/// None means no window is currently tracked, so OpenWindow has nothing to close.
	/// </summary>
	private static WindowsType windowsType = WindowsType.None;

	public static WindowsType WindowsType{
		get{ return windowsType;}
		set{ 
			// Assigning the current value again is a no-op and raises no event.
			if(value != windowsType){
				windowsType = value;
				if(windowChange != null){
					windowChange ();
				}

			}
		}
	}

	/// <summary>
	/// Each panel property below follows the same pattern. It instantiates the prefab under UI
	/// Root/WindowCamera on first read and reuses it afterwards. Unity's overloaded null check also
	/// treats a destroyed GameObject as null, so a destroyed panel is rebuilt on the next read.
	/// </summary>
	private static GameObject smeltingPanel;
	public static GameObject SmeltingPanel{
		get{ 
			if(smeltingPanel == null){
				smeltingPanel = CommonMethod.CreatePrefab("Prefabs/SmeltingPanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return smeltingPanel;
		}
	}

	private static GameObject storePanel;
	public static GameObject StorePanel{
		get{ 
			if(storePanel == null){
				storePanel = CommonMethod.CreatePrefab("Prefabs/StorePanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return storePanel;
		}
	}

	private static GameObject getBabyPanel;
	public static GameObject GetBabyPanel{
		get{ 
			if(getBabyPanel == null){
				getBabyPanel = CommonMethod.CreatePrefab("Prefabs/GetBabyPanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return getBabyPanel;
		}
	}

	private static GameObject fightingPanel;
	public static GameObject FightingPanel{
		get{ 
			if(fightingPanel == null){
				fightingPanel = CommonMethod.CreatePrefab("Prefabs/FightingPanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return fightingPanel;
		}
	}

	private static GameObject upanishadPanel;
	public static GameObject UpanishadPanel{
		get{ 
			if(upanishadPanel == null){
				upanishadPanel = CommonMethod.CreatePrefab("Prefabs/UpanishadPanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return upanishadPanel;
		}
	}

	private static GameObject groupPanel;
	public static GameObject GroupPanel{
		get{ 
			if(groupPanel == null){
				groupPanel = CommonMethod.CreatePrefab("Prefabs/GroupPanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return groupPanel;
		}
	}

	private static GameObject payPanel;
	public static GameObject PayPanel{
		get{ 
			if(payPanel == null){
				payPanel = CommonMethod.CreatePrefab("Prefabs/PayPanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return payPanel;
		}
	}
	private static GameObject emailPanel;
	public static GameObject EmailPanel{
		get{ 
			if(emailPanel == null){
				emailPanel = CommonMethod.CreatePrefab("Prefabs/EmailPanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return emailPanel;
		}
	}
	private static GameObject activityPanel;
	public static GameObject ActivityPanel{
		get{ 
			if(activityPanel == null){
				activityPanel = CommonMethod.CreatePrefab("Prefabs/ActivityPanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return activityPanel;
		}
	}
	private static GameObject rewardPanel;
	public static GameObject RewardPanel{
		get{ 
			if(rewardPanel == null){
				rewardPanel = CommonMethod.CreatePrefab("Prefabs/RewardPanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return rewardPanel;
		}
	}
	private static GameObject rankPanel;
	public static GameObject RankPanel{
		get{ 
			if(rankPanel == null){
				rankPanel = CommonMethod.CreatePrefab("Prefabs/RankPanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return rankPanel;
		}
	}
	private static GameObject helpPanel;
	public static GameObject HelpPanel{
		get{ 
			if(helpPanel == null){
				helpPanel = CommonMethod.CreatePrefab("Prefabs/HelpPanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return helpPanel;
		}
	}
	private static GameObject homePanel;
	public static GameObject HomePanel{
		get{ 
			if(homePanel == null){
				// The home panel is found in the existing scene rather than instantiated; if no
				// object is found, the field stays null and the next read searches again.
				homePanel =GameObject.Find("UI Root/UICamera/UI/Home");
			}
			return homePanel;
		}
	}
	private static GameObject myBabyPanel;
	public static GameObject MyBabyPanel{
		get{ 
			if(myBabyPanel == null){
				myBabyPanel = CommonMethod.CreatePrefab("Prefabs/MyBabyPanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return myBabyPanel;
		}
	}
	private static GameObject venturePanel;
	public static GameObject VenturePanel{
		get{ 
			if(venturePanel == null){
				venturePanel = CommonMethod.CreatePrefab("Prefabs/VenturePanel","UI Root/WindowCamera",string.Empty).gameObject;
				// The venture panel is created off to x = -1000 and set active. From then on,
				// SetWindow shows or hides it only by moving it, never by toggling its active
				// state.
				venturePanel.transform.localPosition = new Vector3(-1000,
					venturePanel.transform.localPosition.y,
					venturePanel.transform.localPosition.z);
				venturePanel.SetActive(true);
			}
			return venturePanel;
		}
	}


	private static GameObject warehousePanel;
	public static GameObject WarehousePanel{
		get{ 
			if(warehousePanel == null){
				warehousePanel = CommonMethod.CreatePrefab("Prefabs/WarehousePanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return warehousePanel;
		}
	}

	private static GameObject helpFightPanel;
	public static GameObject HelpFightPanel{
		get{ 
			if(helpFightPanel == null){
				helpFightPanel = CommonMethod.CreatePrefab("Prefabs/HelpFightPanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return helpFightPanel;
		}
	}

	private static GameObject chatPanel;
	public static GameObject ChatPanel{
		get{ 
			if(chatPanel == null){
				chatPanel = CommonMethod.CreatePrefab("Prefabs/ChatPanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return chatPanel;
		}
	}

	private static GameObject worldMapPanel;
	public static GameObject WorldMapPanel{
		get{ 
			if(worldMapPanel == null){
				worldMapPanel = CommonMethod.CreatePrefab("Prefabs/WorldMapPanel","UI Root/WindowCamera",string.Empty).gameObject;
			}
			return worldMapPanel;
		}
	}

	private static GameObject babyLevelUpPanel;
	public static GameObject BabyLevelUpPanel{
		get{ 
			if(babyLevelUpPanel == null){
				// The popup-style panels from here down are parented under UI Root/PopUpCamera
				// instead of the window camera.
				babyLevelUpPanel = CommonMethod.CreatePrefab("Prefabs/MyBaby/BabyLevelUp","UI Root/PopUpCamera",string.Empty).gameObject;
			}
			return babyLevelUpPanel;
		}
	}

	private static GameObject babyQualityUpPanel;
	public static GameObject BabyQualityUpPanel{
		get{ 
			if(babyQualityUpPanel == null){
				babyQualityUpPanel = CommonMethod.CreatePrefab("Prefabs/MyBaby/BabyQualityUp","UI Root/PopUpCamera",string.Empty).gameObject;
			}
			return babyQualityUpPanel;
		}
	}

	private static GameObject babyCulturePanel;
	public static GameObject BabyCultureUpPanel{
		get{ 
			if(babyCulturePanel == null){
				babyCulturePanel = CommonMethod.CreatePrefab("Prefabs/MyBaby/BabyCulture","UI Root/PopUpCamera",string.Empty).gameObject;
			}
			return babyCulturePanel;
		}
	}

	private static GameObject equipmentQualityUpPanel;
	public static GameObject EquipmentQualityUpPanel{
		get{ 
			if(equipmentQualityUpPanel == null){
				equipmentQualityUpPanel = CommonMethod.CreatePrefab("Prefabs/MyBaby/EquipmentQualityUp","UI Root/PopUpCamera",string.Empty).gameObject;
			}
			return equipmentQualityUpPanel;
		}
	}

	private static GameObject upanishadLevelUpPanel;
	public static GameObject UpanishadLevelUpPanel{
		get{ 
			if(upanishadLevelUpPanel == null){
				upanishadLevelUpPanel = CommonMethod.CreatePrefab("Prefabs/MyBaby/UpanishadLevelUp","UI Root/PopUpCamera",string.Empty).gameObject;
			}
			return upanishadLevelUpPanel;
		}
	}

	private static GameObject outLineFightInfoPanel;
	public static GameObject OutLineFightInfoPanel{
		get{ 
			if(outLineFightInfoPanel == null){
				outLineFightInfoPanel = CommonMethod.CreatePrefab("Prefabs/OutLineFightInfo","UI Root/PopUpCamera",string.Empty).gameObject;
			}
			return outLineFightInfoPanel;
		}
	}

	private static GameObject selectBabyPanel;
	public static GameObject SelectBabyPanel{
		get{ 
			if(selectBabyPanel == null){
				selectBabyPanel = CommonMethod.CreatePrefab("Prefabs/MyBaby/SelectBaby","UI Root/PopUpCamera",string.Empty).gameObject;
			}
			return selectBabyPanel;
		}
	}
	private static GameObject selectEquipmentPanel;
	public static GameObject SelectEquipmentPanel{
		get{ 
			if(selectEquipmentPanel == null){
				selectEquipmentPanel = CommonMethod.CreatePrefab("Prefabs/MyBaby/SelectEquipment","UI Root/PopUpCamera",string.Empty).gameObject;
			}
			return selectEquipmentPanel;
		}
	}

	private static PopUpController popUpPanel;
	public static PopUpController PopUpPanel{
		get{ 
			if(popUpPanel == null){
				// Looks up the existing PopUp child of PopUpCamera and caches its PopUpController;
				// nothing is instantiated here.
				popUpPanel =	GameObject.Find("PopUpCamera").transform.Find("PopUp").GetComponent<PopUpController>();
			}
			return popUpPanel;
		}
	}

	private static ShowMessage showMessage;
	public static ShowMessage ShowMessage{
		get{ 
			if(showMessage == null){
				showMessage =	GameObject.Find("PopUpCamera").transform.Find("ShowMessage").GetComponent<ShowMessage>();
			}
			return showMessage;
		}
	}

	/// <summary>
	/// Type 0 is ignored. The level check runs before the current window is closed, so a refused
	/// request leaves the open window in place.
	/// </summary>
	public static void OpenWindow(int type){
		if (type == 0) {
			return;		
		}
		if(!CheckWindowCanOpen(type)){
			return;
		}

		if (WindowsType != WindowsType.None) {
			// Closing goes through SetWindow with active false, which skips the level check.
			SetWindow((int)WindowsType, false);
		}
		// Setting the property here raises windowChange before the new panel is shown.
		WindowsType = (WindowsType)type;
		SetWindow(type, true);
	}

	/// <summary>
	/// Maps a window type id to its panel and shows or hides it. Reading the panel property creates
	/// the panel if it does not exist yet, also when active is false. Unlike OpenWindow, this does
	/// not update WindowsType.
	/// </summary>
	public static void SetWindow(int type,bool active = true){
		if(active){
			// Only showing is level-gated; hiding is always allowed.
			if(!CheckWindowCanOpen(type)){
				return;
			}
		}
		switch (type) {
		case Config.WindowsTypes.SmeltingPanel:
			SmeltingPanel.SetActive (active);
			break;
		case Config.WindowsTypes.StorePanel:
			StorePanel.SetActive (active);
			break;
		case Config.WindowsTypes.GetBabyPanel:
			GetBabyPanel.SetActive (active);
			break;
		case Config.WindowsTypes.FightingPanel:
			FightingPanel.SetActive (active);
			break;
		case Config.WindowsTypes.UpanishadPanel:
			UpanishadPanel.SetActive(active);
			break;
		case Config.WindowsTypes.GroupPanel:
			GroupPanel.SetActive(active);
			break;
		case Config.WindowsTypes.PayPanel:
			PayPanel.SetActive(active);
			break;
		case Config.WindowsTypes.EmailPanel:
			EmailPanel.SetActive(active);
			break;
		case Config.WindowsTypes.ActivityPanel:
			ActivityPanel.SetActive(active);
			break;
		case Config.WindowsTypes.RewardPanel:
			RewardPanel.SetActive(active);
			break;
		case Config.WindowsTypes.RankPanel:
			RankPanel.SetActive(active);
			break;
		case Config.WindowsTypes.HelpPanel:
			HelpPanel.SetActive(active);
			break;
		case Config.WindowsTypes.HomePanel:
			HomePanel.SetActive(active);
			break;
		case Config.WindowsTypes.MyBabyPanel:
			MyBabyPanel.SetActive(active);
			break;
		case Config.WindowsTypes.VenturePanel:
			// The venture panel moves between x = 0 (shown) and x = -1000 (hidden) and keeps its y
			// and z.
			VenturePanel.transform.localPosition = new Vector3(
				active?0:-1000,
				VenturePanel.transform.localPosition.y,
				VenturePanel.transform.localPosition.z);
			break;
		case Config.WindowsTypes.WarehousePanel:
			WarehousePanel.SetActive(active);
			break;
		case Config.WindowsTypes.HelpFightPanel:
			HelpFightPanel.SetActive(active);
			break;
		case Config.WindowsTypes.ChatPanel:
			ChatPanel.SetActive(active);
			break;
		case Config.WindowsTypes.WorldMapPanel:
			WorldMapPanel.SetActive(active);
			break;
		case Config.WindowsTypes.BabyLevelUpPanel:
			BabyLevelUpPanel.SetActive(active);
			break;
		case Config.WindowsTypes.BabyQualityUpPanel:
			BabyQualityUpPanel.SetActive(active);
			break;
		case Config.WindowsTypes.BabyCultureUpPanel:
			BabyCultureUpPanel.SetActive(active);
			break;
		case Config.WindowsTypes.EquipmentQualityUpPanel:
			EquipmentQualityUpPanel.SetActive(active);
			break;
		case Config.WindowsTypes.UpanishadLevelUpPanel:
			UpanishadLevelUpPanel.SetActive(active);
			break;
		case Config.WindowsTypes.OutLineFightInfoPanel:
			OutLineFightInfoPanel.SetActive(active);
			break;
		case Config.WindowsTypes.SelectBabyPanel:
			SelectBabyPanel.SetActive(active);
			break;
		case Config.WindowsTypes.SelectEquipmentPanel:
			SelectEquipmentPanel.SetActive(active);
			break;
		// Ids without a case are silently ignored.
		default:
			break;
		}
	}

	/// <summary>
	/// Returns true for types with no level entry. When a type is blocked, it also shows a message
	/// with the required level. Example: UpanishadPanel needs 20; a level 20 player passes because
	/// 20 &gt; 20 is false.
	/// </summary>
	public static bool CheckWindowCanOpen(int type){
		bool result = true;
		if(WindowsOpenLevel.ContainsKey(type)){//说明有等级限制
			if(WindowsOpenLevel[type] > Client.GameRoleData.RoleData.PlayerLevel){
				ShowMessage.Show("该功能"+WindowsOpenLevel[type]+"级开放");
				result = false;
			}
		}
		return result;
	}

	public static void CheckNewPlayerGuide(int type){
		// Completion is stored per server, per user and per step, so another account on the same
		// device sees the guide again.
		string key = GetPlayerGuideString(type);
		if(NewPlayerGuide.ContainsKey(type)){
			if(NewPlayerGuide[type].Type == GuideType.showPopUp){
				// A step counts as done only when the stored value is exactly "Finish".
				if(!PlayerPrefs.HasKey(key) || PlayerPrefs.GetString(key) != "Finish"){
					// Content and title are joined with '#' into the single string passed to the
					// popup.
					PopUpPanel.Open(NewPlayerGuide[type].GuideContent + "#"
						+ NewPlayerGuide[type].GuideTitle,true,false);
					// The step is marked finished as soon as the popup is shown, not when the
					// player dismisses it.
					PlayerPrefs.SetString(key,"Finish");
					// When a follow-up step exists, an arrow is placed on the popup's OK button.
					// The OK button is then wired to GameManager's OnClickPlayerGuideButton.
					if(NewPlayerGuide[type].NextKey > 0){
						Transform arrow = CommonMethod.CreatePrefab("Prefabs/GuideArrow","UI Root/PopUpCamera/PopUp/OK","GuideArrow_"+type);
						Transform[] arrowParts = arrow.GetComponentsInChildren<Transform>();
						foreach(Transform t in arrowParts){
							// Copies the parent's layer to the arrow and all its children, since
							// Unity cameras choose what to draw by layer.
							t.gameObject.layer = arrow.parent.gameObject.layer;
						}
						if(PopUpPanel.transform.FindChild("OK").GetComponent<UIButton>() == null){
							PopUpPanel.transform.FindChild("OK").gameObject.AddComponent<UIButton>();
						}
						// Unlike the arrow branch below, this handler is appended without first
						// checking whether an equal one is already registered.
						PopUpPanel.transform.FindChild("OK").gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(){
							target = GameManager.mInstance,
							methodName = "OnClickPlayerGuideButton"
						});
					}
				}else{
					//说明玩家之前完成了该步操作，直接定位到下一步
					if(NewPlayerGuide[type].NextKey > 0){
						// Recursing lets an already-finished chain skip ahead. For example, if 303
						// is finished, step 10000 is checked next, and so on until an unfinished
						// step is reached or NextKey is 0.
						CheckNewPlayerGuide(NewPlayerGuide[type].NextKey);
					}
				}
			}else if(NewPlayerGuide[type].Type == GuideType.showArrow){
				if(!PlayerPrefs.HasKey(key) || PlayerPrefs.GetString(key) != "Finish"){
					// Prevents a second arrow for the same step within one session; the flag is
					// not persisted, so the arrow can appear again after a restart until the step
					// is marked finished.
					if(!NewPlayerGuide[type].ArrowisCreated){
						// The arrow is parented under the guided object and named GuideArrow_ plus
						// the step id.
						Transform arrow = CommonMethod.CreatePrefab("Prefabs/GuideArrow",NewPlayerGuide[type].GuideArrowPath,"GuideArrow_"+type);
						Transform[] arrowParts = arrow.GetComponentsInChildren<Transform>();
						foreach(Transform t in arrowParts){
							t.gameObject.layer = arrow.parent.gameObject.layer;
						}
						
						// Makes sure the guided object can be clicked so the handler below can
						// fire.
						if(arrow.parent.GetComponent<UIButton>() == null){
							arrow.parent.gameObject.AddComponent<UIButton>();
						}
						EventDelegate ed = new EventDelegate(){
							target = GameManager.mInstance,
							methodName = "OnClickPlayerGuideButton"
						};
						// Registers the handler only when no entry with the same target and method
						// name exists, so repeated guide checks do not stack duplicate calls.
						if(!arrow.parent.GetComponent<UIButton>().onClick.Exists(c=>(c.target == ed.target && c.methodName == ed.methodName))){
							arrow.parent.GetComponent<UIButton>().onClick.Add(ed);
						}
						NewPlayerGuide[type].ArrowisCreated = true;
					}
				}else{
					//说明玩家之前完成了该步操作，直接定位到下一步
					if(NewPlayerGuide[type].NextKey > 0){
						CheckNewPlayerGuide(NewPlayerGuide[type].NextKey);
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds the PlayerPrefs key as server id, user id and step id joined by commas. For example,
	/// server 3, user 42 and step 401 give "3,42,401".
	/// </summary>
	public static string GetPlayerGuideString(int type){
		return Client.GameRoleData.RoleData.roleInfo.Sys_User.server_id 
			+ "," + Client.GameRoleData.RoleData.roleInfo.Sys_User.su_user_id 
				+ "," + type;
	}
}
