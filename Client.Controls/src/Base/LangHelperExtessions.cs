namespace Client.Controls.Base
{
    /// <summary>
    /// Looks texts up by key in LangHelper.Language.
    /// </summary>
    public static class LangHelperExtessions
    {
        /// <summary>
        /// The text of the key (the name of a LangHelper.Language property), or "" for a key it
        /// does not hold.
        /// </summary>
        public static string ToAllMatchLangString(this string key)
        {
            return LangHelper.Language.GetType().GetProperty(key)?.GetValue(LangHelper.Language) as string ?? string.Empty;
        }

        /// <summary>
        /// The name of the secret level.
        /// </summary>
        public static string ToAllMatchLangString(this SecretLevel level)
        {
            return ("StringView_SecretLevel" + level).ToAllMatchLangString();
        }

        /// <summary>
        /// The name of the language of the code (a Core.Model.LanguageType name, such as "en").
        /// </summary>
        public static string ToLangString(this string code)
        {
            return ("StringFlags_" + code.ToUpper()).ToAllMatchLangString();
        }

        /// <summary>
        /// As ToLangString; for an icon (Simple_Icon) the short label, the code in capitals.
        /// </summary>
        public static string ToLangString(this string code, ToLangType type)
        {
            return type == ToLangType.Simple_Icon ? code.ToUpper() : code.ToLangString();
        }
    }

    /// <summary>
    /// Where a language's name is shown.
    /// </summary>
    public enum ToLangType
    {
        Translate,
        Simple_Icon,
        Data,
        Source
    }
}
