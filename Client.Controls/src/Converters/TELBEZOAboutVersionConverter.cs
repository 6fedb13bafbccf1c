/*
 * Builds the product and edition label for the About and logo areas. Both converters look up a
 * localized string keyed "StringLabel_" + value + "Version" and then adjust it by the current
 * special language in CacheService. The about converter also applies the foreign-version,
 * custom-name and Pro-edition rules, while the logo converter applies only the hyphen rules. Both
 * are one-way and fall back to the raw value text if any step throws.
 */
using System;
using System.Windows.Data;

namespace Client.Controls.Converters
{
    public class TELBEZOAboutVersionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null value gives an empty label, which also keeps the catch block from calling
                // ToString on null.
                if (value == null)
                {
                    return "";
                }

                // The "website" parameter returns the company website label and ignores value
                // entirely.
                if (parameter != null && parameter.ToString() == "website")
                {
                    return Base.LangHelperExtessions.ToAllMatchLangString("StringLabel_AboutCompanyWebSiteKR");
                }
                // For example, value Patent looks up the key StringLabel_PatentVersion.
                string str = Base.LangHelperExtessions.ToAllMatchLangString("StringLabel_" + value.ToString() + "Version");
                switch (Client.Service.StaticService.CacheService.Current.SepicalLang)
                {
                    // Korean joins the product name to the edition text with a hyphen instead of a
                    // space.
                    case "ko-KR":
                        {
                            str = str.Replace("아크츠 ", "아크츠-");
                            break;
                        }
                    // en-US and th-TH hyphenate the product name the same way, then replace the
                    // whole label with "TELBEZO International" when IsForeignVersion is set.
                    case "en-US":
                        {
                            str = str.Replace("TELBEZO ", "TELBEZO-");
                            if (Client.Service.StaticService.CacheService.Current.IsForeignVersion) { str = "TELBEZO International"; }
                            break;
                        }
                    case "th-TH":
                        {
                            str = str.Replace("TELBEZO ", "TELBEZO-");
                            if (Client.Service.StaticService.CacheService.Current.IsForeignVersion) { str = "TELBEZO International"; }
                            break;
                        }
                    default:
                        {
                            // The bare product name (the custom name in custom builds) is returned
                            // as is, so the Pro suffix step below does not run for it.
                            if (str == "云译通")
                            {
                                return Client.Service.StaticService.CacheService.Current.IsCustom ? Client.Service.StaticService.CacheService.Current.CustomName : str;
                            }
                            // In any other language, 云译通 followed by edition text S becomes 云译通-S,
                            // unless the foreign-version override then replaces the whole label.
                            str = str.Replace("云译通", "云译通-");
                            if (Client.Service.StaticService.CacheService.Current.IsForeignVersion) { str = "TELBEZO International"; }
                            break;
                        }
                }

                // Custom builds swap the product name for CustomName in whatever label survived
                // the switch, including the hyphenated form.
                if (Client.Service.StaticService.CacheService.Current.IsCustom)
                {
                    str = str.Replace("云译通", Client.Service.StaticService.CacheService.Current.CustomName);
                }
                // Pro domains get the current Pro edition appended in parentheses, read from the
                // local dictionary table under CurrentProVersion. This happens even to the
                // International label.
                if (Client.Service.StaticService.CacheService.Current.DomainType == "Pro")
                {
                    string domainType = Client.Service.WcfService.LocalClientService.GetDicStrsTableData("CurrentProVersion", null);
                    str = str + "(" + GetDisplayVersionName(domainType) + ")";
                }
                return str;
            }
            catch
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Looks up StringLabel_&lt;domainType&gt;Version and falls back to the normal-edition
        /// label when the lookup gives null or empty text.
        /// </summary>
        string GetDisplayVersionName(string domainType)
        {
            string str = Base.LangHelperExtessions.ToAllMatchLangString(("StringLabel_" + domainType + "Version"));
            if (!string.IsNullOrEmpty(str)) { return str; }
            return Base.LangHelper.Language.StringLabel_NormalVersion;
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Same lookup and hyphen rules, without the foreign, custom-name or Pro steps. th-TH has no
    /// case here, so it takes the default branch.
    /// </summary>
    public class LogoVersionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value == null)
                {
                    return "";
                }
                string str = Base.LangHelperExtessions.ToAllMatchLangString("StringLabel_" + value.ToString() + "Version");
                switch (Client.Service.StaticService.CacheService.Current.SepicalLang)
                {
                    case "ko-KR":
                        {
                            str = str.Replace("아크츠 ", "아크츠-");
                            break;
                        }
                    case "en-US":
                        {
                            str = str.Replace("TELBEZO ", "TELBEZO-");
                            break;
                        }
                    default:
                        {
                            if (str == "云译通")
                            {
                                return str;
                            }
                            str = str.Replace("云译通", "云译通-");
                            break;
                        }
                }
                    return str;
            }
            catch
            {
                // Reached only with a non-null value, since a null value returns earlier.
                return value.ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
