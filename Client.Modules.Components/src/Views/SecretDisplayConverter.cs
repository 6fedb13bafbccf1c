/*
 * Turns a secrecy level name into a localized label when no converter parameter is given, or into
 * a color string when one is given; non-string values convert to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using Client.Controls.Base;

namespace Client.Modules.Components.Views
{
    public class SecretDisplayConverter : IValueConverter
    {
        /// <summary>
        /// Colors pair with SecretLevel enum names by position, so index 0 belongs to the first
        /// declared name; the list needs an entry for every enum name.
        /// </summary>
        List<string> LVColors = new List<string>
        {
            "Gray",
            "#BDC5D2",
            "#6EB5FF",
            "#7ED321",
            "#F5A623"
        };
        public string GetNameWithSecretTagString(string labelName)
        {
            // A level name of "Top" builds the key StringView_SecretLevelTop before the lookup.
            return ("StringView_SecretLevel" + labelName).ToAllMatchLangString();
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var levelName = value as string;
            if (levelName != null)
            {
                if (parameter == null) return levelName == "NoneSecret" ? string.Empty : GetNameWithSecretTagString(levelName);
                // A name not found among the enum names gives IndexOf -1, and the list index then
                // throws.
                return LVColors[typeof(SecretLevel).GetEnumNames().ToList().IndexOf(levelName)];
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
