using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Lib.Log;
using Newtonsoft.Json;

namespace Client.Common.Base
{
    /// <summary>
    /// The client's local tables: each one a JSON file of key/value rows under Root.
    /// </summary>
    public static class STSHelper
    {
        private static readonly object Sync = new object();

        /// <summary>
        /// The program's folder under the local application data, which also holds its Logs.
        /// </summary>
        public static string Root { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            Assembly.GetEntryAssembly()?.GetName().Name ?? "Client");

        /// <summary>
        /// The value of the table's first row that matches, or default when none does.
        /// </summary>
        public static TV FindRecord<TK, TV>(string table, Func<TK, TV, bool> match)
        {
            lock (Sync)
            {
                return Read<TK, TV>(table).FirstOrDefault(row => match(row.Key, row.Value)).Value;
            }
        }

        /// <summary>
        /// Stores the value under the key, in place of the one it held; false when it cannot be written.
        /// </summary>
        public static bool SetRow<TK, TV>(string table, TK key, TV value)
        {
            try
            {
                lock (Sync)
                {
                    var rows = Read<TK, TV>(table);
                    var index = rows.FindIndex(row => EqualityComparer<TK>.Default.Equals(row.Key, key));
                    var newRow = new KeyValuePair<TK, TV>(key, value);
                    if (index < 0)
                    {
                        rows.Add(newRow);
                    }
                    else
                    {
                        rows[index] = newRow;
                    }
                    Directory.CreateDirectory(Root);
                    File.WriteAllText(PathOf(table), JsonConvert.SerializeObject(rows));
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.Error($"STSHelper.SetRow {table} -> Failed", ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes the table.
        /// </summary>
        public static void DeleteDomainDB(string table)
        {
            lock (Sync)
            {
                File.Delete(PathOf(table));
            }
        }

        private static List<KeyValuePair<TK, TV>> Read<TK, TV>(string table)
        {
            var path = PathOf(table);
            return File.Exists(path) ? JsonConvert.DeserializeObject<List<KeyValuePair<TK, TV>>>(File.ReadAllText(path)) : new List<KeyValuePair<TK, TV>>();
        }

        private static string PathOf(string table)
        {
            return Path.Combine(Root, table + ".json");
        }
    }
}
