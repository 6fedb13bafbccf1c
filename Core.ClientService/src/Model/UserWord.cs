using Core.Model.Bll;

namespace Core.ClientService.Model
{
    /// <summary>
    /// The signed-in user's remaining words and due date.
    /// </summary>
    public class UserWord : UserRemainWords
    {
    }

    /// <summary>
    /// A language the user may translate; Name and Value are its LanguageType code.
    /// </summary>
    public class LanguageTypeItem
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// The server's answer to a sign-in: the session and what the client caches of the user.
    /// </summary>
    public class LoginResult
    {
        public string SessionId { get; set; }
        public ulong UserId { get; set; }
        public string UserName { get; set; }

        /// <summary>
        /// The user's edition, such as "Pro".
        /// </summary>
        public string DomainType { get; set; }

        /// <summary>
        /// The Code of the domain edition the user works in.
        /// </summary>
        public string CurrentDomainType { get; set; }
    }
}
