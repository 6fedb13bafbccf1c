/*
 * Border icon whose Loaded handler shows the sending element only in the process view while debug
 * is on. In every other case the element is collapsed.
 */
using Client.Service.StaticService;
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// SmallUgLogo.xaml 的交互逻辑
    /// </summary>
    public partial class SmallUgLogo : Border
    {
        public SmallUgLogo()
        {
            InitializeComponent();
        }
        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            // The check runs once, on load, so later changes to the cache service's settings do
            // not update the element.
            if (CacheService.Current.ViewProcess == Service.StaticService.CurrentViewProcess.ProcessView)
                fe.Visibility = CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
            else
                fe.Visibility = Visibility.Collapsed;
        }
    }
}
