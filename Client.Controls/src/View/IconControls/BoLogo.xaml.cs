/*
 * Grid-based logo icon whose TextBlock_Loaded handler shows an element only in the BackLogo view
 * process, and only when debugging. Both values come from the cache service at the moment the
 * handler runs.
 */
using System.Windows;
using System.Windows.Controls;
using Client.Service.StaticService;
using StaticService = Client.Service.StaticService;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// BoLogo.xaml 的交互逻辑
    /// </summary>
    public partial class BoLogo : Grid
    {
        public BoLogo()
        {
            InitializeComponent();
        }
        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement tb = sender as FrameworkElement;
            // Leaving BackLogo hides the element and returns early, so IsDebug is never consulted.
            if (StaticService.CacheService.Current.ViewProcess != CurrentViewProcess.BackLogo)
            {
                tb.Visibility = Visibility.Collapsed;
                return;
            }
            // In BackLogo the element is Visible with IsDebug true and Collapsed with it false.
            tb.Visibility = StaticService.CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
