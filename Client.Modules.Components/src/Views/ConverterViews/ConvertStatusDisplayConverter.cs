/*
 * Maps a ConvertStatus value to a fixed Chinese display string for one-way WPF bindings. Any other
 * input, including null or a value of another type, yields an empty string.
 */
using Client.Modules.Components.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Client.Modules.Components.Views.ConverterViews
{
    [ValueConversion(sourceType: typeof(ConvertStatus), targetType: typeof(string))]
    public class ConvertStatusDisplayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ConvertStatus status)
            {
                // Each of the seven listed statuses returns its own label. A status value outside
                // these cases falls through the switch to the empty string below.
                switch (status)
                {
                    case ConvertStatus.UnUsed:
                        return "不可用";
                    case ConvertStatus.Waiting:
                        return "准备就绪";
                    case ConvertStatus.Successed:
                        return "转换成功";
                    case ConvertStatus.Canceled:
                        return "已取消";
                    case ConvertStatus.Processing:
                        return "转换中...";
                    case ConvertStatus.Failed:
                        return "转换失败";
                    case ConvertStatus.Canceling:
                        return "取消中...";
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Turning a label back into a status is not supported, so this converter suits only
            // one-way bindings.
            throw new NotImplementedException();
        }
    }
}
