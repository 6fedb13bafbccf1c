/*
 * Two WPF value converters that turn a bound value into a bool by comparing its text with the
 * converter parameter. Going back, the first parses the parameter as a MenuStartLocation name and
 * the second returns the parameter text.
 */
using Client.EntityModels.Login;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Client.Controls.Converters
{
    public class LocationConverter : IValueConverter
    {
        /// <summary>
        /// True only when value.ToString() equals parameter.ToString() exactly, an ordinal,
        /// case-sensitive match. Both value and parameter must be non-null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cureentvalue = value.ToString();
            var locationvalue = parameter.ToString();
            return cureentvalue == locationvalue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Ignores value; Enum.Parse throws if the parameter text names no MenuStartLocation
            // member.
            return Enum.Parse(typeof(MenuStartLocation), parameter.ToString());
        }
    }

    public class LangConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cureentvalue = value.ToString();
            var locationvalue = parameter.ToString();
            return cureentvalue == locationvalue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return parameter.ToString();
        }
    }
}
