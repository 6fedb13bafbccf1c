/*
 * Code-behind for a Border icon. When the element whose Loaded event it handles finishes loading,
 * that element is shown only in the process view with debug mode on.
 */
using Client.Service.StaticService;
using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// SmallPatentLogo.xaml 的交互逻辑
    /// </summary>
    public partial class SmallPatentLogo : Border
    {
        public SmallPatentLogo()
        {
            InitializeComponent();
        }

        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            // Both conditions are read from CacheService at load time. Outside the process view,
            // or with debug off, the element collapses.
            if (CacheService.Current.ViewProcess == Service.StaticService.CurrentViewProcess.ProcessView)
                fe.Visibility = CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
            else
                fe.Visibility = Visibility.Collapsed;
        }
    }
}
