/*
 * Two one-way converters that turn a language code into display text through the
 * Client.Controls.Base language helpers. Neither supports ConvertBack.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using Client.Controls.Base;
namespace Client.Modules.LoginV2.Views
{
    public class LangCodeToDisplayConverter : IValueConverter
    {
        public string GetFlagNameWithLangCode(string code)
        {
            // Looks the code up in the Simple_Icon form of ToLangString.
            return code.ToLangString(ToLangType.Simple_Icon);
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value is passed as its ToString text, so non-string codes are converted
            // first.
            return GetFlagNameWithLangCode(value.ToString());
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class DoubleLangToDisplayConverter : IValueConverter
    {
        public string GetDoubleLangNameWithLangCode(string code)
        {
            // The lookup key is the fixed prefix with the code appended: a code "1" is looked up
            // as "StringMenu_EBilingualType1".
            return LangHelperExtessions.ToAllMatchLangString("StringMenu_EBilingualType" + code);
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return GetDoubleLangNameWithLangCode(value.ToString());
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }


}
