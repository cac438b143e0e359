/*
 * The row for one baby of su_user_id. It is keyed by a long sub_id, which
 * Sys_User_Equipment.sub_id also holds. It carries bb_id, quality, star, level, exp and name,
 * combat stats, FC, equip position, bs_id and bs_level, equipment bytes and a lock field.
 */
namespace GameServer.Model
{
    public class Sys_User_Baby
    {
        static Sys_User_Baby()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Sys_User_Baby>();
        }

        public long sub_id { get; set; } //1
        public long su_user_id { get; set; } //2
        public int bb_id { get; set; } //3
        public int sub_quality { get; set; } //4
        public int sub_star { get; set; } //5
        public int sub_level { get; set; } //6
        public string sub_name { get; set; } //7
        public int sub_exp { get; set; } //8
        /// <summary>
        /// HP, ATC, INP and DEF each have a base field and an extra field. HIT, AGL, CRI and TGN
        /// have only one field each.
        /// </summary>
        public int sub_HP { get; set; } //9
        public int sub_extra_HP { get; set; } //10
        public int sub_ATC { get; set; } //11
        public int sub_extra_ATC { get; set; } //12
        public int sub_INP { get; set; } //13
        public int sub_extra_INP { get; set; } //14
        public int sub_DEF { get; set; } //15
        public int sub_extra_DEF { get; set; } //16
        public int sub_HIT { get; set; } //17
        public int sub_AGL { get; set; } //18
        public int sub_CRI { get; set; } //19
        public int sub_TGN { get; set; } //20
        public int sub_FC { get; set; } //21
        public int sub_equip_pos { get; set; } //22
        public int bs_id { get; set; } //23
        public int bs_level { get; set; } //24
        /// <summary>
        /// Kept as raw bytes with no structure given in this class, so whatever reads it must agree
        /// with whatever writes it.
        /// </summary>
        public byte[] sub_equipment { get; set; } //25
        public int sub_is_lock { get; set; } //26
    }
}
