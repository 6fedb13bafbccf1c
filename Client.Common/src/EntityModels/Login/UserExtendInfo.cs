using System.Collections.Generic;

namespace Client.EntityModels.Login
{
    /// <summary>
    /// More of a user's settings, kept in the local table "UserExtendInfos".
    /// </summary>
    public class UserExtendInfo
    {
        /// <summary>
        /// The domain version picked for each edition (DomainType).
        /// </summary>
        public Dictionary<string, int> DVersionToGuids { get; set; } = new Dictionary<string, int>();
    }
}
