using Client.Modules.Components.Enums;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// 百分比可见性转换
    /// </summary>
    public class PercentVisibleConverter : IValueConverter
    {
        /// <summary>
        /// 转换状态为 Visible/Collapsed
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Non-status values, null included, come out Collapsed, so the percentage only shows
            // while a job is Processing.
            if (value is ConvertStatus)
            {
                var status = (ConvertStatus)value;
                if (status == ConvertStatus.Processing)
                {
                    return Visibility.Visible;
                }
            }
            return Visibility.Collapsed;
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
            // Used one-way only; ConvertBack throws.
            throw new NotImplementedException();
        }
    }
}
