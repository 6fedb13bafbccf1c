using System;

namespace Client.Service.WcfService
{
    public static class EnumExtessions
    {
        /// <summary>
        /// The member of T the value's text names, or default(T) when it names none (or is null),
        /// as for a setting never stored.
        /// </summary>
        public static T ToEnum<T>(this object value) where T : struct
        {
            Enum.TryParse(value?.ToString(), out T result);
            return result;
        }
    }
}
