/*
 * Builds a player's fight data from a RoleData when constructed: the player's fighting power is
 * reset, the player's babies are split by equip position into fighting and helper lists, the
 * helpers' attributes are summed, and a configured share of that sum is added to each fighting
 * baby. Each fighting baby's power is then recomputed and totalled into the player.
 */
using System.Collections.Generic;
using System.Linq;

using GameServer.BaseModel;




using GameServer.ShareModel;
using GameServer.Model;
using GameServer.Service.Fight;
namespace GameServer.Service.Fight.RoleDatas
{
    public class UserData
    {
        public UserData(RoleData roleData)
        {
            this.Init(roleData);
        }
        /// <summary>
        /// 主玩家数据
        /// </summary>
        public Sys_User sys_user { get; set; }
        /// <summary>
        /// 出战宝贝数据
        /// </summary>
        public List<BabyData> user_equip_babys { get; set; }
        /// <summary>
        /// 助战宝贝数据
        /// </summary>
        public List<BabyData> user_help_baby { get; set; }
        /// <summary>
        /// 玩家助战属性
        /// </summary>
        public Base_Attribute help_attribute { get; set; }
        #region 方法
        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="roleData">玩家基础数据</param>
        private void Init(RoleData roleData)
        {
            this.sys_user = roleData.Sys_User;
            // With no Sys_User the lists and help_attribute stay null.
            if (this.sys_user != null)
            {
                // Reset so the total below counts only fighting babies from this build.
                this.sys_user.su_FC = 0;
                this.user_equip_babys = new List<BabyData>();
                this.user_help_baby = new List<BabyData>();
                this.help_attribute = new Base_Attribute();
                foreach (Sys_User_Baby mItem in (from c in roleData.Sys_User_Babys orderby c.sub_equip_pos select c))
                {
                    // Positions 128 and up are fighting babies, 1 to 127 helpers, and 0 or below
                    // are skipped; ascending order keeps each list sorted by position.
                    if (mItem.sub_equip_pos >= 128)
                    {
                        BabyData baby = new BabyData(mItem, roleData);
                        this.user_equip_babys.Add(baby);
                    }
                    else if (mItem.sub_equip_pos > 0)
                    {
                        BabyData baby_help = new BabyData(mItem, roleData);
                        this.user_help_baby.Add(baby_help);
                        // A weight of 1 adds each helper's full base attributes into the shared
                        // sum.
                        FightGlobal.AddOddsAttribute(this.help_attribute, baby_help.fightAttribute.base_attribute, 1);
                    }
                }
                // Runs after the first loop, so help_attribute already holds every helper's
                // attributes.
                foreach (BabyData item in this.user_equip_babys)
                {
                    Base_Data bd = Client.GameBaseData.BaseDatas.Base_Datas.Find(c => c.bd_id == (int)BaseDataType.HelpAdds); //宝贝助战属性加成比例
                    // A configured value of 20 gives a factor of 0.2, adding a fifth of the summed
                    // helper attributes.
                    FightGlobal.AddOddsAttribute(item.fightAttribute.base_attribute, this.help_attribute, bd.bd_value.Value / 100f);
                    // Power is computed after the helper bonus, so the bonus counts toward sub_FC
                    // and su_FC.
                    item.sys_user_baby.sub_FC = FightGlobal.StatisticsFC(item.fightAttribute.base_attribute);
                    this.sys_user.su_FC += item.sys_user_baby.sub_FC;
                }
            }
        }
        #endregion
    }
}
