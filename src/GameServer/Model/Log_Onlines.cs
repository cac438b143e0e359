/*
 * A row of lo_num with lo_time and server_id under a long lo_id. Its static constructor registers
 * it with the serializer.
 */
using System;

namespace GameServer.Model
{
    public class Log_Onlines
    {
        static Log_Onlines()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<Log_Onlines>();
        }

        public long lo_id { get; set; }
        public int lo_num { get; set; }
        public DateTime lo_time { get; set; }
        public int server_id { get; set; }
    }
}
