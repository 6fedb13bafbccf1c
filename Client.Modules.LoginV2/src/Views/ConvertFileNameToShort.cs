/*
 * One-way converter that turns a full path into its last segment for display; ConvertBack is not
 * supported.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.IO;

namespace Client.Modules.LoginV2.Views
{
    public class ConvertFileNameToShort : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value is string filePath)
            {
                // GetFileName keeps only the text after the last directory separator:
                // "C:\docs\a.docx" gives "a.docx". Non-string values show as empty.
                return System.IO.Path.GetFileName(filePath);
            }
            return string.Empty;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
