/*
 * A row of lmo_num with lmo_time and server_id under a long lmo_id. It has the same shape as
 * Log_Onlines with other column names.
 */
using System;

namespace GameServer.Model
{
    public class Log_Max_Onlines
    {
        static Log_Max_Onlines()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Log_Max_Onlines>();
        }

        public long lmo_id { get; set; }
        public int lmo_num { get; set; }
        public DateTime lmo_time { get; set; }
        public int server_id { get; set; }
    }
}
