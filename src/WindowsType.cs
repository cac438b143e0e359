/// <summary>
/// Values are grouped by hundreds: 1xx for feature windows, 2xx for service windows, 3xx for main
/// tabs and 4xx for sub-windows. Keep a new entry in its group.
/// </summary>
public enum WindowsType
{
    None = 0,
    //冶炼
    Smelting = 101,
    //商店
    Store = 102,
    GetBaby = 103,
    Fighting = 104,
    //奥义
    Upanishad = 105,
    //联盟
    Group = 106,
    Pay = 201,
    Email = 202,
    Activity = 203,
    Reward = 204,
    Rank = 205,
    Help = 206,
    Home = 301,
    MyBaby = 302,
    Venture = 303,
    //背包
    Warehouse = 305,
    /// <summary>
    /// Declared after Warehouse, but its value 304 is explicit, so the order in the source has no
    /// effect.
    /// </summary>
    HelpFight = 304,

    Chat = 306,
    //世界地图
    WorldMap = 401,
    //升级
    BabyLevelUp = 402,
    //品质升级
    BabyQualityUp = 403,
    //培养升级
    BabyCulture = 404,
    //装备品质升级
    EquipmentQualityUp = 405,
    //奥义升级
    UpanishadLevelUp = 406,
    //离线战斗信息
    OutLineFightInfo = 407,
    //选择船员
    SelectBaby = 408,
    //选择装备
    SelectEquipment = 409
}
