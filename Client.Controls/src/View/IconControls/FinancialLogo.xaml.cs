/*
 * Grid-based logo that shows a TextBlock label only when the cached view process is direct and the
 * cached debug flag is set; in every other case the label is collapsed.
 */
using System.Windows;
using System.Windows.Controls;
using StaticService = Client.Service.StaticService;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// FinancialLogo.xaml 的交互逻辑
    /// </summary>
    public partial class FinancialLogo : Grid
    {
        public FinancialLogo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets visibility when the label's Loaded event fires, so it reflects the cache state at
        /// that point and changes only when Loaded fires again.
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
                // In direct mode the IsDebug flag alone decides whether the label shows.
                label.Visibility = StaticService.CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
