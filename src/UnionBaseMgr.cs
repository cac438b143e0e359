/*
 * Runs a guild window with three views (summary, member list and join requests) on NGUI widgets
 * wired through inspector arrays. The Check and Open methods only send server commands. Redrawing
 * happens when the Refresh methods are called with data, which read shared state from
 * UnionInfoMgr.Instance and the player's ids from GameRoleData. Member and request rows are kept
 * in lists and reused between refreshes. Row button handlers map a clicked row back to its data by
 * position, so each list must stay in the same order as the data it was built from.
 * OpenMemberAdminUI stores clickedMember, which TransferUnion and TickOutMember read afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Client;
using GameServer.BaseModel;
using GameServer.Model;
using GameServer.ShareModel;
using GameServer.IService;
using static WindowsManager;

public class UnionBaseMgr : MonoBehaviour
{
    /// <summary>
    /// Fixed-position slots: 2 and 7 are templates cloned for member and request rows, 4, 5 and 6
    /// are popups, and 3 and 8 are shown only to the leader.
    /// </summary>
    public GameObject[] gos;
    public UIToggle[] toggles;
    public UILabel[] labels;
    public UIGrid[] grids;
    public UIInput[] inputs;
    /// <summary>
    /// Rows in the order they were filled; the row at position i is treated as
    /// UnionInfoMgr.Instance.unionMember[i] when its button is clicked.
    /// </summary>
    List<Transform> memberItemList = new List<Transform>();
    List<Transform> applyItemList = new List<Transform>();
    /// <summary>
    /// Set when a member row's button opens the admin popup, then read by the transfer and kick
    /// actions, so those must run after OpenMemberAdminUI.
    /// </summary>
    UserUnion clickedMember;

    #region 基础界面
    public void RefreshBaseUI(Sys_Union mSysUnion)
    {
        #region 公告
        labels[0].text = mSysUnion.su_desc;
        #endregion

        #region 公会名字
        labels[1].text = mSysUnion.su_name;
        #endregion

        #region 公会人数
        // The count comes from the argument but the limit and level come from UnionInfoMgr's level
        // data, e.g. 12 members with a limit of 30 shows "12/30".
        labels[2].text = mSysUnion.su_member + "/" + UnionInfoMgr.Instance.baseUnionLevel.bul_member_limit;
        #endregion

        #region 公会等级
        labels[3].text = UnionInfoMgr.Instance.baseUnionLevel.bul_level.ToString();
        #endregion

        #region 公会财富
        labels[4].text = mSysUnion.su_weath.ToString();
        #endregion

        #region 公会管理按钮
        // The leader is found by comparing the union's leader suu_id with the player's own suu_id.
        if (mSysUnion.su_leader_suu_id == GameRoleData.RoleData.roleInfo.Sys_User_Union.suu_id)
        {
            gos[3].SetActive(true);
            gos[8].SetActive(true);
        }
        else
        {
            gos[3].SetActive(false);
            gos[8].SetActive(false);
        }
        #endregion
    }
    #endregion

    #region 成员界面
    void SetMemberItemUI(UserUnion mMemberData, Transform mItemUI)
    {
        UISprite headSprite0 = mItemUI.FindChild("Head/Sprite0").GetComponent<UISprite>();
        UISprite headSprite1 = mItemUI.FindChild("Head/Sprite1").GetComponent<UISprite>();
        // A null result from Find is passed straight to Item.ShowItem for the head icon.
        Base_Baby baseBaby = GameBaseData.BaseDatas.Base_Babys.Find(c => c.bb_id == mMemberData.bb_id);
        Item.ShowItem(baseBaby, headSprite1, headSprite0);

        if (mMemberData.sys_user_union.suu_id == UnionInfoMgr.Instance.sysUnion.su_leader_suu_id)
            mItemUI.FindChild("Label0").GetComponent<UILabel>().text = "盟主";
        else
            mItemUI.FindChild("Label0").GetComponent<UILabel>().text = "成员";

        mItemUI.FindChild("Label1").GetComponent<UILabel>().text = mMemberData.su_name;
        mItemUI.FindChild("Label2").GetComponent<UILabel>().text = "离线" + mMemberData.leave_day + "天";
        mItemUI.FindChild("Label4").GetComponent<UILabel>().text = mMemberData.su_FC.ToString();
        mItemUI.FindChild("Label6").GetComponent<UILabel>().text = mMemberData.ranking.ToString();
        mItemUI.FindChild("Label8").GetComponent<UILabel>().text = mMemberData.sys_user_union.suu_weath.ToString();

        // The leader sees Btn0 on every row but their own, and anyone else sees it only on their
        // own row. So in a 3-member union the leader gets 2 buttons and a member gets 1.
        if (GameRoleData.RoleData.roleInfo.Sys_User_Union.suu_id == UnionInfoMgr.Instance.sysUnion.su_leader_suu_id)
        {
            if (mMemberData.sys_user_union.suu_id == UnionInfoMgr.Instance.sysUnion.su_leader_suu_id)
                mItemUI.FindChild("Btn0").gameObject.SetActive(false);
            else
                mItemUI.FindChild("Btn0").gameObject.SetActive(true);
        }
        else if (mMemberData.sys_user_union.suu_id == GameRoleData.RoleData.roleInfo.Sys_User_Union.suu_id)
            mItemUI.FindChild("Btn0").gameObject.SetActive(true);
        else
            mItemUI.FindChild("Btn0").gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills existing rows in order, destroys leftover rows when the list shrank and clones new
    /// rows when it grew. For example, 5 rows and 3 members reuse rows 0 to 2 and destroy rows 3
    /// and 4.
    /// </summary>
    public void RefreshUnionMember(List<UserUnion> mUnionMember)
    {
        Queue<UserUnion> memberQueue = new Queue<UserUnion>(mUnionMember);

        for (int i = 0; i < memberItemList.Count; i++)
        {
            if (memberQueue.Count > 0)
            {
                UserUnion memberData = memberQueue.Dequeue();
                SetMemberItemUI(memberData, memberItemList[i]);
            }
            else
            {
                Destroy(memberItemList[i].gameObject);
                memberItemList.RemoveAt(i);
                // RemoveAt shifts the next row down into slot i, so stepping i back keeps that row
                // from being skipped.
                i--;
            }
        }

        while (memberQueue.Count > 0)
        {
            UserUnion memberData = memberQueue.Dequeue();

            Transform memberItemUI = Instantiate(gos[2].transform) as Transform;

            // Assigning parent keeps the world transform, so scale and local position are reset
            // afterwards to sit correctly in the grid.
            memberItemUI.parent = grids[0].transform;

            memberItemUI.localScale = Vector3.one;
            memberItemUI.localPosition = Vector3.zero;
            // The click handler is added only when a row is created; reused rows keep the handler
            // they already have.
            memberItemUI.FindChild("Btn0").GetComponent<UIButton>().onClick.Add(new EventDelegate(OpenMemberAdminUI));
            memberItemList.Add(memberItemUI);
            SetMemberItemUI(memberData, memberItemUI);
        }

        // Asks the grid to lay out its children again, then scrolls the view back to its start.
        grids[0].repositionNow = true;
        grids[0].GetComponent<UIScrollView>().ResetPosition();
    }
    #endregion

    #region 申请界面
    void SetApplyItemUI(ApplyData mApplyData, Transform mItemUI)
    {
        UISprite headSprite0 = mItemUI.FindChild("Head/Sprite0").GetComponent<UISprite>();
        UISprite headSprite1 = mItemUI.FindChild("Head/Sprite1").GetComponent<UISprite>();
        Base_Baby baseBaby = GameBaseData.BaseDatas.Base_Babys.Find(c => c.bb_id == mApplyData.bb_id);
        Item.ShowItem(baseBaby, headSprite1, headSprite0);
        mItemUI.FindChild("Label0").GetComponent<UILabel>().text = mApplyData.su_name;
        mItemUI.FindChild("Label2").GetComponent<UILabel>().text = mApplyData.su_level.ToString();
        mItemUI.FindChild("Label4").GetComponent<UILabel>().text = mApplyData.su_FC.ToString();
        mItemUI.FindChild("Label6").GetComponent<UILabel>().text = mApplyData.ranking.ToString();
    }

    /// <summary>
    /// Reads the request list from UnionInfoMgr rather than from an argument, using the same reuse,
    /// destroy and clone steps as the member list.
    /// </summary>
    public void RefreshUnionApplyUI()
    {
        Queue<ApplyData> applyQueue = new Queue<ApplyData>(UnionInfoMgr.Instance.applyData);

        for (int i = 0; i < applyItemList.Count; i++)
        {
            if (applyQueue.Count > 0)
            {
                ApplyData applyData = applyQueue.Dequeue();
                SetApplyItemUI(applyData, applyItemList[i]);
            }
            else
            {
                Destroy(applyItemList[i].gameObject);
                applyItemList.RemoveAt(i);
                i--;
            }
        }

        while (applyQueue.Count > 0)
        {
            ApplyData applyData = applyQueue.Dequeue();

            Transform applyItemUI = Instantiate(gos[7].transform) as Transform;

            applyItemUI.parent = grids[1].transform;
            applyItemUI.localScale = Vector3.one;
            applyItemUI.localPosition = Vector3.zero;
            // Both handlers find their request by the row's position in applyItemList.
            applyItemUI.FindChild("Btn0").GetComponent<UIButton>().onClick.Add(new EventDelegate(ClickAgreeApplyBtn));
            applyItemUI.FindChild("Btn1").GetComponent<UIButton>().onClick.Add(new EventDelegate(ClickRefuseApplyBtn));
            applyItemList.Add(applyItemUI);

            SetApplyItemUI(applyData, applyItemUI);
        }

        grids[1].repositionNow = true;
        grids[1].GetComponent<UIScrollView>().ResetPosition();
    }
    #endregion

    #region 切换界面操作
    /// <summary>
    /// Sends the request only and changes no UI here.
    /// </summary>
    public void CheckBaseUI()
    {
        CommonMethod.SendMsg(ServerCommand.EnterUnion, new object[0], true);
    }
    
    public void CheckMemberUI()
    {
        CommonMethod.SendMsg(ServerCommand.GetUserUnion, new object[0], true);
    }

    public void CheckApplyUI()
    {
        CommonMethod.SendMsg(ServerCommand.GetApplyData, new object[0], true);        
    }
    
    #endregion

    #region 发送服务器指令
    public void OpenUnionList()
    {
        // Sends a single argument of 0 with the request.
        CommonMethod.SendMsg(ServerCommand.GetUnionList, new object[] { 0 }, true);
    }
    #endregion

    #region 基础界面交互操作

    /// <summary>
    /// Hides this panel before handing control to the facility manager.
    /// </summary>
    public void OpenIncenseUI()
    {
        this.gameObject.SetActive(false);
        UnionUIMgr.Instance.unionFacilityMgr.OpenIncenseUI();
    }

    public void OpenUnionStoreUI()
    {
        this.gameObject.SetActive(false);
        UnionUIMgr.Instance.unionFacilityMgr.OpenUnionStoreUI();
    }

    public void OpenDonateUI()
    {
        this.gameObject.SetActive(false);
        UnionUIMgr.Instance.unionFacilityMgr.OpenUnionDonateUI();
    }

    public void OpenBaseAdminUI()
    {
        gos[5].SetActive(true);
    }

    public void CloseBaseAdminUI()
    {
        gos[5].SetActive(false);
    }

    public void OpenEditDescUI()
    {
        gos[6].SetActive(true);
        gos[6].transform.FindChild("Label0").GetComponent<UILabel>().text = "修改公告";
        inputs[0].value = string.Empty;
        inputs[0].label.text = "公告不得超过20字";
        // Replaces entry 0 instead of adding one, so the shared confirm button runs only the edit
        // chosen last; this needs onClick to already hold at least one entry.
        gos[6].transform.FindChild("Btn1").GetComponent<UIButton>().onClick[0] = new EventDelegate(EditUnionDesc);
    }

    /// <summary>
    /// Updates the cached union, the visible label and the success message right after sending,
    /// without waiting for a reply.
    /// </summary>
    public void EditUnionDesc()
    {
        CommonMethod.SendMsg(ServerCommand.EditUnionDesc, new object[] { inputs[0].value }, true);
        UnionInfoMgr.Instance.sysUnion.su_desc = inputs[0].value;
        labels[0].text = inputs[0].value;
        WindowsManager.ShowMessage.Show("修改成功");
        gos[6].SetActive(false);
    }

    public void OpenEditDeclUI()
    {
        gos[6].SetActive(true);
        gos[6].transform.FindChild("Label0").GetComponent<UILabel>().text = "修改宣言";
        inputs[0].value = string.Empty;
        inputs[0].label.text = "宣言不得超过20字";
        gos[6].transform.FindChild("Btn1").GetComponent<UIButton>().onClick[0] = new EventDelegate(EditUnionDecl);
    }

    public void EditUnionDecl()
    {
        CommonMethod.SendMsg(ServerCommand.EditUnionDecl, new object[] { inputs[0].value }, true);
        // Only the cached union copy changes, because no label in this panel shows the
        // declaration.
        UnionInfoMgr.Instance.sysUnion.su_decl = inputs[0].value;
        WindowsManager.ShowMessage.Show("修改成功");
        gos[6].SetActive(false);
    }

    public void CloseEditUI()
    {
        gos[6].SetActive(false);
    }

    #endregion

    #region 成员界面交互操作

    public void OpenMemberAdminUI()
    {
        // Maps the clicked row to a member by its position. This relies on memberItemList having
        // been built from UnionInfoMgr.Instance.unionMember in the same order.
        int index = memberItemList.FindIndex(c => c == UIButton.current.transform.parent);
        clickedMember = UnionInfoMgr.Instance.unionMember[index];
        gos[4].SetActive(true);
        // The leader can use Btn1 and Btn2 on other members but never Btn3. A non-leader can use
        // only Btn3, and only on their own row.
        if (UnionInfoMgr.Instance.sysUnion.su_leader_suu_id == GameRoleData.RoleData.roleInfo.Sys_User_Union.suu_id)
        {
            if (clickedMember.sys_user_union.su_user_id == GameRoleData.RoleData.roleInfo.Sys_User.su_user_id)
            {
                gos[4].transform.FindChild("Btn1").GetComponent<UIButton>().isEnabled = false;
                gos[4].transform.FindChild("Btn2").GetComponent<UIButton>().isEnabled = false;
            }
            else
            {
                gos[4].transform.FindChild("Btn1").GetComponent<UIButton>().isEnabled = true;
                gos[4].transform.FindChild("Btn2").GetComponent<UIButton>().isEnabled = true;
            }
            gos[4].transform.FindChild("Btn3").GetComponent<UIButton>().isEnabled = false;
        }
        else
        {
            gos[4].transform.FindChild("Btn1").GetComponent<UIButton>().isEnabled = false;
            gos[4].transform.FindChild("Btn2").GetComponent<UIButton>().isEnabled = false;
            if (clickedMember.sys_user_union.su_user_id == GameRoleData.RoleData.roleInfo.Sys_User.su_user_id)
                gos[4].transform.FindChild("Btn3").GetComponent<UIButton>().isEnabled = true;
            else
                gos[4].transform.FindChild("Btn3").GetComponent<UIButton>().isEnabled = false;
        }
    }

    public void ClickTransferBtn()
    {
        PopUpPanel.Open("是否转让公会", TransferUnion);
    }

    public void TransferUnion()
    {
        // Transfer sends the member's suu_id, while kicking sends su_user_id.
        CommonMethod.SendMsg(ServerCommand.TransferUnion, new object[] { clickedMember.sys_user_union.suu_id }, true);
        gos[4].SetActive(false);
    }

    public void ClickTickOutBtn()
    {
        PopUpPanel.Open("是否踢出公会", TickOutMember);
    }

    public void TickOutMember()
    {
        CommonMethod.SendMsg(ServerCommand.TickOutMember, new object[] { clickedMember.sys_user_union.su_user_id }, true);
        gos[4].SetActive(false);
    }

    public void ClickLeaveUnionBtn()
    {
        PopUpPanel.Open("是否离开公会", LeaveUnion);
    }

    public void LeaveUnion()
    {
        // Unlike transfer and kick, this leaves the admin popup open.
        CommonMethod.SendMsg(ServerCommand.LeaveUnion, new object[0], true);
    }

    public void CloseMemberAdminUI()
    {
        gos[4].SetActive(false);
    }

    #endregion

    #region 申请界面交互操作

    public void ClickAgreeApplyBtn()
    {
        int index = applyItemList.FindIndex(c => c == UIButton.current.transform.parent);
        // The request stays in applyData and its row stays on screen; nothing local changes after
        // agreeing.
        CommonMethod.SendMsg(ServerCommand.AgreeApply, new object[] { UnionInfoMgr.Instance.applyData[index].sua_id }, true);
    }

    public void ClickRefuseApplyBtn()
    {
        int index = applyItemList.FindIndex(c => c == UIButton.current.transform.parent);
        CommonMethod.SendMsg(ServerCommand.RefuseApply, new object[] { UnionInfoMgr.Instance.applyData[index].sua_id }, true);
        // Removes the request locally after sending and redraws, which reuses the remaining rows
        // and destroys the last one.
        UnionInfoMgr.Instance.applyData.RemoveAt(index);
        RefreshUnionApplyUI();
    }

    #endregion
}
