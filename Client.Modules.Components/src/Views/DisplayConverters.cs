/*
 * Three one-way value converters that turn bound values into display text. Two take a string and
 * run it through localization extension methods: one uses it directly as a language code, and one
 * adds a fixed key prefix first. The third maps each DoubleLangEnum member to a property on
 * LangHelper.Language. Each converter returns an empty string for input of the wrong type, and
 * each ConvertBack throws, so none of them can serve a binding that writes back.
 */
using Client.Controls.Base;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Client.Modules.Components.Views
{
    public class LangDisplayConverter : IValueConverter
    {
        /// <summary>
        /// Delegates to the ToLangString extension; Convert never passes null here, because a null
        /// value fails its string check.
        /// </summary>
        public string GetFlagNameWithLangCode(string code)
        {
            return code.ToLangString();
        }
        /// <summary>
        /// A null value fails the type check and yields an empty string rather than an exception.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value is string)
            {
                return GetFlagNameWithLangCode(value as string);
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class TranslateModeDisplayConverter : IValueConverter
    {
        /// <summary>
        /// Builds the resource key by prefixing the code, so "Auto" becomes "StringMenu_Auto"
        /// before ToAllMatchLangString looks it up.
        /// </summary>
        public string GetTranslateModeValueWithTag(string code)
        {
            return ("StringMenu_" + code).ToAllMatchLangString();
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string)
            {
                return GetTranslateModeValueWithTag(value as string);
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }


    public class DoubleLangDisplayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Each named member returns its matching menu string. A member that is not listed
            // reaches the default branch and, like a value that is not this enum, ends at the
            // empty string below.
            if (value is EntityModels.Login.DoubleLangEnum)
            {
                switch (((Client.EntityModels.Login.DoubleLangEnum)value))
                {
                    case Client.EntityModels.Login.DoubleLangEnum.None:
                        return Controls.Base.LangHelper.Language.StringMenu_EBilingualTypeNone;
                    case Client.EntityModels.Login.DoubleLangEnum.CrossSentenceAndSourceFirst:
                        return Controls.Base.LangHelper.Language.StringMenu_EBilingualTypeCrossSentenceAndSourceFirst;
                    case Client.EntityModels.Login.DoubleLangEnum.CrossSentenceAndDestimationFirst:
                        return Controls.Base.LangHelper.Language.StringMenu_EBilingualTypeCrossSentenceAndDestinationFirst;
                    case Client.EntityModels.Login.DoubleLangEnum.CrossParagraphAndSourceFirst:
                        return Controls.Base.LangHelper.Language.StringMenu_EBilingualTypeCrossParagraphAndSourceFirst;
                    case Client.EntityModels.Login.DoubleLangEnum.CrossParagraphAndDestinationFirst:
                        return Controls.Base.LangHelper.Language.StringMenu_EBilingualTypeCrossParagraphAndDestinationFirst;
                    case Client.EntityModels.Login.DoubleLangEnum.CrossPageAndSourceFirst:
                        return Controls.Base.LangHelper.Language.StringMenu_EBilingualTypeCrossPageAndSourceFirst;
                    case Client.EntityModels.Login.DoubleLangEnum.CrossPageAndDestinationFirst:
                        return Controls.Base.LangHelper.Language.StringMenu_EBilingualTypeCrossPageAndDestinationFirst;
                        default:
                        break;
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
