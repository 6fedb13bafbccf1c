using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Core.Model
{
    /// <summary>
    /// Reflection helpers for constant tables and enum descriptions.
    /// </summary>
    public static class F
    {
        /// <summary>
        /// The public constants of a type that pass the filter, by field name, in declaration order.
        /// </summary>
        public static Dictionary<string, object> GetConsts(Type type, Func<FieldInfo, bool> filter)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(fi => fi.IsLiteral && !fi.IsInitOnly && filter(fi))
                .ToDictionary(fi => fi.Name, fi => fi.GetRawConstantValue());
        }

        /// <summary>
        /// The member's Description attribute; without one, its name when nameIfMissing is set, else an empty string.
        /// </summary>
        public static string GetDescription(this Enum value, bool nameIfMissing = true)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            if (attribute != null)
                return attribute.Description;
            return nameIfMissing ? value.ToString() : string.Empty;
        }
    }
}
