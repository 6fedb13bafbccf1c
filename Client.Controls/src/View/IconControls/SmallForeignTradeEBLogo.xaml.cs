/*
 * Border-based logo whose TextBlock_Loaded handler shows or collapses the element that raised it,
 * based on the cached ViewProcess and IsDebug values.
 */
using Client.Service.StaticService;
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls {
	/// <summary>
    /// SmallForeignTradeEBLogo.xaml 的交互逻辑
    /// </summary>
    public partial class SmallForeignTradeEBLogo : Border {
        public SmallForeignTradeEBLogo() {
            InitializeComponent();
        }

        private void TextBlock_Loaded(object sender, RoutedEventArgs e) {
            var element = sender as FrameworkElement;
            // The element is visible only for SOftWare with IsDebug true. Any other state
            // collapses it on each Loaded.
            if(CacheService.Current.ViewProcess != CurrentViewProcess.SOftWare) {
                element.Visibility = Visibility.Collapsed;
            }
            else {
                element.Visibility = CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
