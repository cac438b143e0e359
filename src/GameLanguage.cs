/*
 * Holds fixed Chinese display text for the client. Constants name the currencies and stats, and
 * static dictionaries turn enum values, cast to int, into labels. The dictionaries draw keys from
 * Quality, EquipType, SeriesType, AttributeType and FormationPos. Integer keys from different
 * enums can coincide, so each dictionary must be indexed with a value of the enum it was built
 * from, cast the same way. The dictionary indexer throws KeyNotFoundException for an absent key.
 * Example: EquipmentPosText holds only Weapons, Helmet, Clothes and Ornaments, so an Internal_
 * EquipType must be looked up in UpanishadTypeText instead.
 */
using UnityEngine;
using System.Collections.Generic;
using GameServer;
using GameServer.Model;
using GameServer.ShareModel;

/// <summary>
/// QualityText maps five quality levels to letter grades, Fourth to D up through Super to S.
/// UpanishadTypeText and ShortUpanishadTypeText both key on the eight Internal_ EquipType values.
/// The short form is one character after a bracketed prefix, and the prefixes repeat in pairs: HP
/// with AGL, ATC with CRI, INP with TGN, DEF with HIT. EquipmentTypeText's Series_ entries reuse
/// the same type names. FormationPosText marks Pos0 as none, Pos1 as front, Pos2 to Pos4 as middle
/// and Pos5 to Pos7 as rear. All dictionaries are public static fields, so any caller can change
/// their contents.
/// </summary>
public class GameLanguage
{
    /// <summary>
    /// 等级
    /// </summary>
    public const string LevelText = "等级";
    /// <summary>
    /// VIP
    /// </summary>
    public const string VipText = "VIP";
    /// <summary>
    /// 贝里
    /// </summary>
    public const string MoneyText = "贝里";
    /// <summary>
    /// 宝石
    /// </summary>
    public const string IngotText = "宝石";
    /// <summary>
    /// 声望
    /// </summary>
    public const string ReputationText = "声望";
    /// <summary>
    /// 熔炼值
    /// </summary>
    public const string FushionValueText = "熔炼值";
    /// <summary>
    /// 贡献
    /// </summary>
    public const string UnionWeathText = "贡献";
    /// <summary>
    /// 奥义
    /// </summary>
    public const string HoneText = "奥义";
    /// <summary>
    /// 经验
    /// </summary>
    public const string UserExpText = "经验";
    /// <summary>
    /// 蓝色魂石
    /// </summary>
    public const string FushionBlueText = "蓝色魂石";
    /// <summary>
    /// 紫色魂石
    /// </summary>
    public const string FushionPurpleText = "紫色魂石";

    /// <summary>
    /// 品质
    /// </summary>
    public static Dictionary<int, string> QualityText = new Dictionary<int, string>()
    {       
        {(int)Quality.Fourth, "D级"},
        {(int)Quality.Third, "C级"},
        {(int)Quality.Second, "B级"},
        {(int)Quality.First, "A级"},
        {(int)Quality.Super, "S级"},
    };

    /// <summary>
    /// 奥义类型
    /// </summary>
    public static Dictionary<int,string> UpanishadTypeText = new Dictionary<int, string>()
    {
        { (int)EquipType.Internal_HP, "生命型" },
        { (int)EquipType.Internal_ATC, "攻击型" },
        { (int)EquipType.Internal_INP, "精神型" },
        { (int)EquipType.Internal_DEF, "防御型" },
        { (int)EquipType.Internal_HIT, "命中型" },
        { (int)EquipType.Internal_AGL, "闪避型" },
        { (int)EquipType.Internal_CRI, "暴击型" },
        { (int)EquipType.Internal_TGN, "韧性型" },
    };
   /// <summary>
   /// 奥义类型简写
   /// </summary>
    public static Dictionary<int, string> ShortUpanishadTypeText = new Dictionary<int, string>()
    {
        { (int)EquipType.Internal_HP, "[7e30ab]血" },
        { (int)EquipType.Internal_ATC, "[316c19]攻" },
        { (int)EquipType.Internal_INP, "[7a7a7a]精" },
        { (int)EquipType.Internal_DEF, "[243a70]防" },
        { (int)EquipType.Internal_HIT, "[243a70]命" },
        { (int)EquipType.Internal_AGL, "[7e30ab]闪" },
        { (int)EquipType.Internal_CRI, "[316c19]暴" },
        { (int)EquipType.Internal_TGN, "[7a7a7a]韧" },
    };
   /// <summary>
   /// 装备类型
   /// </summary>
    public static Dictionary<int, string> EquipmentTypeText = new Dictionary<int, string>()
    {
        { (int)SeriesType.None, "无类型"},
        {(int)SeriesType.Sword, "剑系"},
        {(int)SeriesType.Knife, "刀系"},
        {(int)SeriesType.Stick, "棍系"},
        {(int)SeriesType.Super, "特殊系"},
        {(int)SeriesType.Cloth, "布衣系"},
        {(int)SeriesType.Armour, "铠甲系"},
        {(int)SeriesType.Ring, "戒指系"},
        {(int)SeriesType.Necklace, "项链系"},
        {(int)SeriesType.Treasure, "宝物系"},
        {(int)SeriesType.Helmet, "头盔系"},
        {(int)SeriesType.Series_HP, "生命型"},
        {(int)SeriesType.Series_ATC, "攻击型"},
        {(int)SeriesType.Series_INP, "精神型"},
        {(int)SeriesType.Series_DEF, "防御型"},
        {(int)SeriesType.Series_HIT, "命中型"},
        {(int)SeriesType.Series_AGL, "闪避型"},
        {(int)SeriesType.Series_CRI, "暴击型"},
        {(int)SeriesType.Series_TGN, "韧性型"},
    };
    /// <summary>
    /// 属性
    /// </summary>
    public static Dictionary<int, string> AttributeText = new Dictionary<int, string>()
    {
        {(int)AttributeType.HP, "生命"},
        {(int)AttributeType.ATC, "攻击"},
        {(int)AttributeType.INP, "精神"},
        {(int)AttributeType.DEF, "防御"},
        {(int)AttributeType.HIT, "命中"},
        {(int)AttributeType.AGL, "闪避"},
        {(int)AttributeType.CRI, "暴击"},
        {(int)AttributeType.TGN, "韧性"},
    };

    /// <summary>
    /// 装备部位
    /// </summary>
    public static Dictionary<int, string> EquipmentPosText = new Dictionary<int, string>()
    {
        {(int)EquipType.Weapons, "武器"},
        {(int)EquipType.Helmet, "头盔"},
        {(int)EquipType.Clothes, "衣服"},
        {(int)EquipType.Ornaments, "饰品"},
    };
    /// <summary>
    /// 阵型
    /// </summary>
    public static Dictionary<int, string> FormationPosText = new Dictionary<int, string>()
    {
        { (int)FormationPos.Pos0, "无"},
        { (int)FormationPos.Pos1, "前"},
        { (int)FormationPos.Pos2, "中"},
        { (int)FormationPos.Pos3, "中"},
        { (int)FormationPos.Pos4, "中"},
        { (int)FormationPos.Pos5, "尾"},
        { (int)FormationPos.Pos6, "尾"},
        { (int)FormationPos.Pos7, "尾"},
    };
}
