/*
 * Works as a one-way WPF binding converter: Convert turns the bound string into a lookup key, and
 * ConvertBack is not supported.
 */
using System;
using System.Windows.Data;
using Client.Controls.Base;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// Turns a colour key into its localized label; null, empty or failing lookups show an empty
    /// string.
    /// </summary>
    public class ColorKeyToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var val = value as string;
            if (val != null && !string.IsNullOrEmpty(val))
            {
                try
                {
                    // For a key of Red, the lookup key is StringLabel_Red.
                    return ("StringLabel_" + val).ToAllMatchLangString();
                }
                catch
                {
                    // A failed lookup writes the key to the console and falls through to the empty
                    // result.
                    Console.WriteLine(val);
                }
                

            }
            return string.Empty;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A TwoWay binding throws here on write-back.
            throw new NotImplementedException();
        }
    }
}
