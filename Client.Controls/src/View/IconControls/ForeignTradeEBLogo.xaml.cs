/*
 * Grid-based logo whose label appears only in the direct view process while the cached IsDebug
 * flag is true; otherwise it stays collapsed.
 */
using System.Windows;
using System.Windows.Controls;
using StaticService = Client.Service.StaticService;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// ForeignTradeEBLogo.xaml 的交互逻辑
    /// </summary>
    public partial class ForeignTradeEBLogo : Grid
    {
        public ForeignTradeEBLogo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads CacheService.Current each time a label loads, so a label that is loaded again
        /// picks up any newer cache values.
        /// </summary>
        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            var label = sender as FrameworkElement;
            // Any view process other than direct hides the label, regardless of IsDebug.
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
