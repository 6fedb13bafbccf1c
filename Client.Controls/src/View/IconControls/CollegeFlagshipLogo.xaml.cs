/*
 * Grid-based logo icon whose TextBlock_Loaded handler shows or hides an element using two values
 * from the cache service. Those values are read only when the handler runs, so later changes do
 * not update the element on their own.
 */
using System.Windows;
using System.Windows.Controls;
using Client.Service.StaticService;
using StaticService = Client.Service.StaticService;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// CollegeFlagshipLogo.xaml 的交互逻辑
    /// </summary>
    public partial class CollegeFlagshipLogo : Grid
    {
        public CollegeFlagshipLogo()
        {
            InitializeComponent();
        }
        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement tb = sender as FrameworkElement;
            // Outside BackLogo the element is collapsed at once, and the method returns before
            // IsDebug is checked.
            if (StaticService.CacheService.Current.ViewProcess != CurrentViewProcess.BackLogo)
            {
                tb.Visibility = Visibility.Collapsed;
                return;
            }
            // Within BackLogo, IsDebug true means Visible; false means Collapsed.
            tb.Visibility = StaticService.CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
