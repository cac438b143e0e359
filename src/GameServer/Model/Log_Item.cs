/*
 * A plain data row keyed by a long li_id. It holds su_* fields, a bi_id, changeValue and curValue
 * as long, a time, and getway and extraMsg.
 */
using System;

namespace GameServer.Model
{
    public class Log_Item
    {
        /// <summary>
        /// A static constructor runs once, before the first instance is created. This registers the
        /// type with the serializer before any Log_Item exists.
        /// </summary>
        static Log_Item()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Log_Item>();
        }

        public long li_id { get; set; }
        public int server_id { get; set; }
        public long su_user_id { get; set; }
        public string su_name { get; set; }
        public int su_level { get; set; }
        public int su_vip { get; set; }
        public int bi_id { get; set; }
        public long changeValue { get; set; }
        public long curValue { get; set; }
        public DateTime time { get; set; }
        public int getway { get; set; }
        public string extraMsg { get; set; }
    }
}
