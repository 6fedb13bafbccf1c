/*
 * Builds a language menu entry's display text from a culture name and a menu model supplied by a
 * multi-binding.
 */
using Client.Controls.Base;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;

namespace Client.Modules.LoginV2.Views
{
    public class MenuTagMultiToDisplayConverter:IMultiValueConverter
    {
        /// <summary>
        /// Passes a label taken from the menu-tag dictionary through ToAllMatchLangString.
        /// </summary>
        public  string GetNameWithMenuTagString(string labelName)
        {
            return LangHelperExtessions.ToAllMatchLangString(labelName);
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] is the culture name and values[1] the menu model, so the array needs at
            // least two entries. A non-string first value or a missing menu yields an empty
            // string.
            var current = values[0] as string;
            if (current != null)
            {
                var menu = values[1] as MapModels.MenuInfoVModel;
                if(menu!=null)
                {
                    var labelMatchDic = Service.WcfService.LocalClientService.GetMenuTagToLabelDic();
                    // The four listed cultures get the converted label plus the language's own
                    // name; for example, zh-CN gives the label followed by (简体中文). Those keys are
                    // read without a ContainsKey check. Any other culture uses its label when the
                    // dictionary has one and otherwise falls back to menu.Header.
                    switch (current)
                    {
                        case "zh-CN":
                            return GetNameWithMenuTagString(labelMatchDic[current]) + "(简体中文)";
                        case "ko-KR":
                            return GetNameWithMenuTagString(labelMatchDic[current]) + "(한국어)";
                        case "en-US":
                            return GetNameWithMenuTagString(labelMatchDic[current]) + "(English)";
                        case "th-TH":
                            return GetNameWithMenuTagString(labelMatchDic[current]) + "(ภาษาไทย)";
                        default:
                            if (labelMatchDic.ContainsKey(current))
                            {
                                return GetNameWithMenuTagString(labelMatchDic[current]);
                            }
                            break;
                    }
                    return menu.Header;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Only one-way binding works, because converting back throws NotImplementedException.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
