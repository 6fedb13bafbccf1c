/*
 * Turns a menu model into display text keyed by its Tag, which uses forms without a hyphen such as
 * zhCN rather than culture names.
 */
using Client.Controls.Base;
using Client.Service.StaticService;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;

namespace Client.Modules.LoginV2.Views
{
    public class MenuTagToDisplayConverter:IValueConverter
    {
        public  string GetNameWithMenuTagString(string labelName)
        {
            return LangHelperExtessions.ToAllMatchLangString(labelName);
        }
        public  object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The dictionary is fetched on every call, before the value's type is checked.
            var labelMatchDic = Service.WcfService.LocalClientService.GetMenuTagToLabelDic();
            // A value that is not a MenuInfoVModel, or one whose Tag is not a string, converts to
            // an empty string.
            if (value is MapModels.MenuInfoVModel)
            {
                var tag = (value as MapModels.MenuInfoVModel).Tag as string;
                if (tag != null)
                {
                    // zhCN, koKR, enUS and thTH append the language's own name to the converted
                    // label; for example, enUS gives the label followed by (English). These are
                    // read with no ContainsKey check. Other tags use their label when the
                    // dictionary has one and otherwise show the raw tag.
                    switch (tag)
                    {
                        case "zhCN":
                            return GetNameWithMenuTagString(labelMatchDic[tag]) + "(简体中文)";
                        case "koKR":
                            return GetNameWithMenuTagString(labelMatchDic[tag]) + "(한국어)";
                        case "enUS":
                            return GetNameWithMenuTagString(labelMatchDic[tag]) + "(English)";
                        case "thTH":
                            return GetNameWithMenuTagString(labelMatchDic[tag]) + "(ภาษาไทย)";
                        default:
                            if (labelMatchDic.ContainsKey(tag))
                            {
                                return GetNameWithMenuTagString(labelMatchDic[tag]);
                            }
                            break;
                    }
                    return tag;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Converting back throws NotImplementedException, so the binding has to stay one-way.
        /// </summary>
        public  object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
