using GameServer.ShareModel;

namespace Client
{
    /// <summary>
    /// The configuration tables, loaded at start-up (LoginScript); null until then.
    /// </summary>
    public class GameBaseData
    {
        public static BaseData baseDatas;
        public static BaseData BaseDatas { get { return baseDatas; } }
    }
}
