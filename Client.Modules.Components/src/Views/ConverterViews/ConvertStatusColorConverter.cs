/*
 * Maps a ConvertStatus value to a brush for one-way bindings: red for UnUsed and Failed, green for
 * Successed, orange for Canceled, black for Waiting, Processing and Canceling. Any other input
 * gives Transparent.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using Client.Modules.Components.Enums;

namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// 转换状态转换为颜色
    /// </summary>
    public class ConvertStatusColorConverter : IValueConverter
    {
        /// <summary>
        /// 转换状态转换为颜色
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or non-ConvertStatus values skip the switch and end at Transparent.
            if (value is ConvertStatus)
            {
                var status = (ConvertStatus)value;
                // An enum value with no case here, such as a member added later, also falls
                // through to Transparent.
                switch (status)
                {
                    case ConvertStatus.UnUsed:
                        return Brushes.Red;
                    case ConvertStatus.Waiting:
                        return Brushes.Black;
                    case ConvertStatus.Successed:
                        return Brushes.Green;
                    case ConvertStatus.Canceled:
                        return Brushes.Orange;
                    case ConvertStatus.Processing:
                        return Brushes.Black;
                    case ConvertStatus.Failed:
                        return Brushes.Red;
                    case ConvertStatus.Canceling:
                        return Brushes.Black;
                }
            }
            // Transparent keeps the element invisible rather than failing the binding when the
            // input is not recognized.
            return Brushes.Transparent;
        }

        /// <summary>
        /// 反向转换
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way conversion is supported; a two-way binding writing back would throw.
            throw new NotImplementedException();
        }
    }
}
