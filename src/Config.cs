/// <summary>
/// Window ids under the names WindowsManager uses; each equals its WindowsType value.
/// </summary>
public static class Config
{
    /// <summary>
    /// Int copies of the WindowsType members, so code that passes window ids as int needs no cast.
    /// Each cast of an enum member is a constant expression, so its value is fixed when the code
    /// using it is compiled; code in another assembly keeps the old number after WindowsType is
    /// renumbered until that code is rebuilt.
    /// </summary>
    public static class WindowsTypes
    {
        /// <summary>
        /// Each id is the underlying value of the enum member it names, so two WindowsType members
        /// with the same value would give two equal ids here.
        /// </summary>
        public const int SmeltingPanel = (int)WindowsType.Smelting;
        public const int StorePanel = (int)WindowsType.Store;
        public const int GetBabyPanel = (int)WindowsType.GetBaby;
        public const int FightingPanel = (int)WindowsType.Fighting;
        public const int UpanishadPanel = (int)WindowsType.Upanishad;
        public const int GroupPanel = (int)WindowsType.Group;
        public const int PayPanel = (int)WindowsType.Pay;
        public const int EmailPanel = (int)WindowsType.Email;
        public const int ActivityPanel = (int)WindowsType.Activity;
        public const int RewardPanel = (int)WindowsType.Reward;
        public const int RankPanel = (int)WindowsType.Rank;
        public const int HelpPanel = (int)WindowsType.Help;
        public const int HomePanel = (int)WindowsType.Home;
        public const int MyBabyPanel = (int)WindowsType.MyBaby;
        public const int VenturePanel = (int)WindowsType.Venture;
        public const int HelpFightPanel = (int)WindowsType.HelpFight;
        public const int WarehousePanel = (int)WindowsType.Warehouse;
        public const int ChatPanel = (int)WindowsType.Chat;
        public const int WorldMapPanel = (int)WindowsType.WorldMap;
        public const int BabyLevelUpPanel = (int)WindowsType.BabyLevelUp;
        public const int BabyQualityUpPanel = (int)WindowsType.BabyQualityUp;
        /// <summary>
        /// Named BabyCultureUpPanel but taken from WindowsType.BabyCulture, so a search for the
        /// enum member name alone finds this line and not the constant's name.
        /// </summary>
        public const int BabyCultureUpPanel = (int)WindowsType.BabyCulture;
        public const int EquipmentQualityUpPanel = (int)WindowsType.EquipmentQualityUp;
        public const int UpanishadLevelUpPanel = (int)WindowsType.UpanishadLevelUp;
        public const int OutLineFightInfoPanel = (int)WindowsType.OutLineFightInfo;
        public const int SelectBabyPanel = (int)WindowsType.SelectBaby;
        public const int SelectEquipmentPanel = (int)WindowsType.SelectEquipment;
    }
}
