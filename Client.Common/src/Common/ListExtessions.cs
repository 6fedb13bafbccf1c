using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Client.Common
{
    public static class ListExtessions
    {
        /// <summary>
        /// A list of copies of the items (their public properties), so changing one list's items
        /// leaves the other's as they were.
        /// </summary>
        public static List<T> Clone<T>(this List<T> list)
        {
            return JsonConvert.DeserializeObject<List<T>>(JsonConvert.SerializeObject(list));
        }

        /// <summary>
        /// Runs the action on each item in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }
    }
}
