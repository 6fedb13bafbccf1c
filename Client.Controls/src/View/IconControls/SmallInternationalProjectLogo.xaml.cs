/*
 * Border-based logo whose TextBlock_Loaded handler decides, each time it runs, whether the element
 * that raised it is shown, using the cached ViewProcess and IsDebug values.
 */
using Client.Service.StaticService;
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls {
  /// <summary>
    /// SmallInternationalProjectLogo.xaml 的交互逻辑
    /// </summary>
    public partial class SmallInternationalProjectLogo : Border {
        public SmallInternationalProjectLogo() {
            InitializeComponent();
        }

        private void TextBlock_Loaded(object sender, RoutedEventArgs e) {
            var element = sender as FrameworkElement;
            // Outside SOftWare the element is always collapsed. Inside it, IsDebug true shows the
            // element and false collapses it.
            if(CacheService.Current.ViewProcess != CurrentViewProcess.SOftWare) {
                element.Visibility = Visibility.Collapsed;
            }
            else {
                element.Visibility = CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
