using System.Configuration;

namespace Core.ClientService.Client
{
    public class ClientConfiguration
    {
        /// <summary>
        /// The server's address, from the "ServerAddress" app setting; a loopback address when
        /// the setting is missing.
        /// </summary>
        public string ServerAddress { get; set; } = ConfigurationManager.AppSettings["ServerAddress"] ?? "http://127.0.0.1:8735/";

        /// <summary>
        /// The signed-in user's id (0 before sign-in).
        /// </summary>
        public ulong UserId { get; set; }
    }
}
