using System;

namespace Client.Common
{
    public static class EnumExtessions
    {
        /// <summary>
        /// The member of T named by the string ("en".ToEnum&lt;LanguageType&gt;()).
        /// </summary>
        public static T ToEnum<T>(this string name) where T : struct
        {
            return (T)Enum.Parse(typeof(T), name);
        }
    }
}
