/*
 * Picks the About-page font size from the cached special language and domain type, ignoring the
 * bound value and parameter. Korean languages start at 18 and English at 20, each lowered for
 * certain domain types; any other language gets 18. The result is a boxed double, and the
 * conversion is one-way.
 */
using System;
using System.Windows.Data;

namespace Client.Controls.Converters
{
    /// <summary>
    /// 关于界面逻辑：根据版本和语言进行字号调整
    /// </summary>
    public class VersionFontSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //韩语环境
            if (Client.Service.StaticService.CacheService.Current.SepicalLang.ToLower().StartsWith("ko-"))
            {
                // This default holds for Normal and for any domain not listed, so Bo or
                // ForeignTradeEB stay at 18 in Korean.
                double size = 18;
                switch (Client.Service.StaticService.CacheService.Current.DomainType)
                {
                    case "Financial":
                        size = 18;
                        break;
                    case "LegalContract":
                        size = 16;
                        break;
                    case "InternationalProject":
                        size = 16;
                        break;
                    case "BiologicalMedicine":
                        size = 15;
                        break;
                    case "Patent":
                        size = 16;
                        break;
                    case "Ug":
                        size = 14;
                        break;
                    case "CollegeFlagship":
                        size = 14;
                        break;
                    case "CollegeBase":
                        size = 14;
                        break;
                    case "Normal":
                        break;
                    default:
                        break;
                }
                // Example: ko-KR with BiologicalMedicine returns 15.
                return size;
            }
            //英文环境
            if(Client.Service.StaticService.CacheService.Current.SepicalLang.ToLower().StartsWith("en"))
            {
                // Unlisted domains keep 20, and every listed domain is lowered, e.g.
                // InternationalProject to 15 and Ug or Bo to 14. The prefix "en" has no hyphen, so
                // it matches both "en" and "en-US".
                double size = 20;
                switch (Client.Service.StaticService.CacheService.Current.DomainType)
                {
                    case "Normal":
                        size = 16;
                        break;
                    case "Financial":
                        size = 16;
                        break;
                    case "LegalContract":
                        size = 16;
                        break;
                    case "InternationalProject":
                        size = 15;
                        break;
                    case "BiologicalMedicine":
                        size = 16;
                        break;
                    case "Patent":
                        size = 16;
                        break;
                    case "Ug":
                        size = 14;
                        break;
                    case "Bo":
                        size = 14;
                        break;
                    case "CollegeFlagship":
                        size = 16;
                        break;
                    case "CollegeBase":
                        size = 16;
                        break;
                    case "ForeignTradeEB":
                        size = 16;
                        break;
                    default:
                        break;
                }
                return size;
            }
            // Languages that are neither Korean nor English, such as zh-CN or th-TH, get 18
            // whatever the domain.
            return 18;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
