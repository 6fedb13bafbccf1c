// Stand-in for the product's server: its settings (accounts and fingerprint server), read from server.json.
using System;
using System.Collections.Generic;
using System.IO;
using Core.ClientService.DataContract;
using Core.Model;
using Newtonsoft.Json;

namespace Server
{
    public class ServerSettings
    {
        /// <summary>
        /// Where the console program listens unless given an address.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// The only accounts that may sign in.
        /// </summary>
        public List<Account> Accounts { get; set; }

        /// <summary>
        /// Null when no fingerprint server is set up.
        /// </summary>
        public FingerConfig FingerConfig { get; set; }

        public static ServerSettings Load(string path = null)
        {
            return JsonConvert.DeserializeObject<ServerSettings>(File.ReadAllText(path ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server.json")));
        }
    }

    public class Account
    {
        public string UserName { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// The user's edition, such as "Pro".
        /// </summary>
        public string DomainType { get; set; }

        public int RemainWords { get; set; }
        public DateTimeOffset? DateDue { get; set; }
        public List<LanguageType> Languages { get; set; }

        [JsonIgnore]
        public ulong Id { get; set; }

        [JsonIgnore]
        public Core.Model.DomainType CurrentDomainType { get; set; }
    }
}
