/*
 * Carries the game version string and an FTP address; the type is registered with GameLib's
 * serializer when first used.
 */
namespace GameServer.ShareModel
{
    public class GameModel
    {
        static GameModel()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<GameModel>();
        }

        /// <summary>
        /// "major.minor"
        /// </summary>
        public string GameVersion { get; set; }
        public string FtpAddress { get; set; }
    }
}
