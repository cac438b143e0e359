/*
 * Keeps the client's copy of the logged-in player's data and applies server pushes to it. Register
 * binds handler names and parameter types with Env.TheU3DClient, mostly on this object and one on
 * RewardInfoMgr.Instance. Login then stores the full RoleData and the clock offset. Later handlers
 * patch parts of that RoleData in place, then refresh whichever UI controller currently has an
 * instance. The handlers and player properties all read the static singleton, so Login must have
 * filled that same instance before any update arrives, or roleInfo is still null.
 */
using System.Collections.Generic;
using GameServer.Model;
using GameServer.ShareModel;
using System;
using GameLib.GameService;
using System.Linq;
using GameServer.IService;
using UnityEngine;

namespace Client
{
    /// <summary>
    /// 玩家信息脚本
    /// </summary>
    public class GameRoleData
    {
        /// <summary>
        /// Offset of the server clock from the local clock, captured at login. It is zero until
        /// Login runs, so before then ServerTime equals local time.
        /// </summary>
        public TimeSpan DeltaTime = new TimeSpan();

        /// <summary>
        /// Complete player record received at login. The update handlers replace entries inside it
        /// rather than the whole object.
        /// </summary>
        public RoleData roleInfo;        

        /// <summary>
        /// Shared instance read by every player property and update handler below. RoleData exposes
        /// the same object.
        /// </summary>
        public static GameRoleData roleData = new GameRoleData();
        public static GameRoleData RoleData { get { return roleData; } }

        /// <summary>
        /// Estimates server time by adding the login offset to the local clock. Example: if the
        /// server's time was 5 s ahead of local at login, DeltaTime is +5 s and this returns local
        /// now plus 5 s.
        /// </summary>
        public  DateTime ServerTime
        {
            get
            {
                return DateTime.Now + DeltaTime;
            }
        }

        /// <summary>
        /// These properties read from the static singleton, not from this instance, so they show
        /// the same player whichever GameRoleData they are called on. They throw
        /// NullReferenceException if roleInfo has not been filled by Login.
        /// </summary>
        public string PlayerName
        {
            get
            {
                return RoleData.roleInfo.Sys_User.su_name;
            }

        }

        public int PlayerLevel
        {
            get
            {
                return RoleData.roleInfo.Sys_User.su_level;
            }

        }

        public int PlayerVIP
        {
            get
            {
                return RoleData.roleInfo.Sys_User.su_vip;
            }
        }

        /// <summary>
        /// Money maps to su_coin and Ingot to su_gold, matching the Coin and Gold cases in
        /// UpdateSysUserDataValue.
        /// </summary>
        public long PlayerMoney
        {
            get
            {
                return RoleData.roleInfo.Sys_User.su_coin;
            }
        }

        public long PlayerIngot
        {
            get
            {
                return RoleData.roleInfo.Sys_User.su_gold;
            }
        }

        /// <summary>
        /// Handler names are passed as strings, and each type array mirrors the parameter list of
        /// the named method, in order. Renaming a handler below or changing its parameters means
        /// changing its entry here too.
        /// </summary>
        public void Register()
        {
            Env.TheU3DClient.RegisterInvokeInstance(null, this, "Login", new System.Type[] { typeof(RoleData), typeof(DateTime), typeof(LoginType) });

            Env.TheU3DClient.RegisterInvokeInstance(null, this, "UpdateSysUserDataValue", new Type[] { typeof(DataType), typeof(List<long>) });

            Env.TheU3DClient.RegisterInvokeInstance(null, this, "UpdateSysUserEquipment", new Type[] { typeof(List<Sys_User_Equipment>), typeof(List<Sys_User_Equipment_Extra_Attribute>) });
            Env.TheU3DClient.RegisterInvokeInstance(null, this, "UpdateSysUserBaby", new Type[] { typeof(List<Sys_User_Baby>) });
            Env.TheU3DClient.RegisterInvokeInstance(null, this, "UpdateSysUserItem", new Type[] { typeof(List<Sys_User_Item>) });
            Env.TheU3DClient.RegisterInvokeInstance(null, this, "UpdateSysUserItemStore", new Type[] { typeof(List<Sys_User_Item_Store>), typeof(int) });
            Env.TheU3DClient.RegisterInvokeInstance(null, this, "UpdateSysUserStore", new Type[] { typeof(List<Sys_User_Store>) });
            Env.TheU3DClient.RegisterInvokeInstance(null, this, "UpdateSysUserDailyNotes", new Type[] { typeof(Sys_User_Daily_Notes) });
            // The task update is bound to RewardInfoMgr.Instance rather than this object, so its
            // handler is not in this class.
            Env.TheU3DClient.RegisterInvokeInstance(null, RewardInfoMgr.Instance, "UpdateSysUserTask", new Type[] { typeof(Sys_User_Task) });
            Env.TheU3DClient.RegisterInvokeInstance(null, this, "UpdateSysUserCopyGroup", new Type[] { typeof(List<Sys_User_Copy_Group>) });
            Env.TheU3DClient.RegisterInvokeInstance(null, this, "RefreshStore", new System.Type[] { typeof(RefreshType) });
            Env.TheU3DClient.RegisterInvokeInstance(null, this, "UpdateSysUserEmail", new Type[] { typeof(List<Sys_User_Email>) });
            Env.TheU3DClient.RegisterInvokeInstance(null, this, "UpdateSysUserFightNote", new Type[] { typeof(Sys_User_Fight_Notes) });
            Env.TheU3DClient.RegisterInvokeInstance(null, this, "UpdateSysUserActivitys", new Type[] { typeof(List<Sys_User_Activity>) });
        }

        #region UpdateSysInfo

        /// <summary>
        /// Stores the role and the clock offset for every result type, failures included, then acts
        /// on the result type.
        /// </summary>
        [CommandID((int)ServerCommand.Login)]
        [MethodType(MethodTypeEnum.Both)]
        public void Login(RoleData mRoleData, DateTime mTime, LoginType nType)
        {
            this.roleInfo = mRoleData;
            // Server time minus local time at receipt; ServerTime adds this back to DateTime.Now.
            this.DeltaTime = mTime - DateTime.Now;
            LoginScript mLoginScript = null;
            // The login screen script is looked up only in the Login scene. Every case except
            // Login and Register dereferences it, so those results are expected only while that
            // scene is loaded.
            if (Application.loadedLevelName == "Login")
            {
                mLoginScript = UnityEngine.GameObject.Find("SceneController").GetComponent<LoginScript>();
            }
            switch (nType)
            {
                // A successful login starts loading the main game scene and resets the reconnect
                // marker to -1.
                case LoginType.Login: LoadingController.StartLoad("MainGame",true);
                    LoginScript.isReconnect = -1;
                    break;
                case LoginType.UserInvaild: mLoginScript.showMessage.Show("请先创建船员.", null);
                    mLoginScript.OpenCreateRole();
                    break;
                case LoginType.Blockade:
                    mLoginScript.PopUp.GetComponent<PopUpController>().Open("改账号被封停.", true, true);
                    break;
                case LoginType.NameRepeat: mLoginScript.showMessage.Show("名字重复.", null); break;
                // Register needs no action in this handler.
                case LoginType.Register: break;
                case LoginType.RegisterRepeat: mLoginScript.showMessage.Show("重复注册.", null); break;
                case LoginType.Error: mLoginScript.showMessage.Show("重复注册.", null); break;
            }
        }

        /// <summary>
        /// The layout of Values depends on nType. Coin, Gold, HoneValue, ResidualPage, Reputation,
        /// UnionWeath and the two fusion values read Values[0], UserExp and VIP read two entries,
        /// and BabyExp reads three. Only an empty list is rejected, so the sender must supply the
        /// full count for each type. Types with no case change nothing.
        /// </summary>
        [CommandID((int)ClientCommand.UpdateSysUserDataValue)]
        [MethodType(MethodTypeEnum.ClientOnly)]
        public void UpdateSysUserDataValue(DataType nType, List<long> Values)
        {
            if (Values.Count <= 0) return;
            switch (nType)
            {
                case DataType.Coin:
                    RoleData.roleInfo.Sys_User.su_coin = Values[0];
                    // UI refreshes are guarded by null checks on each controller's instance. When
                    // the matching screen is not open, only the stored value changes.
                    if (GameManager.mInstance != null)
                    {
                        GameManager.mInstance.UpdatePlayerMoney();
                    }
                    break;
                case DataType.Gold:
                    RoleData.roleInfo.Sys_User.su_gold = Values[0];
                    if (GameManager.mInstance != null)
                    {
                        GameManager.mInstance.UpdatePlayerMoney();
                    }
                    break;
                case DataType.UserExp:
                    // Values[0] is experience and Values[1] the level. Both longs are narrowed to
                    // int by the casts.
                    RoleData.roleInfo.Sys_User.su_exp = (int)Values[0];
                    RoleData.roleInfo.Sys_User.su_level = (int)Values[1];
                    if (GameManager.mInstance != null)
                        GameManager.mInstance.UpdatePlayerLevel();
                    break;
                case DataType.VIP:
                    RoleData.roleInfo.Sys_User.su_vip = (int)Values[0];
                    // Values[0] is the VIP level and Values[1] the total recharge.
                    RoleData.roleInfo.Sys_User.su_total_recharge = (int)Values[1];
                    if (GameManager.mInstance != null)
                    {
                        GameManager.mInstance.UpdatePlayerVip();
                    }
                    break;
                case DataType.BabyExp:
                    // Values holds baby id, experience and level. Example: {12, 3400, 7} sets baby
                    // 12 to 3400 experience at level 7. An id not found in Sys_User_Babys is
                    // ignored.
                    Sys_User_Baby mBaby = RoleData.roleInfo.Sys_User_Babys.FirstOrDefault(c => c.sub_id == (int)Values[0]);
                    if (mBaby != null)
                    {
                        mBaby.sub_exp = (int)Values[1];
                        mBaby.sub_level = (int)Values[2];
                    }
                    break;
                case DataType.HoneValue:
                    RoleData.roleInfo.Sys_User_Internals.sui_hone_value = (int)Values[0];
                    if (VisitController.mInstance != null)
                    {
                        VisitController.mInstance.UpdateMoney();
                    }
                    break;
                case DataType.ResidualPage:
                    RoleData.roleInfo.Sys_User_Internals.sui_residual_page = (int)Values[0];
                    if (UpanishadExchangeController.mInstance != null)
                    {
                        UpanishadExchangeController.mInstance.UpdateInfo();
                    }
                    break;
                case DataType.Reputation:
                    RoleData.roleInfo.Sys_User.su_reputation = (int)Values[0];
                    FightingInfoMgr.Instance.RefreshReputation();
                    break;
                case DataType.UnionWeath:
                    RoleData.roleInfo.Sys_User_Union.suu_weath = (int)Values[0];
                    if (UnionInfoMgr.Instance.unionUI != null)
                    {
                        UnionInfoMgr.Instance.unionUI.RefreshUnionStoreUI();
                    }
                    break;
                case DataType.BabyFushionBlueValue:
                    // roleData is the same object as RoleData. The blue and purple values refresh
                    // the same two screens.
                    roleData.roleInfo.Sys_User_Fusion.suf_baby_fusion_blue_value = (int)Values[0];
                    if (BabyExchangeController.mInstance != null)
                    {
                        BabyExchangeController.mInstance.UpdateMoney();
                    }
                    if (SmeltingController.mInstance != null)
                    {
                        SmeltingController.mInstance.UpdateHunshiValue();
                    }
                    break;
                case DataType.BabyFushionPurpleValue:
                    roleData.roleInfo.Sys_User_Fusion.suf_baby_fusion_purple_value = (int)Values[0];
                    if (BabyExchangeController.mInstance != null)
                    {
                        BabyExchangeController.mInstance.UpdateMoney();
                    }
                    if (SmeltingController.mInstance != null)
                    {
                        SmeltingController.mInstance.UpdateHunshiValue();
                    }
                    break;
            }
        }

        /// <summary>
        /// Merges by id. An incoming equipment or extra attribute replaces the stored one with the
        /// same id, or is appended if none exists. A replaced entry moves to the end of its list,
        /// and nothing is removed except by replacement.
        /// </summary>
        [MethodType(MethodTypeEnum.ClientOnly)]
        [CommandID((int)ClientCommand.UpdateSysUserEquipment)]
        public void UpdateSysUserEquipment(List<Sys_User_Equipment> mSysUserEquipments, List<Sys_User_Equipment_Extra_Attribute> mSysUserEquipmentsExtraAttribute)
        {
            foreach (Sys_User_Equipment item in mSysUserEquipments)
            {
                Sys_User_Equipment mEquipment = RoleData.roleInfo.Sys_User_Equipments.FirstOrDefault(c => c.sue_id == item.sue_id);
                if (mEquipment != null)
                {
                    RoleData.roleInfo.Sys_User_Equipments.Remove(mEquipment);
                }
                RoleData.roleInfo.Sys_User_Equipments.Add(item);
            }

            foreach (Sys_User_Equipment_Extra_Attribute item in mSysUserEquipmentsExtraAttribute)
            {
                Sys_User_Equipment_Extra_Attribute mAttribute = RoleData.roleInfo.Sys_User_Equipment_Extra_Attributes.FirstOrDefault(c => c.suea_id == item.suea_id);
                if (mAttribute != null)
                {
                    RoleData.roleInfo.Sys_User_Equipment_Extra_Attributes.Remove(mAttribute);
                }
                RoleData.roleInfo.Sys_User_Equipment_Extra_Attributes.Add(item);
            }
            // The warehouse list is rebuilt only while that window is open and showing the
            // Equipment or Internal category.
            if (WindowsManager.WindowsType == WindowsType.Warehouse)
            {
                if (WarehouseTypeController.mInstance != null)
                {
                    if (WarehouseTypeController.mInstance.Type == GameItemType.Equipment
                        || WarehouseTypeController.mInstance.Type == GameItemType.Internal)
                    {
                        WarehouseTypeController.mInstance.UpdateList();
                    }
                }
            }
            if (GameManager.mInstance != null)
                GameManager.mInstance.UpdateEquipment();
            // The hint check receives only the changed equipment, not the full stored list.
            CheckHint.CheckMyBabyHint(mSysUserEquipments);
            // The baby panel refreshes only when OtherPlayerInfo is null.
            if (MyBabyController.mInstance != null && MyBabyController.OtherPlayerInfo == null)
            {
                MyBabyController.mInstance.UpdateInfo();
            }
        }

        /// <summary>
        /// Uses the same id-based merge as equipment, keyed on sub_id, and refreshes the warehouse
        /// only for the Baby category.
        /// </summary>
        [MethodType(MethodTypeEnum.ClientOnly)]
        [CommandID((int)ClientCommand.UpdateSysUserBaby)]
        public void UpdateSysUserBaby(List<Sys_User_Baby> mSysUserBaby)
        {
            foreach (Sys_User_Baby item in mSysUserBaby)
            {
                Sys_User_Baby mBaby = RoleData.roleInfo.Sys_User_Babys.FirstOrDefault(c => c.sub_id == item.sub_id);
                if (mBaby != null)
                {
                    RoleData.roleInfo.Sys_User_Babys.Remove(mBaby);
                }
                RoleData.roleInfo.Sys_User_Babys.Add(item);
            }

            if (WindowsManager.WindowsType == WindowsType.Warehouse)
            {
                if (WarehouseTypeController.mInstance != null
                    && WarehouseTypeController.mInstance.Type == GameItemType.Baby)
                {
                    WarehouseTypeController.mInstance.UpdateList();
                }
            }
            if (GameManager.mInstance != null)
                GameManager.mInstance.UpdateBaby();

        }

        /// <summary>
        /// Merges by sui_id, then drops every item whose count is zero or less, so a pushed entry
        /// with count 0 deletes that item. Example: stored item 5 has count 3 and is pushed with
        /// count 0, so it is replaced and then removed.
        /// </summary>
        [MethodType(MethodTypeEnum.ClientOnly)]
        [CommandID((int)ClientCommand.UpdateSysUserItem)]
        public void UpdateSysUserItem(List<Sys_User_Item> mSysUserItem)
        {
            foreach (Sys_User_Item item in mSysUserItem)
            {
                Sys_User_Item mItem = RoleData.roleInfo.Sys_User_Items.FirstOrDefault(c => c.sui_id == item.sui_id);
                if (mItem != null)
                {
                    RoleData.roleInfo.Sys_User_Items.Remove(mItem);
                }
                RoleData.roleInfo.Sys_User_Items.Add(item);
            }

            RoleData.roleInfo.Sys_User_Items.RemoveAll(c => c.sui_num <= 0);
            if (WindowsManager.WindowsType == WindowsType.Warehouse)
            {
                if (WarehouseTypeController.mInstance != null
                   && WarehouseTypeController.mInstance.Type == GameItemType.Item)
                {
                    WarehouseTypeController.mInstance.UpdateList();
                }
            }
            if (GameManager.mInstance != null)
                GameManager.mInstance.UpdateItem();
        }

        /// <summary>
        /// A ReplaceID below 0 merges entry by entry on suis_id. Otherwise every stored entry whose
        /// bs_id equals ReplaceID is dropped and the batch appended. So ReplaceID 3 replaces the
        /// whole set for store 3, and an empty batch clears it.
        /// </summary>
        [MethodType(MethodTypeEnum.ClientOnly)]
        [CommandID((int)ClientCommand.UpdateSysUserItemStore)]
        public void UpdateSysUserItemStore(List<Sys_User_Item_Store> mSysUserItemStore, int ReplaceID)
        {
            if (ReplaceID < 0)
            {
                foreach (Sys_User_Item_Store item in mSysUserItemStore)
                {
                    Sys_User_Item_Store mItem = RoleData.roleInfo.Sys_User_Item_Stores.FirstOrDefault(c => c.suis_id == item.suis_id);
                    // When FirstOrDefault finds no match it returns null, and Remove(null) leaves
                    // the list unchanged, so new ids are simply appended.
                    RoleData.roleInfo.Sys_User_Item_Stores.Remove(mItem);
                    RoleData.roleInfo.Sys_User_Item_Stores.Add(item);
                }
            }
            else
            {
                RoleData.roleInfo.Sys_User_Item_Stores.RemoveAll(c => c.bs_id == ReplaceID);
                RoleData.roleInfo.Sys_User_Item_Stores.AddRange(mSysUserItemStore);
            }

            // Only the first match is refreshed: the store window, else the union store UI, else
            // the baby exchange screen.
            if (WindowsManager.WindowsType == WindowsType.Store)
            {
                StoreController.mInstance.UpdateItemStoreInfo(true);
            }
            else if (UnionInfoMgr.Instance.unionUI != null)
            {
                UnionInfoMgr.Instance.unionUI.RefreshUnionStoreUI();
            }
            else if (BabyExchangeController.mInstance != null)
            {
                BabyExchangeController.mInstance.UpdateItemList();
            }


        }

        /// <summary>
        /// Merges by bs_id. The store controller refresh takes precedence over the baby exchange
        /// one, and either also updates its refresh-time display.
        /// </summary>
        [MethodType(MethodTypeEnum.ClientOnly)]
        [CommandID((int)ClientCommand.UpdateSysUserStore)]
        public void UpdateSysUserStore(List<Sys_User_Store> mSysUserStore)
        {
            foreach (Sys_User_Store item in mSysUserStore)
            {
                Sys_User_Store mStore = RoleData.roleInfo.Sys_User_Store.FirstOrDefault(c => c.bs_id == item.bs_id);
                RoleData.roleInfo.Sys_User_Store.Remove(mStore);
                RoleData.roleInfo.Sys_User_Store.Add(item);
            }
            if (StoreController.mInstance != null)
            {
                StoreController.mInstance.UpdateItemStoreInfo(false);
                StoreController.mInstance.UpdateRefreshTime();
            }
            else if (BabyExchangeController.mInstance != null)
            {
                BabyExchangeController.mInstance.UpdateItemList();
                BabyExchangeController.mInstance.UpdateRefreshTime();
            }
        }

        /// <summary>
        /// 更新日志（现在只涉及战役）
        /// </summary>
        [MethodType(MethodTypeEnum.ClientOnly)]
        [CommandID((int)ClientCommand.UpdateSysUserDailyNotes)]
        public void UpdateSysUserDailyNotes(Sys_User_Daily_Notes mSysUserDailyNotes)
        {
            // Replaces the whole notes object rather than merging.
            RoleData.roleInfo.Sys_User_Daily_Notes = mSysUserDailyNotes;
            if (BattleCopyController.mInstance != null)
            {
                BattleCopyController.mInstance.UpdateInfo();
            }
        }


        /// <summary>
        /// Merges by sucg_id, then re-sorts by bcg_id. OrderBy is stable, so groups with equal
        /// bcg_id keep their merged order.
        /// </summary>
        [MethodType(MethodTypeEnum.ClientOnly)]
        [CommandID((int)ClientCommand.UpdateSysUserCopyGroup)]
        public void UpdateSysUserCopyGroup(List<Sys_User_Copy_Group> mSysUserCopyGroup)
        {
            foreach (Sys_User_Copy_Group item in mSysUserCopyGroup)
            {
                Sys_User_Copy_Group mCopyGroup = RoleData.roleInfo.Sys_User_Copy_Groups.FirstOrDefault(c => c.sucg_id == item.sucg_id);

                RoleData.roleInfo.Sys_User_Copy_Groups.Remove(mCopyGroup);
                RoleData.roleInfo.Sys_User_Copy_Groups.Add(item);
            }
            // ToList creates a new list, so a reference to the previous Sys_User_Copy_Groups list
            // held elsewhere no longer sees changes.
            RoleData.roleInfo.Sys_User_Copy_Groups = RoleData.roleInfo.Sys_User_Copy_Groups.OrderBy(c => c.bcg_id).ToList();

            if (BattleCopyController.mInstance != null)
            {
                // The list rebuild runs as a coroutine on the controller, so it can span later
                // frames.
                BattleCopyController.mInstance.StartCoroutine(BattleCopyController.mInstance.UpdateList(false));
            }
        }

        #endregion

        /// <summary>
        /// Changes no local data. It forwards the received refresh type unchanged in a
        /// ServerCommand.Refresh message.
        /// </summary>
        [CommandID((int)ClientCommand.RefreshStore)]
        [MethodType(MethodTypeEnum.ClientOnly)]
        public void RefreshStore(RefreshType mRefreshType)
        {
            CommonMethod.SendMsg(ServerCommand.Refresh, new System.Object[] { mRefreshType}, true);
        }


        /// <summary>
        /// Merges by suem_id the same way as the store lists. An entry is only replaced or appended
        /// here, never deleted.
        /// </summary>
        [MethodType(MethodTypeEnum.ClientOnly)]
        [CommandID((int)ClientCommand.UpdateSysUserEmail)]
        public void UpdateSysUserEmail(List<Sys_User_Email> mSysUserEmail)
        {
            foreach (Sys_User_Email item in mSysUserEmail)
            {
                Sys_User_Email mEmail = RoleData.roleInfo.Sys_User_Emails.FirstOrDefault(c => c.suem_id == item.suem_id);
                RoleData.roleInfo.Sys_User_Emails.Remove(mEmail);
                RoleData.roleInfo.Sys_User_Emails.Add(item);
            }
            if (EmailController.mInstance != null)
            {
                EmailController.mInstance.UpdateEmailList(false);
            }
        }

        /// <summary>
        /// 更新战斗记录
        /// </summary>
        [MethodType(MethodTypeEnum.ClientOnly)]
        [CommandID((int)ClientCommand.UpdateSysUserFightNote)]
        public void UpdateSysUserFightNote(Sys_User_Fight_Notes mSysUserFightNote)
        {
            // Replaces the fight record outright and triggers no UI refresh.
            RoleData.roleInfo.Sys_User_Fight_Notes = mSysUserFightNote;

        }
        /// <summary>
        /// 更新活动
        /// </summary>
        /// <param name="mSysUserActivitys"></param>
        [MethodType(MethodTypeEnum.ClientOnly)]
        [CommandID((int)ClientCommand.UpdateSysUserActivitys)]
        public void UpdateSysUserActivitys(List<Sys_User_Activity> mSysUserActivitys)
        {
            foreach (Sys_User_Activity item in mSysUserActivitys)
            {
                // Unlike the other handlers, an existing activity is overwritten at its index, so
                // list order is preserved; unknown ids are appended.
                int mSysUserActivityIndex = RoleData.roleInfo.Sys_User_Activitys.FindIndex(c => c.sua_id == item.sua_id);
                if(mSysUserActivityIndex == -1)
                {
                    RoleData.roleInfo.Sys_User_Activitys.Add(item);
                }
                else
                {
                    RoleData.roleInfo.Sys_User_Activitys[mSysUserActivityIndex] = item;
                }               
            }

            // Refreshes only when the activity UI exists and its GameObject is active. The
            // instance test uses Unity's object-to-bool conversion, which is false for destroyed
            // objects.
            if (ActivityUIMgr.instance && ActivityUIMgr.instance.gameObject.activeSelf)
            {
                ActivityUIMgr.instance.RefreshActivityUI();
            }
        }
    }

}
