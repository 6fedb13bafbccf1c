/*
 * Code-behind for a StackPanel-based command strip, plus a converter that turns the current view
 * into a Visibility. The panel adds only a ButtonContent dependency property, so XAML can set or
 * bind the label of its button from outside. The converter maps a ViewEnum value to a Visibility
 * for a binding to use.
 */
using Client.Common;
using Client.Controls.Behaviors;
using Client.Modules.Components.Enums;
using Client.Modules.Components.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// ConverterCommandView.xaml 的交互逻辑
    /// </summary>
    public partial class ConverterCommandView : StackPanel
    {
        public ConverterCommandView()
        {
            InitializeComponent();
        }

        public string ButtonContent
        {
            get
            {
                return (string)GetValue(ButtonContentProperty);
            }
            set
            {
                SetValue(ButtonContentProperty, value);
            }
        }

        /// <summary>
        /// Registered with a null default, so the label stays empty until a value is set or bound.
        /// </summary>
        public static readonly DependencyProperty ButtonContentProperty =
              DependencyProperty.Register("ButtonContent", typeof(string), typeof(ConverterCommandView), new PropertyMetadata(null));
    }

    /// <summary>
    /// Only PdfConvertView yields Visible; the listed views, any other ViewEnum member and any
    /// non-ViewEnum value, including null, all fall through to Collapsed.
    /// </summary>
    public class LangAndOutputDisplayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is ViewEnum)
            {
                switch (((ViewEnum)value))
                {
                    case ViewEnum.OfficeToPdfView:
                    case ViewEnum.PdfCombinedSplitView:
                    case ViewEnum.EditableToNotView:
                    case ViewEnum.PdfRotateView:
                    case ViewEnum.PdfExtractView:
                    case ViewEnum.PdfCryptoView:
                    case ViewEnum.CompareView:
                    case ViewEnum.WordCombinedSplitView:
                        return Visibility.Collapsed;
                    case ViewEnum.PdfConvertView:
                       return Visibility.Visible;
                }
            }
            return Visibility.Collapsed;
        }

        /// <summary>
        /// Throws, so this converter only works in bindings that never write a value back to the
        /// source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
