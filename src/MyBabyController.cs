/*
 * Drives the baby formation panel. It lists the babies placed in fight or help positions, shows
 * the selected baby's stats, fates, equipment and upanishad slots, and opens other windows for the
 * panel's actions. OnEnable rebuilds the slot list with UpdateBabyList and then fills the detail
 * area with UpdateBabyInfo, and every assignment to CurrBabyIndex runs that refresh again. When
 * the static OtherPlayerInfo is set, the panel shows that player read-only, and OnDisable clears
 * it. Two coroutines compare new values with a stored snapshot to pop up attribute changes and
 * count the FC label up, and InitTempValue stops them and wipes that snapshot.
 */
using GameServer;
using GameServer.BaseModel;
using GameServer.Model;
using GameServer.ShareModel;
using Client;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UserData = GameServer.Service.Fight.RoleDatas.UserData;
using BabyData = GameServer.Service.Fight.RoleDatas.BabyData;

/// <summary>
/// 宝宝控制器
/// </summary>
public class MyBabyController : MonoBehaviour
{
    /// <summary>
    /// Chooses which babies are listed (Fight takes sub_equip_pos &gt;= 128, Help takes 1 to 127),
    /// which formation rows count toward the open slots, which per-baby data list is read and which
    /// window OnClickFormation opens.
    /// </summary>
    public FormationType formationType = FormationType.Fight;
    /// <summary>
    /// Number of open slots, recomputed by UpdateBabyList. It is static, so it is shared by every
    /// instance of the panel.
    /// </summary>
    public static int MaxBabyCount;
    /// <summary>
    /// Set at the end of OnEnable and cleared in OnDisable, so it is non-null only while a panel is
    /// enabled.
    /// </summary>
    public static MyBabyController mInstance;

    public List<Sys_User_Baby> BabyDatas = new List<Sys_User_Baby>();//宝宝列表
    /// <summary>
    /// -1 means nothing is selected, and UpdateBabyInfo then blanks the whole detail area.
    /// </summary>
    private int currBabyIndex = -1;//当前选中宝宝索引

    public Transform OtherFunction;
    public Transform FormationBabys;
    public UILabel LabelBabyName;
    public UILabel LabelBabyLevel;
    public UILabel LabelBabyFC;
    public UILabel LabelType;
    public Transform Stars;
    public UILabel LabelBabyHP;
    public UILabel LabelBabyATC;
    public UILabel LabelBabyINP;
    public UILabel LabelBabyDEF;
    public Transform BabyFates;
    public Transform BabyEquipments;
    public Transform BabyUpanishads;

    /// <summary>
    /// Snapshot of the last values shown. Zero means no snapshot yet, so the coroutines show no
    /// change messages on a first display.
    /// </summary>
    private int tempFC = 0;
    private int tempHP = 0;
    private int tempATC = 0;
    private int tempDEF = 0;
    private int tempINP = 0;
    private int tempHIT = 0;
    private int tempAGL = 0;
    private int tempCRI = 0;
    private int tempTGN = 0;

    /// <summary>
    /// sub_id of the baby the FC and attribute snapshots belong to. Change messages appear only
    /// when that same baby is shown again.
    /// </summary>
    private long FC_baby_id = 0;
    private long Attribute_baby_id = 0;

    /// <summary>
    /// Stop UpdateBabyInfo from starting a second copy of a coroutine while one is still running.
    /// </summary>
    private bool isShowingFC = false;
    private bool isShowingAttribute = false;

    /// <summary>
    /// Must be set before the panel is enabled, because OnEnable reads it to choose between own and
    /// read-only mode. OnDisable sets it back to null.
    /// </summary>
    public static RoleData OtherPlayerInfo = null;//当前其他玩家信息（仅用于查看其他玩家信息）

    public int CurrBabyIndex
    {
        get { return currBabyIndex; }
        // Picking a different index stops the coroutines and zeroes the snapshot, so the new
        // baby's values are not diffed against the old one's. Every assignment, even to the same
        // index, refreshes the details.
        set
        {
            if (value != currBabyIndex)
            {
                InitTempValue();
            }
            currBabyIndex = value;
            UpdateBabyInfo();
        }
    }

    void OnEnable()
    {
        // Fight mode with own data subscribes UpdateInfo to the baby and equipment change
        // delegates (true adds it; OnDisable passes false), hides the back button, shows the
        // function buttons and turns the collider off. Viewing another player does the reverse and
        // destroys the guide arrow kept under key 302 if one exists.
        if (formationType == FormationType.Fight)//当预制为出战阵型时，创建新手指引并启用相应委托
        {
            if (OtherPlayerInfo == null)
            {
                //添加宝宝、装备调用委托
                GameManager.AddBabyDelegate(UpdateInfo, true);
                GameManager.AddEquipmentDelegate(UpdateInfo, true);
                transform.FindChild("Background/BtnBack").gameObject.SetActive(false);//返回按钮
                transform.FindChild("Background/Buttons").gameObject.SetActive(true);//功能按钮
                transform.GetComponent<BoxCollider>().enabled = false;

                //查看新手指引点击阵型按钮
                WindowsManager.CheckNewPlayerGuide(302);
            }
            else
            {
                transform.FindChild("Background/BtnBack").gameObject.SetActive(true);//返回按钮
                transform.FindChild("Background/Buttons").gameObject.SetActive(false);//功能按钮
                transform.GetComponent<BoxCollider>().enabled = true;

                //新手指引-点击查看宝宝
                if (WindowsManager.NewPlayerGuide.ContainsKey(302))
                {
                    GameObject go = GameObject.Find(WindowsManager.NewPlayerGuide[302].GuideArrowPath);
                    if (go != null)
                    {
                        Destroy(go);
                        WindowsManager.NewPlayerGuide[302].ArrowisCreated = false;
                    }
                }

            }
        }

        // UpdateBabyList assigns CurrBabyIndex only when the list is empty, so a kept selection is
        // not refreshed there.
        UpdateBabyList();

        // A kept selection is not set again during the list refresh, so the panel is filled here;
        // an index past the end of a shrunken list is pulled back by UpdateBabyInfo.
        if (CurrBabyIndex >= 0)
        {
            UpdateBabyInfo();
        }
        mInstance = this;
    }

    void OnDisable()
    {
        mInstance = null;
        // For own data this unsubscribes the delegates and asks GameManager to refresh player
        // info. For another player it clears OtherPlayerInfo, so the next opening shows own data.
        if (OtherPlayerInfo == null)
        {
            //去除添加宝宝、装备的委托调用
            GameManager.AddBabyDelegate(UpdateInfo, false);
            GameManager.AddEquipmentDelegate(UpdateInfo, false);

            if (GameManager.mInstance != null)
            {
                GameManager.mInstance.UpdatePlayerInfo();
            }
        }
        else
        {
            OtherPlayerInfo = null;
        }
        // Zeroes the snapshot so a reopened panel shows no change messages against values from the
        // previous opening.
        InitTempValue();
    }

    /// <summary>
    /// 刷新已选择的宝宝信息（含属性、装备、命运纹）
    /// </summary>
    public void UpdateBabyInfo()
    {
        // Clamps a stale index by assigning the property, which calls this method again with a
        // valid index, so this call returns at once. Example: Count 2 and index 3 gives index 1,
        // and that baby is shown. Count 0 gives -1 and the cleared view.
        if (CurrBabyIndex >= BabyDatas.Count)
        {
            CurrBabyIndex = BabyDatas.Count - 1;
            return;
        }
        // No selection blanks every label, turns all stars off, clears the fate labels and empties
        // every equipment and upanishad slot with its hint hidden.
        if (CurrBabyIndex < 0)
        {
            LabelBabyName.text = "暂无";
            LabelBabyLevel.text = string.Empty;
            LabelBabyFC.text = string.Empty;
            for (int i = 0; i < Stars.childCount; i++)
            {
                Stars.FindChild(i + "/Light").gameObject.SetActive(false);
            }
            LabelBabyHP.text = string.Empty;
            LabelBabyATC.text = string.Empty;
            LabelBabyINP.text = string.Empty;
            LabelBabyDEF.text = string.Empty;
            for (int i = 0; i < BabyFates.childCount; i++)
            {
                UILabel fateName = BabyFates.FindChild("LabelFate" + i).GetComponent<UILabel>();
                fateName.text = string.Empty;
            }
            for (int i = 0; i < BabyEquipments.childCount; i++)
            {
                Transform equipment = BabyEquipments.GetChild(i);
                equipment.FindChild("Equipment").GetComponent<EquipmentObject>().UserEquipment = null;
                equipment.FindChild("Hint").transform.localScale = Vector3.zero;
            }
            for (int i = 0; i < BabyUpanishads.childCount; i++)
            {
                Transform upanishad = BabyUpanishads.GetChild(i);
                upanishad.FindChild("Equipment").GetComponent<EquipmentObject>().UserEquipment = null;
                upanishad.FindChild("Hint").transform.localScale = Vector3.zero;
            }
            return;
        }

        // Own role data unless another player is being viewed. The equipment and fate checks below
        // use the same source.
        RoleData currPlayer = OtherPlayerInfo == null ? Client.GameRoleData.RoleData.roleInfo : OtherPlayerInfo;
        Sys_User_Baby userBaby = BabyDatas[CurrBabyIndex];
        Base_Baby baseBaby = Client.GameBaseData.BaseDatas.Base_Babys.FirstOrDefault(c => c.bb_id == userBaby.bb_id);
        // UserData is built from the whole role to get computed fight attributes. The baby's entry
        // is then found by sub_id in the fight or help list, chosen by formationType.
        UserData user = new UserData(currPlayer);//用于生成已穿戴的宝宝数据

        BabyData babyData = null;//宝宝数据
        if (formationType == FormationType.Fight)//宝宝出战数据
            babyData = user.user_equip_babys.FirstOrDefault(c => c.sys_user_baby.sub_id == userBaby.sub_id);
        else//宝宝助战数据
            babyData = user.user_help_baby.FirstOrDefault(c => c.sys_user_baby.sub_id == userBaby.sub_id);

        LabelType.text = "定位:" + baseBaby.bb_grow_type;

        //宝宝基础数据
        LabelBabyName.text = baseBaby.bb_name;
        LabelBabyLevel.text = "Lv" + userBaby.sub_level;

        //宝宝星级信息
        for (int i = 0; i < Stars.childCount; i++)
        {
            // Star children are named "0", "1" and so on, and star i lights when i < sub_star.
            // Example: sub_star 3 lights stars 0, 1 and 2.
            Stars.FindChild(i + "/Light").gameObject.SetActive(i < userBaby.sub_star);
        }

        //宝宝属性界面>>>>>>>>

        LabelBabyHP.text = GameLanguage.AttributeText[(int)AttributeType.HP] + ":" + babyData.fightAttribute.base_attribute.ba_HP;
        LabelBabyATC.text = GameLanguage.AttributeText[(int)AttributeType.ATC] + ":" + babyData.fightAttribute.base_attribute.ba_ATC;
        LabelBabyDEF.text = GameLanguage.AttributeText[(int)AttributeType.DEF] + ":" + babyData.fightAttribute.base_attribute.ba_DEF;
        LabelBabyINP.text = GameLanguage.AttributeText[(int)AttributeType.INP] + ":" + babyData.fightAttribute.base_attribute.ba_INP;

        //宝宝战力信息
        if (OtherPlayerInfo == null)
        {
            // With own data, the FC label is written by FCAnimation and the popups come from
            // ShowAttributeMessage. A refresh that arrives while one of them runs starts nothing
            // new. For another player, the FC is written directly.
            if (!isShowingAttribute)
                StartCoroutine(ShowAttributeMessage(babyData));
            if (!isShowingFC)
                StartCoroutine(FCAnimation(babyData));
        }
        else
            LabelBabyFC.text = babyData.sys_user_baby.sub_FC.ToString();

        // Fate label i shows the i-th Base_Fate row with this bb_id, in table order. Labels beyond
        // the number of rows are blanked.
        List<Base_Fate> fates = Client.GameBaseData.BaseDatas.Base_Fates.Where(c => c.bb_id == baseBaby.bb_id).ToList();
        for (int i = 0; i < BabyFates.childCount; i++)
        {
            UILabel fateName = BabyFates.FindChild("LabelFate" + i).GetComponent<UILabel>();
            if (i < fates.Count)
            {
                FateState fateState;
                // JudgeBabyFate returns the state. Locked shows "????", UnLocked shows the plain
                // name, and Reach shows the name with a quality color prefix.
                CommonMethod.JudgeBabyFate(currPlayer, userBaby, fates[i], out fateState);
                if (fateState == FateState.Locked)//未解锁|不显示名称或文字提示解锁宝宝等级
                    fateName.text = "????";
                else if (fateState == FateState.UnLocked)//已解锁|文字提示继续提升命运值
                    fateName.text = fates[i].bf_name;
                else if (fateState == FateState.Reach)//已达条件|文字提示继续提升命运值
                {
                    // Raises the quality used for the color to at least 10503. A value of 10501
                    // becomes 10503, while 10505 stays as it is.
                    int quality = fates[i].bf_unlock_qulatity <= 10503 ? 10503 : fates[i].bf_unlock_qulatity;
                    fateName.text = Item.GetQualityColor(quality) + fates[i].bf_name;
                }
            }
            else
                fateName.text = string.Empty;
        }

        //宝宝装备信息
        List<string> slotConfigs = baseBaby.bb_equipment.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();//装备配置集合
        for (int i = 0; i < BabyEquipments.childCount; i++)//高级装备
        {
            bool isShowingHint = false;//是否显示可更换装备提示
            Transform equipment = BabyEquipments.GetChild(i);
            List<string> slotConfig = slotConfigs[0].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();//装备配置信息
            // The child is renamed to the slot type so OnClickEquipment can read the type back
            // with int.Parse(go.name).
            equipment.name = slotConfig[0];
            int quality = int.Parse(slotConfig[1]);
            // The Type label shows the first two characters of the position text for this slot
            // type.
            equipment.FindChild("Type").GetComponent<UILabel>().text = GameLanguage.EquipmentPosText[int.Parse(slotConfig[0])].Substring(0, 2);
            Sys_User_Equipment sEquipment = null;//装备数据
            // A slot opens once the baby's sub_quality reaches the entry's quality. A locked slot
            // keeps sEquipment null, so it shows no item and no hint.
            if (quality <= userBaby.sub_quality)
            {
                equipment.FindChild("Locked").gameObject.SetActive(false);
                // An item matches this slot by the baby's sub_id and a sue_equip_type equal to the
                // slot type. Here it must be below TypeLine, while the upanishad loop requires
                // above TypeLine.
                sEquipment = currPlayer.Sys_User_Equipments.FirstOrDefault(c => c.sub_id == userBaby.sub_id && c.sue_equip_type < (int)EquipType.TypeLine && c.sue_equip_type == int.Parse(equipment.name));
                if (OtherPlayerInfo == null)
                {
                    // The hint shows when BabyHintList has an entry for this baby and slot type.
                    // OnClickEquipment removes those entries when the slot is clicked.
                    if (CheckHint.BabyHintList.Exists(c => c.sub_id == userBaby.sub_id && c.sue_equip_type == int.Parse(equipment.name)))
                        isShowingHint = true;
                }
            }
            else
            {
                equipment.FindChild("Locked").gameObject.SetActive(true);
            }
            equipment.FindChild("Equipment").GetComponent<EquipmentObject>().UserEquipment = sEquipment;
            equipment.FindChild("Hint").transform.localScale = isShowingHint ? Vector3.one : Vector3.zero;
            // List.Remove deletes the first element equal to this string, which is the head just
            // used.
            slotConfigs.Remove(slotConfigs[0]);
        }
        // Continues on the remaining entries. The slot type indexes UpanishadTypeText instead of
        // EquipmentPosText.
        for (int i = 0; i < BabyUpanishads.childCount; i++)//奥义
        {
            bool isShowingHint = false;//是否显示可更换装备提示
            Transform upanishad = BabyUpanishads.GetChild(i);
            List<string> slotConfig = slotConfigs[0].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            upanishad.name = slotConfig[0];
            int quality = int.Parse(slotConfig[1]);
            upanishad.FindChild("Type").GetComponent<UILabel>().text = GameLanguage.UpanishadTypeText[int.Parse(slotConfig[0])].Substring(0, 2);
            Sys_User_Equipment sUpanishad = null;
            if (quality <= userBaby.sub_quality)
            {
                upanishad.FindChild("Locked").gameObject.SetActive(false);
                sUpanishad = currPlayer.Sys_User_Equipments.FirstOrDefault(c => c.sub_id == userBaby.sub_id && c.sue_equip_type > (int)EquipType.TypeLine && c.sue_equip_type == int.Parse(upanishad.name));
                if (OtherPlayerInfo == null)
                {
                    if (CheckHint.BabyHintList.Exists(c => c.sub_id == userBaby.sub_id && c.sue_equip_type == int.Parse(upanishad.name)))
                        isShowingHint = true;
                }
            }
            else
            {
                upanishad.FindChild("Locked").gameObject.SetActive(true);
            }
            upanishad.FindChild("Equipment").GetComponent<EquipmentObject>().UserEquipment = sUpanishad;
            upanishad.FindChild("Hint").transform.localScale = isShowingHint ? Vector3.one : Vector3.zero;
            slotConfigs.Remove(slotConfigs[0]);
        }
    }

    /// <summary>
    /// 刷新宝宝列表
    /// </summary>
    public void UpdateBabyList()
    {
        RoleData currPlayer = OtherPlayerInfo == null ? Client.GameRoleData.RoleData.roleInfo : OtherPlayerInfo;
        List<Base_Formation> baseDatas = Client.GameBaseData.BaseDatas.Base_Formations.OrderBy(c => c.su_level).ToList();
        // Takes the row with the highest su_level not above the player's level for this formation
        // type. Example: rows at levels 1, 10 and 20 opening 1, 2 and 3 slots, with the player at
        // level 15, pick the level-10 row, so MaxBabyCount is 2.
        Base_Formation openFormation = baseDatas.Where(c => c.su_level <= currPlayer.Sys_User.su_level && c.bf_type == (int)formationType).OrderByDescending(c => c.su_level).FirstOrDefault();
        MaxBabyCount = (openFormation == null ? 0 : openFormation.bf_open_count);
        if (formationType == FormationType.Fight)
        {
            // Sorted by sub_equip_pos so list index i lines up with slot child "Baby" + i.
            BabyDatas = currPlayer.Sys_User_Babys.Where(c => c.sub_equip_pos >= 128).OrderBy(c => c.sub_equip_pos).ToList();//获得出战宝宝
        }
        else if (formationType == FormationType.Help)
        {
            BabyDatas = currPlayer.Sys_User_Babys.Where(c => c.sub_equip_pos > 0 && c.sub_equip_pos < 128).OrderBy(c => c.sub_equip_pos).ToList();//获得助战宝宝
        }
        // Each slot takes one of three states. It is locked when i >= MaxBabyCount, and its label
        // then shows the su_level of the first row opening i+1 slots. It is open but empty when
        // there is no baby for it, and occupied otherwise. Only occupied slots keep their toggle
        // enabled. Example: MaxBabyCount 2 with one baby gives Baby0 occupied, Baby1 empty and the
        // rest locked.
        for (int i = 0; i < FormationBabys.childCount; i++)
        {
            Transform tfBaby = FormationBabys.FindChild("Baby" + i);
            if (i >= MaxBabyCount)//未开启
            {
                Base_Formation unlockFormation = baseDatas.FirstOrDefault(c => c.bf_open_count == (i + 1) && c.bf_type == (int)formationType);
                tfBaby.GetComponent<UIToggle>().enabled = false;
                tfBaby.FindChild("Baby").GetComponent<BabyObject>().UserBaby = null;
                tfBaby.FindChild("Locked").gameObject.SetActive(true);
                tfBaby.FindChild("Locked/LabelValue").GetComponent<UILabel>().text = unlockFormation.su_level + "级解锁";
                tfBaby.FindChild("Select").gameObject.SetActive(false);
                tfBaby.FindChild("Hint").transform.localScale = Vector3.zero;
            }
            else if (i >= BabyDatas.Count)//已开启-未装备宝宝
            {
                tfBaby.GetComponent<UIToggle>().enabled = false;
                tfBaby.FindChild("Baby").GetComponent<BabyObject>().UserBaby = null;
                tfBaby.FindChild("Locked").gameObject.SetActive(false);
                tfBaby.FindChild("Select").gameObject.SetActive(false);
                tfBaby.FindChild("Hint").transform.localScale = Vector3.zero;
            }
            else//已开启-已有宝宝
            {
                tfBaby.GetComponent<UIToggle>().enabled = true;
                tfBaby.FindChild("Baby").GetComponent<BabyObject>().UserBaby = BabyDatas[i];
                tfBaby.FindChild("Locked").gameObject.SetActive(false);
                tfBaby.FindChild("Select").gameObject.SetActive(true);
                tfBaby.FindChild("Hint").transform.localScale = OtherPlayerInfo == null && CheckHint.BabyHintList.Exists(c => c.sub_id == BabyDatas[i].sub_id) ? Vector3.one : Vector3.zero;
            }
        }
        FormationBabys.GetComponent<UIScrollView>().ResetPosition();
        // Only an empty list changes the selection here. Callers refresh the details themselves,
        // as OnEnable and UpdateInfo do.
        if (BabyDatas.Count <= 0)
        {
            CurrBabyIndex = -1;
        }
    }
    /// <summary>
    /// 选择宝宝
    /// </summary>
    public void OnCheckBaby()
    {
        // The toggle callback also fires for the toggle being switched off, so only the one
        // turning on is acted on. Example: "Baby2" selects index 2.
        if (UIToggle.current.value)
        {
            CurrBabyIndex = int.Parse(UIToggle.current.gameObject.name.Replace("Baby", string.Empty));//选中索引
        }
    }

    /// <summary>
    /// 显示功能窗口时屏蔽更新宝宝信息
    /// </summary>
    public void UpdateInfo()
    {
        // GetComponentsInChildren counts OtherFunction itself and its active descendants, so more
        // than one means an active sub-window is open, and the refresh is skipped.
        if (OtherFunction.GetComponentsInChildren<Transform>().Length > 1)
            return;
        UpdateBabyList();
        UpdateBabyInfo();
    }

    /// <summary>
    /// 替换宝宝
    /// </summary>
    /// <param name="go"></param>
    void OnClickBaby(GameObject go)
    {
        BabyObject slotBaby = go.transform.FindChild("Baby").GetComponent<BabyObject>();
        // Only for own data, on an empty slot that is not locked. That opens the formation or help
        // window.
        if (OtherPlayerInfo == null && slotBaby.UserBaby == null && go.transform.FindChild("Locked").gameObject.activeSelf == false)
        {
            OnClickFormation();
        }
    }
    /// <summary>
    /// 替换装备
    /// </summary>
    /// <param name="go"></param>
    void OnClickEquipment(GameObject go)
    {
        // Ignores clicks when there is no valid selection.
        if (CurrBabyIndex < 0 || CurrBabyIndex >= BabyDatas.Count || BabyDatas.Count <= 0)
        {
            return;
        }
        if (OtherPlayerInfo != null)
            return;
        if (go.transform.FindChild("Locked").gameObject.activeSelf == true)
            return;

        Sys_User_Baby userBaby = BabyDatas[CurrBabyIndex];

        //取消更换装备提示显示
        List<BabyHint> hints = CheckHint.BabyHintList.Where(c => c.sub_id == userBaby.sub_id && c.sue_equip_type == int.Parse(go.name)).ToList();
        if (hints != null)
        {
            foreach (BabyHint hint in hints)
            {
                CheckHint.BabyHintList.Remove(hint);
            }
            CheckHint.CheckMyBabyHint();
            UpdateInfo();
        }

        // Read from own role data, because viewing another player has already returned above.
        Sys_User_Equipment userEquipment = Client.GameRoleData.RoleData.roleInfo.Sys_User_Equipments.FirstOrDefault(c => c.sub_id == userBaby.sub_id && c.sue_equip_type == int.Parse(go.name));
        if (userEquipment == null)//未穿戴装备
        {
            // Hands the baby and slot type to the selection window through static fields, which
            // are read after the SelectEquipment window opens.
            SelectEquipmentController.mUserBaby = userBaby;
            SelectEquipmentController.mUserEquipment = userEquipment;
            SelectEquipmentController.nEquipmentType = int.Parse(go.name);
            WindowsManager.SetWindow((int)WindowsType.SelectEquipment);
        }
        else
        {
            // An equipped slot opens the item details view for that item.
            if (userEquipment.sue_equip_type < (int)EquipType.TypeLine)
            {
                ItemDetailsController.Open(userEquipment, true);
            }
            else
            {
                ItemDetailsController.Open(userEquipment, true);
            }
        }
    }

    /// <summary>
    /// 点击养成
    /// </summary>
    void OnClickCulture()
    {
        if (CurrBabyIndex < 0 || CurrBabyIndex >= BabyDatas.Count || BabyDatas.Count <= 0)
        {
            return;
        }
        // The baby is passed through a static field before the window opens. Level-up and
        // quality-up use the same pattern.
        BabyCultureController.mUserBaby = BabyDatas[CurrBabyIndex];
        WindowsManager.SetWindow((int)WindowsType.BabyCulture);
    }

    /// <summary>
    /// 点击详情
    /// </summary>
    void OnClickDetail()
    {
        if (CurrBabyIndex < 0 || CurrBabyIndex >= BabyDatas.Count || BabyDatas.Count <= 0)
        {
            return;
        }
        if (OtherPlayerInfo != null)
            return;
        ItemDetailsController.Open(BabyDatas[CurrBabyIndex]);
    }

    /// <summary>
    /// 点击战阵
    /// </summary>
    void OnClickFormation()
    {
        // An existing child window is reused, or else it is created from Prefabs/MyBaby under
        // OtherFunction. While it is active, UpdateInfo skips refreshes.
        string strPath = formationType == FormationType.Fight ? "Formation" : "HelpFightDetails";
        Transform tf = OtherFunction.FindChild(strPath);
        if (tf == null)
        {
            tf = CommonMethod.CreatePrefab("Prefabs/MyBaby/" + strPath, OtherFunction);
        }
        tf.gameObject.SetActive(true);
    }

    /// <summary>
    /// 点击升级
    /// </summary>
    void OnClickLevelUp()
    {
        if (CurrBabyIndex < 0 || CurrBabyIndex >= BabyDatas.Count || BabyDatas.Count <= 0)
        {
            return;
        }
        BabyLevelUpController.mUserBaby = BabyDatas[CurrBabyIndex];
        WindowsManager.SetWindow((int)WindowsType.BabyLevelUp);
    }

    /// <summary>
    /// 点击升星
    /// </summary>
    void OnClickQualityUp()
    {
        if (CurrBabyIndex < 0 || CurrBabyIndex >= BabyDatas.Count || BabyDatas.Count <= 0)
        {
            return;
        }
        BabyQualityUpController.mUserBaby = BabyDatas[CurrBabyIndex];
        WindowsManager.SetWindow((int)WindowsType.BabyQualityUp);
    }

    /// <summary>
    /// The position is handed over statically, so it must be set before the SelectBaby window
    /// opens.
    /// </summary>
    public void OpenSelectBabyPanel(int pos)
    {
        SelectBabyController.current_pos = pos;
        WindowsManager.SetWindow((int)WindowsType.SelectBaby);
    }

    /// <summary>
    /// 点击返回
    /// </summary>
    void OnClickBack()
    {
        // Deactivating runs OnDisable, which unsubscribes the delegates or clears OtherPlayerInfo.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 属性提升动画
    /// </summary>
    /// <param name="babyData"></param>
    /// <returns></returns>
    IEnumerator ShowAttributeMessage(BabyData babyData)
    {
        // Each delta is the current value minus the snapshot. For every attribute with a nonzero
        // snapshot, a nonzero delta and the same baby, a colored message is shown, with a 0.3
        // second wait after each one. Example: tempHP 1000 and ba_HP 1200 show "+200" in the
        // increase color.
        isShowingAttribute = true;
        float deltaTime = 0.3f;
        int deltaHP = babyData.fightAttribute.base_attribute.ba_HP - tempHP;
        int deltaATC = babyData.fightAttribute.base_attribute.ba_ATC - tempATC;
        int deltaDEF = babyData.fightAttribute.base_attribute.ba_DEF - tempDEF;
        int deltaINP = babyData.fightAttribute.base_attribute.ba_INP - tempINP;
        int deltaHIT = babyData.fightAttribute.base_attribute.ba_HIT - tempHIT;
        int deltaCRI = babyData.fightAttribute.base_attribute.ba_CRI - tempCRI;
        int deltaTGN = babyData.fightAttribute.base_attribute.ba_TGN - tempTGN;
        int deltaAGL = babyData.fightAttribute.base_attribute.ba_AGL - tempAGL;
        // NGUI color tag prefixes for increases and decreases.
        string addColor = "[21ee34]", minusColor = "[fe2a2a]";
        if (tempHP != 0 && deltaHP != 0 && Attribute_baby_id == babyData.sys_user_baby.sub_id)
        {
            WindowsManager.ShowMessage.Show((deltaHP > 0 ? addColor : minusColor) + GameLanguage.AttributeText[(int)AttributeType.HP] + ":" + getValue(deltaHP));
            yield return new WaitForSeconds(deltaTime);
        }
        if (tempATC != 0 && deltaATC != 0 && Attribute_baby_id == babyData.sys_user_baby.sub_id)
        {
            WindowsManager.ShowMessage.Show((deltaATC > 0 ? addColor : minusColor) + GameLanguage.AttributeText[(int)AttributeType.ATC] + ":" + getValue(deltaATC));
            yield return new WaitForSeconds(deltaTime);
        }
        if (tempDEF != 0 && deltaDEF != 0 && Attribute_baby_id == babyData.sys_user_baby.sub_id)
        {
            WindowsManager.ShowMessage.Show((deltaDEF > 0 ? addColor : minusColor) + GameLanguage.AttributeText[(int)AttributeType.DEF] + ":" + getValue(deltaDEF));
            yield return new WaitForSeconds(deltaTime);
        }
        if (tempINP != 0 && deltaINP != 0 && Attribute_baby_id == babyData.sys_user_baby.sub_id)
        {
            WindowsManager.ShowMessage.Show((deltaINP > 0 ? addColor : minusColor) + GameLanguage.AttributeText[(int)AttributeType.INP] + ":" + getValue(deltaINP));
            yield return new WaitForSeconds(deltaTime);
        }
        if (tempHIT != 0 && deltaHIT != 0 && Attribute_baby_id == babyData.sys_user_baby.sub_id)
        {
            WindowsManager.ShowMessage.Show((deltaHIT > 0 ? addColor : minusColor) + GameLanguage.AttributeText[(int)AttributeType.HIT] + ":" + getValue(deltaHIT));
            yield return new WaitForSeconds(deltaTime);
        }
        if (tempCRI != 0 && deltaCRI != 0 && Attribute_baby_id == babyData.sys_user_baby.sub_id)
        {
            WindowsManager.ShowMessage.Show((deltaCRI > 0 ? addColor : minusColor) + GameLanguage.AttributeText[(int)AttributeType.CRI] + ":" + getValue(deltaCRI));
            yield return new WaitForSeconds(deltaTime);
        }
        if (tempTGN != 0 && deltaTGN != 0 && Attribute_baby_id == babyData.sys_user_baby.sub_id)
        {
            WindowsManager.ShowMessage.Show((deltaTGN > 0 ? addColor : minusColor) + GameLanguage.AttributeText[(int)AttributeType.TGN] + ":" + getValue(deltaTGN));
            yield return new WaitForSeconds(deltaTime);
        }
        if (tempAGL != 0 && deltaAGL != 0 && Attribute_baby_id == babyData.sys_user_baby.sub_id)
        {
            WindowsManager.ShowMessage.Show((deltaAGL > 0 ? addColor : minusColor) + GameLanguage.AttributeText[(int)AttributeType.AGL] + ":" + getValue(deltaAGL));
            yield return new WaitForSeconds(deltaTime);
        }

        // The snapshot is stored after the messages, from the babyData passed at the start, even
        // if newer data arrived during the waits.
        tempHP = babyData.fightAttribute.base_attribute.ba_HP;
        tempATC = babyData.fightAttribute.base_attribute.ba_ATC;
        tempDEF = babyData.fightAttribute.base_attribute.ba_DEF;
        tempINP = babyData.fightAttribute.base_attribute.ba_INP;
        tempHIT = babyData.fightAttribute.base_attribute.ba_HIT;
        tempCRI = babyData.fightAttribute.base_attribute.ba_CRI;
        tempTGN = babyData.fightAttribute.base_attribute.ba_TGN;
        tempAGL = babyData.fightAttribute.base_attribute.ba_AGL;
        Attribute_baby_id = babyData.sys_user_baby.sub_id;

        isShowingAttribute = false;
    }
    /// <summary>
    /// 战力增加动画
    /// </summary>
    /// <param name="babyData"></param>
    /// <returns></returns>
    IEnumerator FCAnimation(BabyData babyData)
    {
        // Waits one frame, then animates increases only. Each 0.05 second step adds delta/50*5
        // using integer division, with a minimum step of 2, and the value is capped at the target
        // so the loop ends. Example: delta 1230 gives steps of 120. Delta 40 gives 0, so the step
        // becomes 2.
        isShowingFC = true;
        yield return 0;
        int delta = babyData.sys_user_baby.sub_FC - tempFC;
        if (tempFC > 0 && delta > 0 && FC_baby_id == babyData.sys_user_baby.sub_id)
        {
            // Each step parses the current label text, so counting starts from whatever the label
            // shows.
            while (int.Parse(LabelBabyFC.text) != babyData.sys_user_baby.sub_FC)
            {
                int FC = int.Parse(LabelBabyFC.text);
                int add = delta / 50 * 5;
                if (add <= 0)
                    add = 2;
                FC += add;
                if (FC > babyData.sys_user_baby.sub_FC)
                {
                    FC = babyData.sys_user_baby.sub_FC;
                }
                LabelBabyFC.text = FC.ToString();
                yield return new WaitForSeconds(0.05f);
            }
        }

        // Writes the final value in every case. This is how the label gets its number on a first
        // display or after a decrease.
        tempFC = babyData.sys_user_baby.sub_FC;
        LabelBabyFC.text = tempFC.ToString();
        FC_baby_id = babyData.sys_user_baby.sub_id;

        isShowingFC = false;
    }

    void InitTempValue()
    {
        // Stopping the coroutines first lets both flags be reset without a running coroutine
        // setting them again later.
        StopAllCoroutines();
        isShowingFC = false;
        isShowingAttribute = false;

        tempFC = tempHP = tempATC = tempDEF = tempINP = tempHIT = tempCRI = tempTGN = tempAGL = 0;
        FC_baby_id = Attribute_baby_id = 0;
    }

    /// <summary>
    /// 获得增减值
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    string getValue(int value)
    {
        // Only positive values get a "+". Negative numbers already carry their "-".
        return (value > 0 ? "+" : string.Empty) + value;
    }
}
