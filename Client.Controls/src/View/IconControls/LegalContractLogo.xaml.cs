/*
 * Grid-based logo whose TextBlock label shows only when the cached view process is direct and
 * IsDebug is set; all other combinations collapse it.
 */
using System.Windows;
using System.Windows.Controls;
using StaticService = Client.Service.StaticService;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// LegalContractLogo.xaml 的交互逻辑
    /// </summary>
    public partial class LegalContractLogo : Grid
    {
        public LegalContractLogo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the label's Loaded event, so the cache is read when the label loads, not when
        /// the logo is created.
        /// </summary>
        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            var label = sender as FrameworkElement;
            // A non-direct view process collapses the label without consulting IsDebug.
            if (StaticService.CacheService.Current.ViewProcess != StaticService.CurrentViewProcess.direct)
            {
                label.Visibility = Visibility.Collapsed;
            }
            else
            {
                label.Visibility = StaticService.CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
