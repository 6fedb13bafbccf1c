/*
 * Ties the view model's cleanup to the hosting window. On each Loaded the view hooks the window's
 * Unloaded event, and when the window unloads it calls UnLoadedAction on a PdfConvertViewModel
 * data context.
 */
using Client.Modules.Components.ViewModels.ConverterViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.Components.Views.ConverterViews
{
    /// <summary>
    /// PdfConvertView.xaml 的交互逻辑
    /// </summary>
    public partial class PdfConvertView : UserControl
    {
        public PdfConvertView()
        {
            InitializeComponent();
            this.Loaded += PdfConvertView_Loaded;
        }

        /// <summary>
        /// The view must already be inside a Window when Loaded fires, because the result of
        /// GetWindow is used without a null check.
        /// </summary>
        private void PdfConvertView_Loaded(object sender, RoutedEventArgs e)
        {
            // Unhooked first, so a view loaded again is hooked once.
            Window.GetWindow(this).Unloaded -= PdfConvertView_Unloaded;
            Window.GetWindow(this).Unloaded += PdfConvertView_Unloaded;
        }

        private void PdfConvertView_Unloaded(object sender, RoutedEventArgs e)
        {
            ((Window)sender).Unloaded -= PdfConvertView_Unloaded;
            // A data context of any other type, or null, leaves model null, and the call below is
            // skipped.
            PdfConvertViewModel model = DataContext as PdfConvertViewModel;
            model?.UnLoadedAction();
        }
    }
}
