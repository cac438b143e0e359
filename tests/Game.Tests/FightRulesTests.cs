/*
 * Builds role records by hand and runs the client's combat-power and fate calculations on them.
 * Each test replaces the static Client.GameBaseData.baseDatas through Role. The assembly attribute
 * therefore turns off parallel test runs, since concurrent tests would overwrite each other's base
 * data. Values are checked by reading the attribute objects and records that the calculations
 * changed.
 */
using System;
using System.Collections.Generic;
using GameServer.BaseModel;
using GameServer.Model;
using GameServer.ShareModel;
using GameServer.Service.Fight;
using GameServer.Service.Fight.RoleDatas;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Combat power and fates, as the client computes them for the screens (src/GameServer/Service/Fight).
    public class FightRulesTests
    {
        const int Helmet = (int)EquipType.Helmet, Sword = (int)SeriesType.Sword;

        /// <summary>
        /// bb_id 1 ties every fate built here to the crew type of the first member. The unlock
        /// argument is a quality requirement.
        /// </summary>
        static Base_Fate Fate(FateType type, string value, AttributeType add, int percent, int unlock = 0)
        {
            return new Base_Fate { bb_id = 1, bf_type = (int)type, bf_value = value, bf_addition_type = (int)add, bf_addition_value = percent, bf_unlock_qulatity = unlock };
        }

        /// <summary>
        /// Equipment ids become open slots serialized into sub_equipment. DEF is always 100 and
        /// quality always 1.
        /// </summary>
        static Sys_User_Baby Baby(long id, int bbId, int pos, int hp, int atc, params long[] equipment)
        {
            var slots = new List<BabyEquipState>();
            foreach (long sue in equipment)
                slots.Add(new BabyEquipState { sue_id = sue, openQuality = 0 });
            return new Sys_User_Baby { sub_id = id, bb_id = bbId, sub_equip_pos = pos, sub_HP = hp, sub_ATC = atc, sub_DEF = 100, sub_quality = 1, sub_equipment = FightGlobal.ObjectToByte(slots) };
        }

        /// <summary>
        /// Base data holds a helper share of 50, and equipment 5 is a sword-series helmet with ATC
        /// 100. Equipment 7 is worn by member 10 and carries an extra HIT 10, linked through a
        /// shared group id.
        /// </summary>
        static RoleData Role(List<Base_Fate> fates, params Sys_User_Baby[] babys)
        {
            Client.GameBaseData.baseDatas = new BaseData
            {
                Base_Datas = new List<Base_Data> { new Base_Data { bd_id = (int)BaseDataType.HelpAdds, bd_value = 50 } },
                Base_Skills = new List<Base_Skill>(),
                Base_Fates = fates,
                Base_Equipments = new List<Base_Equipment> { new Base_Equipment { be_id = 5, be_type = Helmet, be_series_type = Sword } },
                Base_Equipment_Attributes = new List<Base_Equipment_Attribute> { new Base_Equipment_Attribute { be_id = 5, be_attribute_type = (int)AttributeType.ATC, be_attribute_value = 100 } },
            };
            Guid group = Guid.NewGuid();
            return new RoleData
            {
                Sys_User = new Sys_User { su_FC = 999 },
                Sys_User_Babys = new List<Sys_User_Baby>(babys),
                Sys_User_Equipments = new List<Sys_User_Equipment> { new Sys_User_Equipment { sue_id = 7, be_id = 5, sub_id = 10, suea_group_id = group } },
                Sys_User_Equipment_Extra_Attributes = new List<Sys_User_Equipment_Extra_Attribute> { new Sys_User_Equipment_Extra_Attribute { suea_group_id = group, suea_attribute_type = (int)AttributeType.HIT, suea_attribute_value = 10 } },
            };
        }

        [Fact]
        public void FcSumsFieldedCrewWithEquipmentAndHalfTheHelpersStats()
        {
            // Position 128 fields member 10 wearing equipment 7, position 1 makes member 11 a
            // helper, and member 12 at position 0 is benched despite its large stats.
            RoleData role = Role(new List<Base_Fate>(), Baby(10, 1, 128, 100, 50, 7), Baby(11, 2, 1, 200, 0), Baby(12, 3, 0, 5000, 5000));

            UserData user = new UserData(role);

            // Fielded: HP 100 + half the helper's 200, ATC 50 + the sword's 100, DEF 100 + half of 100, HIT 10 at double weight.
            Assert.Single(user.user_equip_babys);
            // HP 200, ATC 150, DEF 150, HIT 20, summing to 520.
            Assert.Equal(200 + 150 + 150 + 20, role.Sys_User_Babys[0].sub_FC);
            // The account's combat power, preset to 999, is replaced by the fielded member's
            // total.
            Assert.Equal(role.Sys_User_Babys[0].sub_FC, role.Sys_User.su_FC);
            // The helper's own total is HP 200 plus DEF 100, with no equipment.
            Assert.Equal(300, role.Sys_User_Babys[1].sub_FC);
        }

        [Fact]
        public void EachFateAddsItsPercentOnlyWhenItsConditionHolds()
        {
            var fates = new List<Base_Fate>
            {
                Fate(FateType.BattleTogether, "2", AttributeType.HP, 10),      // crew 2 is fielded
                Fate(FateType.UseEquipment, Helmet.ToString(), AttributeType.ATC, 20),
                Fate(FateType.UseEquipmentSeries, "1", AttributeType.DEF, 30), // no equipment of series 1
                Fate(FateType.BattleTogether, "3", AttributeType.DEF, 40),     // crew 3 sits on the bench
                Fate(FateType.UseEquipment, Helmet.ToString(), AttributeType.HP, 50, unlock: 2),
            };
            // Member 11 has bb_id 2 at position 129, member 12 has bb_id 3 at position 0, and only
            // member 10 wears the helmet.
            RoleData role = Role(fates, Baby(10, 1, 128, 1000, 500, 7), Baby(11, 2, 129, 1, 1), Baby(12, 3, 0, 1, 1));
            var attribute = new Base_Attribute { ba_HP = 1000, ba_ATC = 600, ba_DEF = 100 };

            FateAddition.StatisticsFate(role, role.Sys_User_Babys[0], attribute);

            Assert.Equal(1100, attribute.ba_HP);
            // HP rises 10% from 1000 to 1100 and ATC 20% from 600 to 720. The 50% helmet fate
            // needs quality 2, but the member has quality 1.
            Assert.Equal(720, attribute.ba_ATC);
            Assert.Equal(100, attribute.ba_DEF);

            fates[2].bf_value = Sword.ToString();
            attribute = new Base_Attribute { ba_DEF = 100 };
            FateAddition.StatisticsFate(role, role.Sys_User_Babys[0], attribute);
            // Once the series fate names the sword series, it matches the helmet: 100 plus 30%
            // gives 130.
            Assert.Equal(130, attribute.ba_DEF);
        }
    }
}
