/*
 * Describes one game server: id, display name, sort order, status and the TCP host and port to
 * connect to, registered with GameLib's serializer on first use.
 */
namespace GameServer.ShareModel
{
    public class ServerModel
    {
        static ServerModel()
        {
            GameLib.BetterSerialize.Serialization.RegisterSerializeType<ServerModel>();
        }

        public int ServerId { get; set; }
        /// <summary>
        /// "name,tag"
        /// </summary>
        public string ServerName { get; set; }
        public int ServerOrder { get; set; }
        /// <summary>
        /// ServerStateType value
        /// </summary>
        public int ServerStatus { get; set; }
        public string tcp_server_ip { get; set; }
        /// <summary>
        /// Kept as a string, so it has to be parsed to a number before an endpoint can be built
        /// from it.
        /// </summary>
        public string tcp_server_port { get; set; }
    }
}
