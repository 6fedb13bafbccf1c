/*
 * Turns an int count into a Visibility: any count above zero gives Visible, while zero, negative
 * counts and non-int input give Collapsed. For example, 3 gives Visible and 0 gives Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Client.Modules.Components.Enums;

namespace Client.Modules.Components.Views.ConverterViews
{
    public class ShowStartViewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is int count)
            {
                return count > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The reverse conversion is unsupported, so use this converter only in one-way
            // bindings.
            throw new NotImplementedException();
        }
    }
}
