using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Model
{
    /// <summary>
    /// Enum helpers shared by the step tree and the engine lookups.
    /// </summary>
    internal static class InnerHelper
    {
        /// <summary>
        /// Parses a member name; an unknown name gives the enum's default value.
        /// </summary>
        public static T ToEnumFromName<T>(string name) where T : Enum
        {
            if (!string.IsNullOrEmpty(name) && Enum.IsDefined(typeof(T), name))
                return (T)Enum.Parse(typeof(T), name);
            return default(T);
        }

        /// <summary>
        /// The members of T in declaration order.
        /// </summary>
        public static List<T> ToEnumList<T>() where T : Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>().ToList();
        }
    }
}
