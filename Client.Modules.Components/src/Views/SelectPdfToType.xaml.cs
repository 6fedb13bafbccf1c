/*
 * Code-behind for a dialog window and a converter used with it. When the type section loads, it is
 * hidden for the TakeToBorrow shift type held in CacheService and shown otherwise, and the
 * split-count text box is filled from be.DefaultText. When the text box loads, it takes focus with
 * the caret at the end. ImageVisbleConverter shows an element for every TgtFileTypeForPdfOrImage
 * value except Pdf.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;
using System.Drawing.Printing;
using Client.Controls.Behaviors;
using Core.Model;
using Client.Controls.Base;
using Client.Service.StaticService;
using Core.ClientService.DataContract;
using Client.Common.Base;
using System.Windows.Controls.Primitives;
using System.Reactive.Linq;
using Client.Modules.Components.ViewModels;
using Client.MapModels;
using Client.Controls.Themes;
using Client.Common;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// SelectPdfToType.xaml 的交互逻辑
    /// </summary>
    public partial class SelectPdfToType : Window
    {
        public SelectPdfToType()
        {
            InitializeComponent();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The view is the window itself, so Window.GetWindow returns this same window and
            // closes it.
            Window.GetWindow(this).Close();
        }

        private void Type_Loaded(object sender, RoutedEventArgs e)
        {
            if (CacheService.Current.ShiftType == ShiftType.TakeToBorrow)
            {
                type.Visibility = Visibility.Collapsed;
            }
            else
            {
                type.Visibility = Visibility.Visible;
            }
            // Runs each time the type element loads, so the text box goes back to the default text
            // on every load.
            tbsplitCount.Text = be.DefaultText;

        }

        private void TbsplitCount_Loaded(object sender, RoutedEventArgs e)
        {
            tbsplitCount.Focus();
            // Setting CaretIndex to Text.Length puts the caret after the last character, for
            // example index 2 for "10", so typing adds to the end.
            tbsplitCount.CaretIndex = tbsplitCount.Text.Length;
        }
    }

    public class ImageVisbleConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TgtFileTypeForPdfOrImage)
            {
                var type = (TgtFileTypeForPdfOrImage)value;
                // Pdf collapses the element, and every other enum value makes it visible.
                return type == TgtFileTypeForPdfOrImage.Pdf ? Visibility.Collapsed : Visibility.Visible;
            }
            // Null and values of any other type fall back to Collapsed.
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
