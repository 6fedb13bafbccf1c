using System;

namespace Client.Common
{
    public static class StringExtessions
    {
        /// <summary>
        /// The member of TEnum with the name (or number) given; any other text throws.
        /// </summary>
        public static TEnum ToEnum<TEnum>(this string name) where TEnum : struct
        {
            return (TEnum)Enum.Parse(typeof(TEnum), name);
        }
    }
}
