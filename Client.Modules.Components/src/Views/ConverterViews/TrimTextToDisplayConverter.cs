/*
 * Multi-binding converter that returns a bool telling whether two widths are close. It takes
 * values[0] as an available width and values[1] as the text width, and returns true when the first
 * exceeds the second by less than 20 units. Any non-double input yields false. A second method
 * measures a TextBlock's text with FormattedText, using the block's typeface, size, flow direction
 * and the thread's current culture.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Threading;

namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// bool值转换器
    /// </summary>
    public class TrimTextToDisplayConverter : IMultiValueConverter
    {
        /// <summary>
        /// 数据转换
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //Trim文本
            var localizationWidth = values[0];
            // The binding must supply at least two values; with fewer, indexing values[1] throws.
            var tbWidth = values[1];

            // Only boxed doubles count; placeholders such as an unset binding value fail this
            // check and give false.
            if (localizationWidth is double)
            {
                double localWidth = (double)localizationWidth;

                if (tbWidth is double)
                {
                    double textWidth = (double)tbWidth;

                    // Example: widths 120 and 105 give 15, which is under 20, so true; 150 and 105
                    // give 45, so false. A text wider than the available width gives a negative
                    // difference and also returns true.
                    return (localWidth - textWidth) < 20;// 需要与FormattedText(提供显示最小宽度)提供的宽度比较

                }
            }

            return false;
        }

        /// <summary>
        /// 反向转换
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way conversion is supported.
            throw new NotImplementedException();
        }

        private bool IsTextTrimmed(TextBlock textBlock)
        {
            Typeface typeface = new Typeface(
       textBlock.FontFamily,
       textBlock.FontStyle,
       textBlock.FontWeight,
       textBlock.FontStretch);

            FormattedText formattedText = new FormattedText(
                textBlock.Text,
                Thread.CurrentThread.CurrentCulture,
                textBlock.FlowDirection,
                typeface,
                textBlock.FontSize,
                textBlock.Foreground);

            // Compares the measured width with the block's Width property, not its ActualWidth, so
            // an unset Width (NaN) makes this false.
            return formattedText.Width > textBlock.Width;
        }
    }
}
