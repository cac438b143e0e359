/*
 * Has the same field set as Log_Item, except that an int type stands where Log_Item has bi_id.
 */
using System;

namespace GameServer.Model
{
    public class Log_Value
    {
        static Log_Value()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Log_Value>();
        }

        public long lv_id { get; set; }
        public int server_id { get; set; }
        public int type { get; set; }
        public long su_user_id { get; set; }
        public string su_name { get; set; }
        public int su_level { get; set; }
        public int su_vip { get; set; }
        /// <summary>
        /// Both values are long, as in Log_Item, so the two log rows hold the same numeric range.
        /// </summary>
        public long changeValue { get; set; }
        public long curValue { get; set; }
        public DateTime time { get; set; }
        public int getway { get; set; }
        public string extraMsg { get; set; }
    }
}
