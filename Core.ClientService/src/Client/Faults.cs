using System;
using Core.Model;

namespace Core.ClientService.Client
{
    /// <summary>
    /// The source file is not in the language given; DetectedLanguageType is the one found.
    /// </summary>
    public class SourceLanguageIsWrongException : Exception
    {
        public LanguageType DetectedLanguageType { get; set; }
    }

    /// <summary>
    /// The call needs a signed-in user and the session is unknown or missing.
    /// </summary>
    public class SessionDoNotExistException : Exception
    {
    }

    /// <summary>
    /// The user name or password is wrong.
    /// </summary>
    public class PasswordIsWrongException : Exception
    {
    }

    /// <summary>
    /// The new password breaks the password rule.
    /// </summary>
    public class PasswordRuleException : Exception
    {
    }
}
