/*
 * Runs the reward panel, which shows the month-card claim state and a list of task rows with their
 * drop rewards. A single instance is kept, either created from the prefab at ASSETPATH on first
 * access or taken from the first object to run Awake. On enable the panel registers itself with
 * RewardInfoMgr, asks the server for month-card data and asks RewardInfoMgr to update tasks. The
 * two interface methods then redraw the month card and the task rows. Task rows are reused,
 * trimmed or cloned so that row i always matches taskInfoList[i], which is how a click finds the
 * task to claim.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Client;
using GameServer.Model;
using GameServer.IService;
using GameServer.BaseModel;
using GameServer.ShareModel;

public class RewardUIMgr : MonoBehaviour, IRewardUIMgr {
    public const string ASSETPATH = "Prefabs/RewardPanel";
    private static RewardUIMgr instance;

    /// <summary>
    /// Only index 0 of gos, grids and btns and indexes 0 to 2 of labels are used. gos[0] is the row
    /// template and grids[0] holds the rows.
    /// </summary>
    public GameObject[] gos;
    public UILabel[] labels;
    public UISprite[] sprites;
    public UIGrid[] grids;
    public UIButton[] btns;

    /// <summary>
    /// Kept in step with taskInfoList by index. ClickTaskBtn depends on this.
    /// </summary>
    List<Transform> taskItemList;
    List<Sys_User_Task> taskInfoList;
    /// <summary>
    /// Three states: no days left shows "未购买", days left but not valid shows "已领取", otherwise the
    /// claim button shows. For example, mLastDay 5 with mValid false shows "已领取".
    /// </summary>
    void IRewardUIMgr.RefreshMonthCardUI(int mLastDay, bool mValid) {
        Base_Recharge mRecharge = GameBaseData.BaseDatas.Base_Recharges.Find(c => c.br_type == (int)RechargeType.MonthCard);
        labels[0].text = mRecharge.br_gold.ToString();
        labels[1].text = "(剩余" + mLastDay + "天)";
        if(mLastDay <= 0) {
            btns[0].gameObject.SetActive(false);
            labels[2].gameObject.SetActive(true);
            labels[2].text = "未购买";
        }
        else if(!mValid) {
            btns[0].gameObject.SetActive(false);
            labels[2].gameObject.SetActive(true);
            labels[2].text = "已领取";
        }
        else {
            btns[0].gameObject.SetActive(true);
            labels[2].gameObject.SetActive(false);
        }
    }
    void IRewardUIMgr.RefreshTaskUI(List<Sys_User_Task> mTaskInfoList) {
        // OrderByDescending is stable, so finished tasks (sut_is_over 1) come first and keep their
        // original order among themselves.
        taskInfoList = new List<Sys_User_Task>(mTaskInfoList.OrderByDescending(c => c.sut_is_over)); //编辑副本
        Queue<Sys_User_Task> mQueue = new Queue<Sys_User_Task>(taskInfoList);
        // Existing rows are refilled first. Rows beyond the task count are destroyed and removed,
        // and i is stepped back so the row that shifts into slot i is not skipped. For example, 5
        // rows and 3 tasks removes the last two.
        for(int i = 0; i < taskItemList.Count; i++)
        {
            if(mQueue.Count > 0)
            {
                Sys_User_Task mTask = mQueue.Dequeue();
                SetTaskItemUI(mTask, taskItemList[i]);
            }
            else
            {
                Destroy(taskItemList[i].gameObject);
                taskItemList.RemoveAt(i);
                i--;
            }
        }
        // Any tasks left over get new rows cloned from the template.
        while(mQueue.Count > 0)
        {
            Sys_User_Task mTask = mQueue.Dequeue();
            Transform mItemUI = Instantiate(gos[0].transform) as Transform;
            mItemUI.parent = grids[0].transform;
            mItemUI.localScale = Vector3.one;
            mItemUI.localPosition = Vector3.zero;
            // The clone carries the template's handlers, so they are cleared before ClickTaskBtn
            // is added, leaving a single handler.
            mItemUI.FindChild("Btn0").GetComponent<UIButton>().onClick.Clear();
            mItemUI.FindChild("Btn0").GetComponent<UIButton>().onClick.Add(new EventDelegate(ClickTaskBtn));
            taskItemList.Add(mItemUI);
            SetTaskItemUI(mTask, mItemUI);
        }
        // Tells the grid to lay the rows out again after rows were added or removed.
        grids[0].repositionNow = true;
    }
    public static RewardUIMgr Instance
    {
        get
        {
            // Unity's bool check also treats a destroyed object as missing, so a destroyed panel
            // is created again.
            if(!instance)
            {
                Initialize();
            }
            return instance;
        }
    }

    public static void Initialize()
    {
        if(!instance)
        {
            Transform mRewardUI = CommonMethod.CreatePrefab(ASSETPATH, "UI Root/WindowCamera", string.Empty);
            instance = mRewardUI.GetComponent<RewardUIMgr>();
        }
    }

    /// <summary>
    /// Only the first registered panel is kept. Later calls leave instance unchanged.
    /// </summary>
    public static void Initialize(RewardUIMgr mRewardUI)
    {
        if(!instance)
        {
            instance = mRewardUI;
        }
    }


    private void Awake()
    {
        Initialize(this);
        // Awake runs before OnEnable, so the row list exists before any task redraw.
        taskItemList = new List<Transform>();
    }

    void OnEnable() {
        // Links RewardInfoMgr to this panel only while it is enabled. OnDisable clears the link.
        RewardInfoMgr.Instance.rewardUI = this;
        CommonMethod.SendMsg(ServerCommand.GetMonthCard, new object[0], true);
        RewardInfoMgr.Instance.UpdateSysUserTask();
    }

    void OnDisable() {
        RewardInfoMgr.Instance.rewardUI = null;
    }

    void SetTaskItemUI(Sys_User_Task mTaskInfo, Transform mItemUI) {
        Base_Task baseTask = GameBaseData.BaseDatas.Base_Tasks.Find(c => c.bt_id == mTaskInfo.bt_id);
        List<Base_Drop> dropItems = GameBaseData.BaseDatas.Base_Drops.FindAll(c => c.bd_group_id == baseTask.bd_group_id);
        mItemUI.FindChild("Label0").GetComponent<UILabel>().text = baseTask.bt_name;
        mItemUI.FindChild("Label1").gameObject.SetActive(false);
        mItemUI.FindChild("Label2").gameObject.SetActive(false);
        mItemUI.FindChild("Label3").gameObject.SetActive(false);
        mItemUI.FindChild("Sprite4").gameObject.SetActive(false);
        UILabel labelItemName = mItemUI.FindChild("Label4").GetComponent<UILabel>();
        labelItemName.text = string.Empty;
        // Each drop adds name, "X", count and two spaces, e.g. two drops give "AX10  BX2  ".
        foreach(var item in dropItems) {
            labelItemName.text += Item.GetItemName(new ItemValue() { nType = item.bd_item_type, nItemID = item.bd_item_id }, false, false) + "X" + item.bd_item_num + "  ";
        }
        UISprite mSprite = mItemUI.FindChild("Sprite2").GetComponent<UISprite>();
        mSprite.atlas = Resources.Load<UIAtlas>(baseTask.bt_altas);
        mSprite.spriteName = baseTask.bt_sprite;
        // Only sut_is_over equal to 1 shows the claim button. Any other value shows "未完成".
        if(mTaskInfo.sut_is_over == 1) {
            mItemUI.FindChild("Btn0").gameObject.SetActive(true);
            mItemUI.FindChild("Label5").gameObject.SetActive(false);
        }
        else {
            mItemUI.FindChild("Btn0").gameObject.SetActive(false);
            mItemUI.FindChild("Label5").gameObject.SetActive(true);
            mItemUI.FindChild("Label5").GetComponent<UILabel>().text = "未完成";
        }
    }

    public void ClickMonthCardBtn() {
        CommonMethod.SendMsg(ServerCommand.GetMonthCardReward, new object[0], true);
    }

    public void ClickTaskBtn() {
        // The clicked button's parent is its row, and the row index is the task index. This holds
        // because both lists are filled in the same order.
        int mIndex = taskItemList.FindIndex(c => c == UIButton.current.transform.parent);
        CommonMethod.SendMsg(ServerCommand.GetTaskReward, new object[] { taskInfoList[mIndex].sut_id }, true);
    }

    public void CloseRewardUI() {
        // GameManager.FirstEnterGame is called before the panel hides.
        GameManager.mInstance.FirstEnterGame();
        gameObject.SetActive(false);
    }

    public void OnClickCDK() {
        transform.FindChild("UI/DI").gameObject.SetActive(false);
        transform.FindChild("GiftCardPanel").gameObject.SetActive(true);
    }
}
