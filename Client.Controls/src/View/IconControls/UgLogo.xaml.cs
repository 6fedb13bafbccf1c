/*
 * Grid icon whose Loaded handler shows the sending element only in the process view with debug on.
 * Otherwise it collapses the element. The check is made once per load.
 */
using Client.Service.StaticService;
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{

    public partial class UgLogo : Grid
    {
        public UgLogo()
        {
            InitializeComponent();
        }


        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            if (CacheService.Current.ViewProcess == Service.StaticService.CurrentViewProcess.ProcessView)
                fe.Visibility = CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
            else
                fe.Visibility = Visibility.Collapsed;
        }
    }
}
