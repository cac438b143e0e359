using System;
using GameLib.BetterSerialize;
using GameServer.BaseModel;

namespace GameServer.ShareModel
{
    /// <summary>
    /// A single chat line as sent between server and client. It has a public parameterless
    /// constructor so the serializer can build it.
    /// </summary>
    public class ChatInfo
    {
        public ChatInfo()
        {

        }

        /// <summary>
        /// 玩家名字
        /// </summary>
        public string PlayerName { get; set; }

        /// <summary>
        /// 玩家vip等级
        /// </summary>
        public int PlayerVIP { get; set; }

        /// <summary>
        /// 聊天内容
        /// </summary>
        public string ChatContent { get; set; }

        /// <summary>
        /// 聊天时间
        /// </summary>
        public DateTime ChatTime { get; set; }
    }
}
