using UnityEngine;
using System.Collections.Generic;
using GameServer;
using GameServer.Model;
using GameServer.ShareModel;

/// <summary>
/// Static display text for the client UI. The dictionaries are keyed by enum values cast to int, so
/// callers look up with the same cast; a value absent from a table throws on indexer access.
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
        {(int)SpecialItemType.期待, "D级"},
        {(int)SpecialItemType.繁华, "C级"},
        {(int)SpecialItemType.轰轰, "B级"},
        {(int)SpecialItemType.烈烈, "A级"},
        {(int)SpecialItemType.辉煌, "S级"},
    };

    /// <summary>
    /// 奥义类型
    /// </summary>
    public static Dictionary<int,string> UpanishadTypeText = new Dictionary<int, string>()
    {
        { (int)SpecialItemType.血, "生命型" },
        { (int)SpecialItemType.攻, "攻击型" },
        { (int)SpecialItemType.精, "精神型" },
        { (int)SpecialItemType.防, "防御型" },
        { (int)SpecialItemType.命, "命中型" },
        { (int)SpecialItemType.闪, "闪避型" },
        { (int)SpecialItemType.暴, "暴击型" },
        { (int)SpecialItemType.韧, "韧性型" },
    };
   /// <summary>
   /// 奥义类型简写
   /// </summary>
    public static Dictionary<int, string> ShortUpanishadTypeText = new Dictionary<int, string>()
    {
        { (int)SpecialItemType.血, "[7e30ab]血" },
        { (int)SpecialItemType.攻, "[316c19]攻" },
        { (int)SpecialItemType.精, "[7a7a7a]精" },
        { (int)SpecialItemType.防, "[243a70]防" },
        { (int)SpecialItemType.命, "[243a70]命" },
        { (int)SpecialItemType.闪, "[7e30ab]闪" },
        { (int)SpecialItemType.暴, "[316c19]暴" },
        { (int)SpecialItemType.韧, "[7a7a7a]韧" },
    };
   /// <summary>
   /// 装备类型
   /// </summary>
    public static Dictionary<int, string> EquipmentTypeText = new Dictionary<int, string>()
    {
        { (int)SpecialItemType.无类型, "无类型"},
        {(int)SpecialItemType.剑系, "剑系"},
        {(int)SpecialItemType.刀系, "刀系"},
        {(int)SpecialItemType.棍系, "棍系"},
        {(int)SpecialItemType.特殊系, "特殊系"},
        {(int)SpecialItemType.布衣系, "布衣系"},
        {(int)SpecialItemType.铠甲系, "铠甲系"},
        {(int)SpecialItemType.戒指系, "戒指系"},
        {(int)SpecialItemType.项链系, "项链系"},
        {(int)SpecialItemType.宝物系, "宝物系"},
        {(int)SpecialItemType.头盔系, "头盔系"},
        {(int)SpecialItemType.生命型, "生命型"},
        {(int)SpecialItemType.攻击型, "攻击型"},
        {(int)SpecialItemType.精神型, "精神型"},
        {(int)SpecialItemType.防御型, "防御型"},
        {(int)SpecialItemType.命中型, "命中型"},
        {(int)SpecialItemType.闪避型, "闪避型"},
        {(int)SpecialItemType.暴击型, "暴击型"},
        {(int)SpecialItemType.韧性型, "韧性型"},
    };
    /// <summary>
    /// 属性
    /// </summary>
    public static Dictionary<int, string> AttributeText = new Dictionary<int, string>()
    {
        {(int)AttributeType.生命, "生命"},
        {(int)AttributeType.攻击, "攻击"},
        {(int)AttributeType.精神, "精神"},
        {(int)AttributeType.防御, "防御"},
        {(int)AttributeType.命中, "命中"},
        {(int)AttributeType.闪避, "闪避"},
        {(int)AttributeType.暴击, "暴击"},
        {(int)AttributeType.韧性, "韧性"},
    };

    /// <summary>
    /// 装备部位
    /// </summary>
    public static Dictionary<int, string> EquipmentPosText = new Dictionary<int, string>()
    {
        {(int)SpecialItemType.武器, "武器"},
        {(int)SpecialItemType.头盔, "头盔"},
        {(int)SpecialItemType.衣服, "衣服"},
        {(int)SpecialItemType.饰品, "饰品"},
    };
    /// <summary>
    /// 阵型
    /// </summary>
    public static Dictionary<int, string> FormationPosText = new Dictionary<int, string>()
    {
        { (int)FormationByteFlags.None, "无"},
        { (int)FormationByteFlags.Front1, "前"},
        { (int)FormationByteFlags.Front2, "中"},
        { (int)FormationByteFlags.Front3, "中"},
        { (int)FormationByteFlags.Front4, "中"},
        { (int)FormationByteFlags.Rear1, "尾"},
        { (int)FormationByteFlags.Rear2, "尾"},
        { (int)FormationByteFlags.Rear3, "尾"},
    };
}
