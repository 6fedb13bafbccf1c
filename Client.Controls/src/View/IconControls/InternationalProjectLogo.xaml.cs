/*
 * Grid-based logo that collapses its TextBlock label unless two cached settings agree: the view
 * process must be direct and IsDebug must be true.
 */
using System.Windows;
using System.Windows.Controls;
using StaticService = Client.Service.StaticService;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// InternationalProjectLogo.xaml 的交互逻辑
    /// </summary>
    public partial class InternationalProjectLogo : Grid
    {
        public InternationalProjectLogo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs from the label's Loaded event, so visibility is decided from the cache when the
        /// label enters the tree rather than at construction.
        /// </summary>
        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            var label = sender as FrameworkElement;
            if (StaticService.CacheService.Current.ViewProcess != StaticService.CurrentViewProcess.direct)
            {
                label.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Example: direct mode with IsDebug false gives Collapsed, and with IsDebug true
                // gives Visible.
                label.Visibility = StaticService.CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
