/*
 * Turns a ulong into a Base64 token and back. ToBase64 appends a fixed key to the number's decimal
 * text before encoding, and Base64ToUlong decodes the token, removes that key and parses what
 * remains.
 */
using System;

namespace Core.Model.Extensions
{
    public static class LongExtension
    {
        private const string Base64Key = "758A8F8D-5039-4C2B-8554-E2259290E35D";
        public static ulong Base64ToUlong(this string str)
        {
            try
            {
                var bytes = Convert.FromBase64String(str);
                return ulong.Parse(System.Text.Encoding.UTF8.GetString(bytes).Replace(Base64Key, ""));
            }
            catch (Exception)
            {
                // Null, malformed Base64 or a non-numeric remainder all land here and yield 0
                // rather than throwing.
                return default;
            }
        }


        public static string ToBase64(this ulong ul)
        {
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(ul + Base64Key));
        }
    }
}
