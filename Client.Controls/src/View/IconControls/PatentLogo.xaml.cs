/*
 * A Grid-based logo whose code-behind only decides, when it loads, whether a debug label is shown.
 */
using System.Windows;
using System.Windows.Controls;
using Client.Service.StaticService;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// PatentLogo.xaml 的交互逻辑
    /// </summary>
    public partial class PatentLogo : Grid
    {
        public PatentLogo()
        {
            InitializeComponent();
        }

        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            var label = sender as FrameworkElement;
            // The label appears only in the PService view process and only while CacheService
            // reports debug mode; every other case collapses it.
            if (CacheService.Current.ViewProcess != CurrentViewProcess.PService)
            {
                label.Visibility = Visibility.Collapsed;
                return;
            }
            label.Visibility = CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
        }

        private void title_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
