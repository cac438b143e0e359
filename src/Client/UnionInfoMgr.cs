/*
 * Keeps the client's cached union state and updates it from server replies: the paged union list,
 * the player's pending applications, the current union and its level row, its members and the
 * applications to it. A lazily created single instance registers all fifteen handlers by name with
 * their parameter types. Most handlers store what arrives and, when a view is attached in unionUI,
 * ask it to redraw. Some replies chain a further request through CommonMethod.SendMsg: a
 * successful creation sends EnterUnion, an EnterUnion reply with no union requests page 0 of the
 * union list, and a successful incense offering requests the incense log again.
 */
using GameLib.GameService;
using GameServer.IService;
using GameServer.ShareModel;
using GameServer.Model;
using UnityEngine;
using System;
using GameServer.BaseModel;
using Client;
using System.Collections.Generic;

namespace Client{
	/// <summary>
	/// The private constructor leaves Instance as the only way to get an object, so registration
	/// always runs before a handler can be reached through it.
	/// </summary>
	public class UnionInfoMgr  {
		/// <summary>
		/// Optional view; every handler that uses it checks for null first, so replies arriving
		/// with no view attached only update the cached fields.
		/// </summary>
		public IUnionUIMgr unionUI;
		public int unionListPage;
		/// <summary>
		/// Total page count from the last GetUnionList reply.
		/// </summary>
		public int unionListAllPage;
		/// <summary>
		/// The player's own pending applications; ApplyAddUnion and CancelAddUnion edit this list
		/// in place, so a GetUnionList reply must have filled it first.
		/// </summary>
		public List<Sys_Union_Apply> unionApplyList;
		public List<UnionData> unionDataList;
		/// <summary>
		/// Current union, or null when the player has none; EnterUnion, LeaveUnion and
		/// UpdateSysUnion replace it, and UnionFacilityMgr reads its bul_id to find the level row.
		/// </summary>
		public Sys_Union sysUnion;
		/// <summary>
		/// Set only in EnterUnion from sysUnion.bul_id; UpdateSysUnion replaces the union without
		/// recomputing this.
		/// </summary>
		public Base_Union_Level baseUnionLevel;
		public List<UserUnion> unionMember;
		public List<ApplyData> applyData;

		private static UnionInfoMgr  instance;

		private UnionInfoMgr (){		
		}

		public static UnionInfoMgr  Instance
		{
			get{
				// Registration happens once, right after the first construction.
				if (instance == null) {
					instance = new UnionInfoMgr ();
					// Each call pairs a handler name with its parameter types in declaration
					// order, so changing a handler's signature means changing its array here too.
					Env.TheU3DClient.RegisterInvokeInstance (null, instance,"GetUnionList",new Type[]{typeof(int),typeof(List<Sys_Union_Apply>),typeof(List<UnionData>)});
					Env.TheU3DClient.RegisterInvokeInstance (null, instance,"CreateUnion",new Type[] { typeof(bool) });
					Env.TheU3DClient.RegisterInvokeInstance (null, instance,"EnterUnion", new Type[] { typeof(Sys_User_Union),typeof(Sys_Union) });
					Env.TheU3DClient.RegisterInvokeInstance (null, instance,"GetUserUnion", new Type[] { typeof(List<UserUnion>) });
					Env.TheU3DClient.RegisterInvokeInstance (null, instance,"GetSysUnionIncense", new Type[] { typeof(List<Sys_Union_Incense>) });
					Env.TheU3DClient.RegisterInvokeInstance (null, instance,"UnionIncense", new Type[] { typeof(bool) });
					Env.TheU3DClient.RegisterInvokeInstance (null, instance,"UnionDonate", new Type[] { typeof(Sys_User_Union) });
					Env.TheU3DClient.RegisterInvokeInstance (null, instance,"ApplyAddUnion", new Type[] { typeof(Sys_Union_Apply) });
					Env.TheU3DClient.RegisterInvokeInstance (null, instance,"CancelAddUnion", new Type[] { typeof(Sys_Union_Apply) });
					Env.TheU3DClient.RegisterInvokeInstance (null, instance,"TransferUnion", new Type[] { typeof(int) });
					Env.TheU3DClient.RegisterInvokeInstance (null, instance,"TickOutMember", new Type[] { typeof(long) });
					// LeaveUnion takes no parameters, hence the empty array.
					Env.TheU3DClient.RegisterInvokeInstance (null, instance,"LeaveUnion", new Type[] { });
					Env.TheU3DClient.RegisterInvokeInstance (null, instance,"GetApplyData", new Type[] { typeof(List<ApplyData>) });
					Env.TheU3DClient.RegisterInvokeInstance (null, instance,"AgreeApply", new Type[] { typeof(int) });
					Env.TheU3DClient.RegisterInvokeInstance (null, instance,"UpdateSysUnion", new Type[] { typeof(Sys_Union) });
				}
				return instance;
			}
		}

		//获取联盟列表
		[CommandID((short)ServerCommand.GetUnionList)]
		[MethodType(MethodTypeEnum.ReturnCommand)]
		public void GetUnionList(int mAllPage,List<Sys_Union_Apply>  mUnionApplyList,List<UnionData> mUnionDataList){
			unionListAllPage = mAllPage;
			unionApplyList = mUnionApplyList;
			unionDataList = mUnionDataList;
			if (unionUI != null) {
				unionUI.RefreshUnionList(mUnionApplyList,mUnionDataList);
			}
		}
		//创建联盟
		[CommandID((short)ServerCommand.CreateUnion)]
		[MethodType(MethodTypeEnum.ReturnCommand)]
		public void CreateUnion(bool success){
			// A failed creation sends nothing; on success EnterUnion is requested with no
			// arguments.
			if (success) {
				CommonMethod.SendMsg(ServerCommand.EnterUnion, new object[0], true);
			}
		}
		//进入联盟
		[CommandID((short)ServerCommand.EnterUnion)]
		[MethodType(MethodTypeEnum.ReturnCommand)]
		public void EnterUnion(Sys_User_Union mSysUserUnion,Sys_Union mSysUnion){
			// A null union means the player belongs to none: the cache is cleared and the union
			// list is requested from page 0.
			if (mSysUnion == null) {
				sysUnion = null;
				CommonMethod.SendMsg(ServerCommand.GetUnionList, new object[]{0}, true);
			}else{
				sysUnion = mSysUnion;
				// The membership record goes onto the shared role data rather than this class; the
				// donation view reads it from there.
				GameRoleData.RoleData.roleInfo.Sys_User_Union = mSysUserUnion;
				// List.Find returns null when no level row has this id, leaving baseUnionLevel
				// null.
				baseUnionLevel = GameBaseData.BaseDatas.Base_Union_Levels.Find(c=>c.bul_id == sysUnion.bul_id);
				if (unionUI != null) {
					unionUI.RefreshUnionBase(sysUnion);
				}
			}
		}
		//获取联盟成员
		[CommandID((short)ServerCommand.GetUserUnion)]
		[MethodType(MethodTypeEnum.ReturnCommand)]
		public void GetUserUnion(List<UserUnion> mUnionMember){
			unionMember = mUnionMember;
			if (unionUI != null) {
				unionUI.RefreshUnionMember(mUnionMember);
			}
		}
		//获取上香记录
		[CommandID((short)ServerCommand.GetSysUnionIncense)]
		[MethodType(MethodTypeEnum.ReturnCommand)]
		public void GetSysUnionIncense(List<Sys_Union_Incense> mUnionIncenseLog){
			if (unionUI != null) {
				unionUI.RefreshUnionIncenseLog(mUnionIncenseLog);
			}
		}
		//联盟上香
		[CommandID((short)ServerCommand.UnionIncense)]
		[MethodType(MethodTypeEnum.ReturnCommand)]
		public void UnionIncense(bool mSuccess){
			// On success the incense log is requested again so it includes the new offering.
			if (mSuccess) {
				CommonMethod.SendMsg(ServerCommand.GetSysUnionIncense, new object[0], true);
			}
		}
		//联盟捐献
		[CommandID((short)ServerCommand.UnionDonate)]
		[MethodType(MethodTypeEnum.ReturnCommand)]
		public void UnionDonate(Sys_User_Union mSysUserUnion){
			// A null reply leaves the stored membership record and the view untouched.
			if (mSysUserUnion == null) {
				return; 
			}
			GameRoleData.RoleData.roleInfo.Sys_User_Union = mSysUserUnion; 
			if (unionUI != null) {
				unionUI.RefreshUnionDonateUI();
			}
		}


		//申请联盟 
		[CommandID((short)ServerCommand.ApplyAddUnion)]
		[MethodType(MethodTypeEnum.ReturnCommand)]
		public void ApplyAddUnion(Sys_Union_Apply mSysUnionApply){
			// The reply is appended locally instead of fetching the list again; the view is
			// redrawn from both cached lists.
			unionApplyList.Add(mSysUnionApply);
			if (unionUI != null) {
				unionUI.RefreshUnionList(unionApplyList,unionDataList);
			}
		}
		//撤销联盟申请
		[CommandID((short)ServerCommand.CancelAddUnion)]
		[MethodType(MethodTypeEnum.ReturnCommand)]
		public void CancelAddUnion(Sys_Union_Apply mSysUnionApply){
			// Matches by sua_id, not by reference, so every cached application with that id is
			// removed, and none if it is absent.
			unionApplyList.RemoveAll(c=>c.sua_id == mSysUnionApply.sua_id);
			if (unionUI != null) {
				unionUI.RefreshUnionList(unionApplyList,unionDataList);
			}
		}

		//转让联盟
		[CommandID((short)ServerCommand.TransferUnion)]
		[MethodType(MethodTypeEnum.ReturnCommand)]
		public void TransferUnion(int suuid){
			// Only a positive id changes the leader on the cached union; nothing is redrawn either
			// way.
			if (suuid > 0) {
				sysUnion.su_leader_suu_id = suuid;
			}
		}
		//踢出成员
		[CommandID((short)ServerCommand.TickOutMember)]
		[MethodType(MethodTypeEnum.ReturnCommand)]
		public void TickOutMember(long su_user_id){
			// A non-positive id is ignored. If no member's sys_user_union.su_user_id matches, Find
			// returns null, Remove leaves the list unchanged and the view still redraws.
			if (su_user_id > 0) {
				UserUnion mUnionMember = unionMember.Find(c=>c.sys_user_union.su_user_id == su_user_id);
				unionMember.Remove(mUnionMember);
				if (unionUI != null) {
					unionUI.RefreshUnionMember(unionMember);
				}
			}
		}
		//退出联盟
		[CommandID((short)ServerCommand.LeaveUnion)]
		[MethodType(MethodTypeEnum.ReturnCommand)]
		public void LeaveUnion(){
			// Only the current union is cleared; members, applications and baseUnionLevel keep
			// their last values.
			sysUnion = null;
			if (unionUI != null) {
				unionUI.LeaveUnion();
			}
		}

		//获取联盟申请列表
		[CommandID((short)ServerCommand.GetApplyData)]
		[MethodType(MethodTypeEnum.ReturnCommand)]
		public void GetApplyData(List<ApplyData> mApplyData){
			applyData = mApplyData;
			if (unionUI != null) {
				unionUI.RefreshUnionApplyUI();
			}
		}
		//同意申请联盟
		[CommandID((short)ServerCommand.AgreeApply)]
		[MethodType(MethodTypeEnum.ReturnCommand)]
		public void AgreeApply(int suaid){
			// Removes the first entry with this sua_id; with no match, Remove gets null and the
			// list stays as it was.
			ApplyData mApplyData = applyData.Find(c=>c.sua_id == suaid);
			applyData.Remove (mApplyData);
			if (unionUI != null) {
				unionUI.RefreshUnionApplyUI();
			}
		}
		//刷新联盟信息
		[CommandID((short)ClientCommand.UpdateSysUnion)]
		[MethodType(MethodTypeEnum.NotReturnCommand)]
		public void UpdateSysUnion(Sys_Union mSysUnion){
			// Replaces the cached union without recomputing baseUnionLevel or redrawing any view.
			sysUnion = mSysUnion;
		}
	}
}
