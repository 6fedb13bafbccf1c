/*
 * Two one-way converters that turn a bound value into Visibility. The first shows an element when
 * the value's string equals the converter parameter's string, e.g. domain type "Pro" with
 * parameter "Pro"; the second shows it only when the value's string is "2". Any other value gives
 * Collapsed, and ConvertBack throws.
 */
using System;
using System.Windows;
using System.Windows.Data;
namespace Client.Modules.Components.Views
{
   public class ProVersionVisibleConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both value and parameter must be non-null, since ToString is called on each.
            if (parameter.ToString() == value.ToString())
                return Visibility.Visible;
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
   
    }

    public class FileTranslateModeToVisibilityConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Compared as text, so an int 2 and a string "2" both give Visible.
            if (value.ToString() == "2")
                return Visibility.Visible;
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
