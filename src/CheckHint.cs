/*
 * Drives the main screen's notification badges: a red-dot icon is shown by setting its localScale
 * to one and hidden by scaling it to zero. Start polls mail, free draws, full bags, task rewards
 * and activity rewards once a second through InvokeRepeating, which finds each method by its
 * string name. The baby-equipment check runs once at start and is public and static so other code
 * can rerun it. That check keeps its suggestions in the static BabyHintList across calls and
 * writes through mInstance, which is only set while this component is enabled.
 */
using GameServer.BaseModel;
using GameServer.Model;
using GameServer.Service.Fight;
using GameServer.Service.Fight.RoleDatas;
using GameServer.ShareModel;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Client;

/// <summary>
/// One suggestion that an unworn equipment item has a higher FC than what a placed baby currently
/// wears in that item's slot type.
/// </summary>
public class BabyHint
{
    public long sub_id;
    public int sue_equip_type;
    public long sue_id;
    public int sue_formation_pos;
}

public class CheckHint : MonoBehaviour
{
    public static CheckHint mInstance;
    /// <summary>
    /// 域名抽宝提示图标
    /// </summary>
    public GameObject GetBabyHint;
    /// <summary>
    /// 邮件提示图标
    /// </summary>
    public GameObject EmailHint;
    /// <summary>
    /// 宝宝提示图标
    /// </summary>
    public GameObject MyBabyHint;
    /// <summary>
    /// 域名提示图标
    /// </summary>
    public GameObject WareHouseHint;
    /// <summary>
    /// 日常奖励图标
    /// </summary>
    public GameObject RewardHint;
    /// <summary>
    /// 活动图标
    /// </summary>
    public GameObject ActivityHint;
    /// <summary>
    /// 协助提示图标
    /// </summary>
    public GameObject HelpFightHint;

    void OnEnable()
    {
        // CheckMyBabyHint is static and reaches the badge objects through this reference, so it
        // needs an enabled instance.
        mInstance = this;
    }
    void OnDisable()
    {
        mInstance = null;
    }
    void Start()
    {
        // The method names are passed as strings, so renaming any Check method without updating
        // these strings stops its polling; each first runs after one second and then every second.
        InvokeRepeating("CheckGetBaby", 1f, 1f);
        InvokeRepeating("CheckEmail", 1f, 1f);
        InvokeRepeating("CheckWareHouse", 1f, 1f);
        InvokeRepeating("CheckRewardHint", 1f, 1f);
        InvokeRepeating("CheckActivityHint", 1f, 1f);
        CheckMyBabyHint();
    }

    private void CheckGetBaby()
    {
        bool hasFreeEnlist = false;
        // A free draw is available once its next free time has been reached, for example a free
        // time of 1000 against a server time of 1000 shows the badge.
        if (GameRoleData.RoleData.roleInfo.Sys_User_Baby_Store.subs_thousand_free_time <= GameRoleData.RoleData.ServerTime)
        {
            hasFreeEnlist = true;
        }
        GetBabyHint.transform.localScale = hasFreeEnlist ? Vector3.one : Vector3.zero;
    }
    private void CheckEmail()
    {
        bool hasPendingMail = false;
        if (GameRoleData.RoleData.roleInfo.Sys_User_Emails.Exists(delegate(Sys_User_Email c)
        {
            // A mail counts as pending if it is unread, or if its deserialized reward list has at
            // least one entry that has not been claimed yet.
            return c.suem_is_read == 0 || (FightGlobal.ByteToObject<List<ItemValue>>(c.suem_reward).Count > 0 && c.suem_is_get_reward == 0);
        }))
        {
            hasPendingMail = true;
        }
        EmailHint.transform.localScale = hasPendingMail ? Vector3.one : Vector3.zero;
    }
    private void CheckWareHouse()
    {
        bool isPackFull = false;
        // The badge shows as soon as any one of the four bag kinds lacks room for a single extra
        // item.
        if (!CommonMethod.HaveEnoughPack((int)GameItemType.Equipment, 1, false) || !CommonMethod.HaveEnoughPack((int)GameItemType.Baby, 1, false) || !CommonMethod.HaveEnoughPack((int)GameItemType.Item, 1, false) || !CommonMethod.HaveEnoughPack((int)GameItemType.Internal, 1, false))
        {
            isPackFull = true;
        }
        WareHouseHint.transform.localScale = isPackFull ? Vector3.one : Vector3.zero;
    }
    public static void CheckMyBabyHint()
    {
        // Only equipment that no baby is wearing (sub_id of 0) is passed as candidates.
        var mSysUserEquipments = GameRoleData.RoleData.roleInfo.Sys_User_Equipments.Where((c)=>c.sub_id==0).ToList();
        CheckMyBabyHint(mSysUserEquipments);
    }
    public static List<BabyHint> BabyHintList = new List<BabyHint>();

    public static void CheckMyBabyHint(List<Sys_User_Equipment> mSysUserEquipments)
    {
        if (mSysUserEquipments != null)
        {
            //未穿戴装备按FC排序
            mSysUserEquipments = mSysUserEquipments.OrderByDescending(c => c.sue_FC).ToList();

            // Only babies with a positive equip position are checked.
            var placedBabys = GameRoleData.RoleData.roleInfo.Sys_User_Babys.Where((c)=>c.sub_equip_pos>0).ToList();
            foreach(var user_baby in placedBabys)
            {
                List<BabyEquipState> mBabyEquipStates = FightGlobal.ByteToObject<List<BabyEquipState>>(user_baby.sub_equipment);
               foreach(var babyEquipment in mBabyEquipStates)
               {
                   // A slot takes part only when the baby's quality has reached the quality that
                   // opens it.
                   if (babyEquipment.openQuality <= user_baby.sub_quality)
                   {
                       //穿戴中装备FC
                       var my_equipment = GameRoleData.RoleData.roleInfo.Sys_User_Equipments.FirstOrDefault(c => c.sub_id == user_baby.sub_id && c.sue_equip_type == babyEquipment.sue_equip_type);
                       //同部位未穿戴装备
                       var same_type_equipment = mSysUserEquipments.FirstOrDefault(c => c.sue_equip_type == babyEquipment.sue_equip_type);
                       // An empty slot counts as FC 0, so any free candidate with FC above 0 is
                       // suggested for it.
                       var my_equipment_fc = my_equipment == null ? 0 : my_equipment.sue_FC;
                       if (same_type_equipment != null)
                       {
                           // A candidate that is already worn removes the suggestion for that
                           // item; the list is not cleared between calls, so a suggestion already
                           // held for this baby and item is not added again.
                           if (same_type_equipment.sub_id != 0)
                           {
                               var sue_id = same_type_equipment.sue_id;
                               var hint = BabyHintList.FirstOrDefault(c => c.sue_id == sue_id);
                               BabyHintList.Remove(hint);
                           }
                           else if (same_type_equipment.sue_FC > my_equipment_fc && !BabyHintList.Exists(c => c.sub_id == user_baby.sub_id && c.sue_id == same_type_equipment.sue_id))
                           {
                               BabyHintList.Add(new BabyHint()
                               {
                                   sub_id = user_baby.sub_id,
                                   sue_equip_type = babyEquipment.sue_equip_type,
                                   sue_id = same_type_equipment.sue_id,
                                   sue_formation_pos = user_baby.sub_equip_pos
                               });
                           }
                       }
                   }
               }
            }
        }

        // Positions of 128 and above light the baby badge, while positions 1 to 127 light the
        // assist badge; for example a hint at position 130 shows the first and one at position 3
        // shows the second.
        mInstance.MyBabyHint.transform.localScale = BabyHintList.Exists(c => c.sue_formation_pos >= 128) ? Vector3.one : Vector3.zero;
        mInstance.HelpFightHint.transform.localScale = BabyHintList.Exists(c => c.sue_formation_pos > 0 && c.sue_formation_pos < 128) ? Vector3.one : Vector3.zero;
    }


    private void CheckRewardHint()
    {
        // A task needs a reward badge when it is finished (sut_is_over 1) and its reward has not
        // been taken.
        bool hasTaskReward = GameRoleData.RoleData.roleInfo.Sys_User_Tasks.Exists((c)=>c.sut_is_over==1 && c.sut_is_get_reward==0);
        RewardHint.transform.localScale = hasTaskReward ? Vector3.one : Vector3.zero;
    }

    private void CheckActivityHint()
    {
        bool hasActivityReward = GameRoleData.RoleData.roleInfo.Sys_User_Activitys.Exists((c) => c.sua_is_over == 1 && c.sua_is_get_reward == 0);
        ActivityHint.transform.localScale = hasActivityReward ? Vector3.one : Vector3.zero;
    }
}
