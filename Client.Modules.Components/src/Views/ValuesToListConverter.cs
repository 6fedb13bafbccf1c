using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// Hands a command the values of a MultiBinding as one List&lt;object&gt; (the memories and
    /// files window's save commands take the edited texts and the row so).
    /// </summary>
    public class ValuesToListConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.ToList();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
