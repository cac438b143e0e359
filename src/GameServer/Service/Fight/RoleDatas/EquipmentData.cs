/*
 * Wraps one owned piece of equipment for stat totals. The constructor resolves the role's row by
 * sue_id, the Base_Equipment_Attributes row matching its be_id, be_star and sue_quality, and the
 * role's extra-attribute rows that share its suea_group_id.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer.BaseModel;
using GameServer.Model;
using GameServer.ShareModel;

namespace GameServer.Service.Fight.RoleDatas
{
    public class EquipmentData
    {
        public EquipmentData(long sue_id, RoleData roleData)
        {
            // sue_id must belong to the role; otherwise Find yields null and the lookups below
            // cannot read from it.
            this.sys_user_equipment = roleData.Sys_User_Equipments.Find(c=>c.sue_id == sue_id);

            this.base_equipment_attribute = Client.GameBaseData.BaseDatas.Base_Equipment_Attributes.Find(
                c => c.be_id == sys_user_equipment.be_id
                    && c.be_star == sys_user_equipment.be_star && c.be_quality == sys_user_equipment.sue_quality);

            this.sys_user_equipment_extra_attributes = roleData.Sys_User_Equipment_Extra_Attributes.Where(
                c => c.suea_group_id == sys_user_equipment.suea_group_id).ToList();
        }

        public Sys_User_Equipment sys_user_equipment { get; set; }
        public Base_Equipment_Attribute base_equipment_attribute { get; set; }
        public List<Sys_User_Equipment_Extra_Attribute> sys_user_equipment_extra_attributes { get; set; }

        /// <summary>
        /// The base value counts only when its type matches, and then all extras of that type are
        /// summed. Base ATC 50 with extras ATC 10, ATC 5 and HP 30 gives 65 for ATC, and a type
        /// with no matches gives 0.
        /// </summary>
        public int GetAttributeValue(int enumType)
        {
            //装备基础属性
            int result = 0 ;
            if (base_equipment_attribute.be_attribute_type == enumType)
            {
                result += base_equipment_attribute.be_attribute_value;
            }

            //装备追加属性
            result += sys_user_equipment_extra_attributes.Where(c=>c.suea_attribute_type == enumType).Sum(c=>c.suea_attribute_value);
            return result;
        }

        /// <summary>
        /// Adds the base stat and every extra stat into the block as flat amounts.
        /// </summary>
        public void IncAttribute(Base_Attribute base_attribute)
        {
            FightGlobal.AddAttribute(base_attribute, (AttributeType)base_equipment_attribute.be_attribute_type, base_equipment_attribute.be_attribute_value);

            //装备追加属性
            foreach (Sys_User_Equipment_Extra_Attribute equipment_Extra_Attribute in sys_user_equipment_extra_attributes)
            {
                FightGlobal.AddAttribute(base_attribute, (AttributeType)equipment_Extra_Attribute.suea_attribute_type, equipment_Extra_Attribute.suea_attribute_value); 
            }
        }
    }
}
