/*
 * Converts translation engine names to and from short codes held in one static table, which the
 * static constructor fills once. It also parses names into TranslateEngineType. Keys are enum
 * member names taken with nameof, so renaming a member also renames its key. Codes are three
 * digits, optionally followed by a letter that separates related variants sharing the same digits.
 * Lookups by code scan the table in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Model
{
    public static class TranslateEngineTypeExtension
    {
        private static readonly Dictionary<string, string> Dic;

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each engine name can appear only once.
        /// Codes are not checked for repeats; if one repeated, the lookups by code would return
        /// whichever entry enumeration reached first.
        /// </summary>
        static TranslateEngineTypeExtension()
        {
            Dic = new Dictionary<string, string>();
            Dic.Add(nameof(TranslateEngineType.FanYiJun), "001");
            Dic.Add(nameof(TranslateEngineType.Sogou), "002");
            Dic.Add(nameof(TranslateEngineType.Niu), "003");
            Dic.Add(nameof(TranslateEngineType.Google), "004");
            Dic.Add(nameof(TranslateEngineType.Ali), "005");
            Dic.Add(nameof(TranslateEngineType.Baidu), "006");
            Dic.Add(nameof(TranslateEngineType.AtmanMedical), "007A");
            Dic.Add(nameof(TranslateEngineType.AtmanPolitical), "007B");
            Dic.Add(nameof(TranslateEngineType.AtmanLaw), "007C");
            Dic.Add(nameof(TranslateEngineType.AtmanPatentElectrical), "007D");
            Dic.Add(nameof(TranslateEngineType.AtmanTechnology), "007E");
            Dic.Add(nameof(TranslateEngineType.AtmanFinance), "007F");
            Dic.Add(nameof(TranslateEngineType.YouDao), "009");
            Dic.Add(nameof(TranslateEngineType.NewTranxNormal), "010A");                 // New通用
            Dic.Add(nameof(TranslateEngineType.NewTranxInternationalProject), "010B");   // New国际工程
            Dic.Add(nameof(TranslateEngineType.NewTranxFinancial), "010C");              // New金融
            Dic.Add(nameof(TranslateEngineType.NewTranxLegalContract), "010D");          // New法律
            Dic.Add(nameof(TranslateEngineType.NewTranxPatent), "010E");                 // New专利
            Dic.Add(nameof(TranslateEngineType.NewTranxBiologicalMedicine), "010F");     // New生物医药
            Dic.Add(nameof(TranslateEngineType.NewTranxItCommunication), "010G");        // New IT通信
            Dic.Add(nameof(TranslateEngineType.NewTranxTravelingSpokenLanguage), "010H");// New 旅游+口语
            Dic.Add(nameof(TranslateEngineType.NewTranxNewsMedia), "010I");
            Dic.Add(nameof(TranslateEngineType.Amazon), "011");
            Dic.Add(nameof(TranslateEngineType.Yandex), "012");
            Dic.Add(nameof(TranslateEngineType.DeepL), "013");
            Dic.Add(nameof(TranslateEngineType.Papago), "014");
            Dic.Add(nameof(TranslateEngineType.OfflineNiu), "015");
            Dic.Add(nameof(TranslateEngineType.Term), "016");
            Dic.Add(nameof(TranslateEngineType.OfflineSogou), "017");
        }

        /// <summary>
        /// Null or empty text yields Undefined without parsing; any other text is passed to
        /// InnerHelper.ToEnumFromName.
        /// </summary>
        public static TranslateEngineType ToTranslateEngineType(this string s)
        {
            if (String.IsNullOrEmpty(s))
            {
                return TranslateEngineType.Undefined;
            }

            return InnerHelper.ToEnumFromName<TranslateEngineType>(s);
        }

        /// <summary>
        /// Example: "007C" is in the table, so engineType gets its name and the method returns
        /// true. An unlisted code sets engineType to null and returns false. Matching is exact and
        /// case-sensitive.
        /// </summary>
        public static bool TryGetEngineType(this string engineTypeCode, out string engineType)
        {
            foreach (var item in Dic)
            {
                if (item.Value == engineTypeCode)
                {
                    engineType = item.Key;
                    return true;
                }
            }

            engineType = null;
            return false;
        }

        public static string ToEngineTypeFromCode(this string s)
        {
            // An unknown code finds the default pair, so this returns null.
            return Dic.FirstOrDefault(x => x.Value == s).Key;
        }

        public static string ToEngineTypeCodeFromName(this string s)
        {
            // Scanning instead of indexing means an unknown name returns null rather than
            // throwing.
            return Dic.FirstOrDefault(x => x.Key == s).Value;
        }
    }
}
