/*
 * Builds the fight view of one baby. It copies level and wear position, looks up the skill by
 * bs_id and bs_level, loads equipment from the serialized slot list, then sums stats, adds fate
 * bonuses and writes the combat power back into the passed Sys_User_Baby. The order matters:
 * equipment_datas must exist before StatisticsAttribute runs, fates need the summed stats as their
 * base, and sub_FC is computed last so that it includes the fates.
 */
using System.Collections.Generic;
using GameServer.ShareModel;
using GameServer.Model;
using GameServer.BaseModel;

namespace GameServer.Service.Fight.RoleDatas
{
    public class BabyData
    {
        public BabyData(Sys_User_Baby sys_user_baby, RoleData roleData)
        {
            this.sys_user_baby = sys_user_baby;
            this.fightAttribute = new FightAttribute();
            fightAttribute.level = sys_user_baby.sub_level;
            fightAttribute.equip_pos = sys_user_baby.sub_equip_pos;
            //天生加成
            this.fightAttribute.base_skill = Client.GameBaseData.BaseDatas.Base_Skills.Find(c => c.bs_id == sys_user_baby.bs_id && c.bs_level == sys_user_baby.bs_level);
            //初始化装备
            List<BabyEquipState> babyEquipStates = FightGlobal.ByteToObject<List<BabyEquipState>>(sys_user_baby.sub_equipment);
            this.equipment_datas = new List<EquipmentData>();
            foreach (BabyEquipState babyEquipState in babyEquipStates)
            {
                // A slot counts only when the baby's sub_quality reaches its openQuality and the
                // slot holds a sue_id above 0, so a slot opening at 4 on a quality-3 baby is
                // skipped.
                if (babyEquipState.openQuality <= sys_user_baby.sub_quality && babyEquipState.sue_id > 0)
                {
                    equipment_datas.Add(new EquipmentData(babyEquipState.sue_id, roleData));
                }
            }

            //统计属性
            StatisticsAttribute();
            //统计羁绊
            FateAddition.StatisticsFate(roleData, sys_user_baby, fightAttribute.base_attribute);
            //统计FC
            sys_user_baby.sub_FC = FightGlobal.StatisticsFC(fightAttribute.base_attribute);
        }

        public Sys_User_Baby sys_user_baby { get; set; }

        public List<EquipmentData> equipment_datas { get; set; }

        public FightAttribute fightAttribute { get; set; }

        void StatisticsAttribute()
        {
            // A fresh block is created, so each call starts every stat from zero.
            this.fightAttribute.base_attribute = new Base_Attribute();
            // HP, ATC, INP and DEF include the sub_extra_ values, while HIT, AGL, CRI and TGN take
            // only the plain fields.
            FightGlobal.AddAttribute(this.fightAttribute.base_attribute, AttributeType.HP, sys_user_baby.sub_HP + sys_user_baby.sub_extra_HP);
            FightGlobal.AddAttribute(this.fightAttribute.base_attribute, AttributeType.ATC, sys_user_baby.sub_ATC + sys_user_baby.sub_extra_ATC);
            FightGlobal.AddAttribute(this.fightAttribute.base_attribute, AttributeType.INP, sys_user_baby.sub_INP + sys_user_baby.sub_extra_INP);
            FightGlobal.AddAttribute(this.fightAttribute.base_attribute, AttributeType.DEF, sys_user_baby.sub_DEF + sys_user_baby.sub_extra_DEF);
            FightGlobal.AddAttribute(this.fightAttribute.base_attribute, AttributeType.HIT, sys_user_baby.sub_HIT);
            FightGlobal.AddAttribute(this.fightAttribute.base_attribute, AttributeType.AGL, sys_user_baby.sub_AGL);
            FightGlobal.AddAttribute(this.fightAttribute.base_attribute, AttributeType.CRI, sys_user_baby.sub_CRI);
            FightGlobal.AddAttribute(this.fightAttribute.base_attribute, AttributeType.TGN, sys_user_baby.sub_TGN);

            //加上装备的属性
            foreach (EquipmentData equipmentData in this.equipment_datas)
            {
                // Equipment is added as flat amounts on top, before the fates read this block.
                equipmentData.IncAttribute(this.fightAttribute.base_attribute);
            }
        }
    }
}
