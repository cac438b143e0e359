/*
 * Shows one page of the union list and sends paging, apply and cancel requests to the server.
 * RefreshUnionListUI takes the page's unions plus the player's pending applications, refills
 * existing rows, destroys surplus ones and clones new ones from a template. The current and last
 * page indices live in UnionInfoMgr.Instance, and the click handlers change them before sending
 * GetUnionList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameServer.ShareModel;
using GameServer.Model;
using GameServer.BaseModel;
using GameServer.IService;
using Client;

public class UnionListMgr : MonoBehaviour {
    public GameObject[] gos;
    public UIGrid[] grids;
    public UILabel[] labels;
    public UIInput input;
    /// <summary>
    /// Rows currently shown, kept in the same order as the union data they were filled from; the
    /// apply and cancel handlers turn a clicked row into an index through this order.
    /// </summary>
    private List<Transform> unionItemList = new List<Transform>();

    private void SetUnionItemUI(Sys_Union_Apply mUnionApply, UnionData mUnionData, Transform mItemUI) {
        Base_Union_Level baseUnionLevel = GameBaseData.BaseDatas.Base_Union_Levels.Find((Base_Union_Level c) => c.bul_id == mUnionData.sys_union.bul_id);
        mItemUI.FindChild("Label0").GetComponent<UILabel>().text = baseUnionLevel.bul_level.ToString();
        mItemUI.FindChild("Label2").GetComponent<UILabel>().text = mUnionData.sys_union.su_name;
        mItemUI.FindChild("Label4").GetComponent<UILabel>().text = "Lv" + mUnionData.leader_level + mUnionData.leader_name;
        mItemUI.FindChild("Label6").GetComponent<UILabel>().text = mUnionData.sys_union.su_member + "/" + baseUnionLevel.bul_member_limit;
        mItemUI.FindChild("Label8").GetComponent<UILabel>().text = mUnionData.sys_union.su_weath.ToString();
        mItemUI.FindChild("Label10").GetComponent<UILabel>().text = mUnionData.sys_union.su_decl;
        // The apply button shows only when the player has no union and no pending application to
        // this union; the cancel button only when such an application exists.
        mItemUI.FindChild("Btn0").gameObject.SetActive((UnionInfoMgr.Instance.sysUnion == null) && (mUnionApply == null));
        mItemUI.FindChild("Btn1").gameObject.SetActive((UnionInfoMgr.Instance.sysUnion == null) && (mUnionApply != null));
    }

    public void RefreshUnionListUI(List<Sys_Union_Apply> mUnionApplyList, List<UnionData> mUnionDataList) {
        transform.FindChild("Btn4").gameObject.SetActive(UnionInfoMgr.Instance.sysUnion == null);
        transform.FindChild("Btn5").gameObject.SetActive(UnionInfoMgr.Instance.sysUnion != null);
        // Pages are zero-based internally: page 0 with a last index of 4 reads 1/5.
        labels[0].text = (UnionInfoMgr.Instance.unionListPage + 1) + "/" + (UnionInfoMgr.Instance.unionListAllPage + 1);
        labels[1].text = (UnionInfoMgr.Instance.unionListPage + 1).ToString();
        var queueUnionData = new Queue<UnionData>(mUnionDataList);
        // Existing rows are refilled first; once the data runs out, each leftover row is destroyed
        // and i is stepped back so the row shifted into slot i is not skipped.
        for (int i = 0; i < unionItemList.Count; i++) {
            if (queueUnionData.Count > 0) {
                UnionData mUnionData = queueUnionData.Dequeue();
                // Find yields null when no application matches this union, which is what the
                // button visibility in SetUnionItemUI tests.
                Sys_Union_Apply mUnionApply = mUnionApplyList.Find((Sys_Union_Apply c) => c.su_id == mUnionData.sys_union.su_id);
                SetUnionItemUI(mUnionApply, mUnionData, unionItemList[i]);
            } else {
                Destroy(unionItemList[i].gameObject);
                unionItemList.RemoveAt(i);
                i--;
            }
        }
        while (queueUnionData.Count > 0) {
            UnionData mUnionData = queueUnionData.Dequeue();
            Sys_Union_Apply mUnionApply = mUnionApplyList.Find((Sys_Union_Apply c) => c.su_id == mUnionData.sys_union.su_id);
            Transform tItemUI = Instantiate(gos[0].transform) as Transform;
            tItemUI.parent = grids[0].transform;
            tItemUI.localScale = Vector3.one;
            tItemUI.localPosition = Vector3.zero;
            // Click handlers are attached only when a row is created, so refilled rows keep
            // theirs.
            tItemUI.FindChild("Btn0").GetComponent<UIButton>().onClick.Add(new EventDelegate(ApplyAddUnion));
            tItemUI.FindChild("Btn1").GetComponent<UIButton>().onClick.Add(new EventDelegate(CancelAddUnion));
            unionItemList.Add(tItemUI);
            SetUnionItemUI(mUnionApply, mUnionData, tItemUI);
        }
        // Lays the grid out again and scrolls back to the start after rows were added or removed.
        grids[0].repositionNow = true;
        grids[0].GetComponent<UIScrollView>().ResetPosition();
        gos[2].SetActive(UnionInfoMgr.Instance.sysUnion == null);
    }

    public void ClickBtnSkip() {
        int page = 0;
        // The typed page is one-based: with a last page index of 4, inputs 1 to 5 are accepted and
        // 3 requests page 2; anything else restores the current page into the input and shows a
        // message.
        if (int.TryParse(input.value, out page) && page > 0 && page <= (UnionInfoMgr.Instance.unionListAllPage + 1)) {
            UnionInfoMgr.Instance.unionListPage = page - 1;
            CommonMethod.SendMsg(ServerCommand.GetUnionList, new object[] { UnionInfoMgr.Instance.unionListPage }, true);
        } else {
            input.value = (UnionInfoMgr.Instance.unionListPage + 1).ToString();
            WindowsManager.ShowMessage.Show("输入页数不合法!");
        }
    }

    public void ClickBtnLastPage() {
        if (UnionInfoMgr.Instance.unionListPage <= 0) {
            WindowsManager.ShowMessage.Show("已到达第一页!");
            return;
        }
        UnionInfoMgr.Instance.unionListPage--;
        CommonMethod.SendMsg(ServerCommand.GetUnionList, new object[] { UnionInfoMgr.Instance.unionListPage }, true);
    }

    public void ClickBtnNextPage() {
        // unionListAllPage holds the last zero-based page index, so equality means the last page
        // is already shown.
        if (UnionInfoMgr.Instance.unionListPage == UnionInfoMgr.Instance.unionListAllPage) {
            WindowsManager.ShowMessage.Show("已到达最后一页!");
            return;
        }
        UnionInfoMgr.Instance.unionListPage++;
        CommonMethod.SendMsg(ServerCommand.GetUnionList, new object[] { UnionInfoMgr.Instance.unionListPage }, true);
    }

    public void ClickBtnCreat() {
        gos[1].SetActive(true);
    }

    public void BackBase() {
        CommonMethod.SendMsg(ServerCommand.EnterUnion, new object[] { }, true);
    }

    public void ApplyAddUnion() {
        // The clicked button's parent is its row; that row's position in unionItemList picks the
        // union from UnionInfoMgr.Instance.unionDataList, so both lists must share order.
        int index = unionItemList.FindIndex((Transform c) => c == UIButton.current.transform.parent);
        CommonMethod.SendMsg(ServerCommand.ApplyAddUnion, new object[] { UnionInfoMgr.Instance.unionDataList[index].sys_union.su_id }, true);
    }

    public void CancelAddUnion() {
        int index = unionItemList.FindIndex((Transform c) => c == UIButton.current.transform.parent);
        CommonMethod.SendMsg(ServerCommand.CancelAddUnion, new object[] { UnionInfoMgr.Instance.unionDataList[index].sys_union.su_id }, true);
    }
}
