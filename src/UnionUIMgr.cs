/*
 * Root controller of the union window that switches between the list, base and facility sub-panels
 * and forwards data to them. One instance is kept in a static field, taken from the first one to
 * wake or created from a prefab on demand. While enabled it registers itself with UnionInfoMgr and
 * sends EnterUnion; the IUnionUIMgr methods then route each refresh to the matching sub-manager.
 */
using UnityEngine;
using System.Collections.Generic;
using GameServer.ShareModel;
using GameServer.Model;
using GameServer.BaseModel;
using GameServer.IService;
using Client;

public class UnionUIMgr : MonoBehaviour, IUnionUIMgr {
    public const string ASSETPATH = "Prefabs/FightingPanel";
    public GameObject[] gos;
    public UnionListMgr unionListMgr;
    public UnionBaseMgr unionBaseMgr;
    public UnionFacilityMgr unionFacilityMgr;
    private static UnionUIMgr instance;
    /// <summary>
    /// Reading Instance before any window exists loads the prefab under the window camera and takes
    /// its component.
    /// </summary>
    public static UnionUIMgr Instance {
        get {
            if (!instance) {
                Initialize();
            }
            return instance;
        }
    }

    public static void Initialize() {
        if (!instance) {
            Transform tUI = CommonMethod.CreatePrefab(UnionUIMgr.ASSETPATH, "UI Root/WindowCamera", string.Empty);
            instance = tUI.GetComponent<UnionUIMgr>();
        }
    }

    public static void Initialize(UnionUIMgr mInstance) {
        if (!instance) {
            instance = mInstance;
        }
    }

    /// <summary>
    /// A window already placed in the scene claims the static slot only if none is set yet.
    /// </summary>
    void Awake() {
        if (!instance) {
            Initialize(this);
        }
    }

    void OnEnable() {
        UnionInfoMgr.Instance.unionUI = this;
        CommonMethod.SendMsg(ServerCommand.EnterUnion, new object[] { }, true);
    }

    void OnDisable() {
        UnionInfoMgr.Instance.unionUI = null;
    }

    /// <summary>
    /// Shows the root and the list panel, hiding the base and facility panels, before filling the
    /// list.
    /// </summary>
    void IUnionUIMgr.RefreshUnionList(List<Sys_Union_Apply> mUnionApplyList, List<UnionData> mUnionDataList) {
        gos[0].SetActive(true);
        unionListMgr.gameObject.SetActive(true);
        unionBaseMgr.gameObject.SetActive(false);
        unionFacilityMgr.gameObject.SetActive(false);
        unionListMgr.RefreshUnionListUI(mUnionApplyList, mUnionDataList);
    }

    void IUnionUIMgr.RefreshUnionBase(Sys_Union mSysUnion) {
        gos[0].SetActive(true);
        gos[1].SetActive(false);
        unionBaseMgr.gameObject.SetActive(true);
        unionListMgr.gameObject.SetActive(false);
        unionFacilityMgr.gameObject.SetActive(false);
        unionBaseMgr.RefreshBaseUI(mSysUnion);
    }

    void IUnionUIMgr.RefreshUnionMember(List<UserUnion> mUnionMember) {
        unionBaseMgr.RefreshUnionMember(mUnionMember);
    }

    void IUnionUIMgr.RefreshUnionIncenseLog(List<Sys_Union_Incense> mUnionIncenseLog) {
        // The log is refreshed first, then the incense view from the union currently held in
        // UnionInfoMgr.
        unionFacilityMgr.RefreshUnionIncenseLog(mUnionIncenseLog);
        unionFacilityMgr.RefreshIncenseUI(UnionInfoMgr.Instance.sysUnion);
    }

    void IUnionUIMgr.RefreshUnionDonateUI() {
        unionFacilityMgr.RefreshUnionDonateUI();
    }

    void IUnionUIMgr.RefreshUnionStoreUI() {
        unionFacilityMgr.RefreshUnionStoreUI();
    }

    void IUnionUIMgr.RefreshUnionApplyUI() {
        unionBaseMgr.RefreshUnionApplyUI();
    }

    void IUnionUIMgr.LeaveUnion() {
        WindowsManager.OpenWindow((int)WindowsType.Home);
    }

}
