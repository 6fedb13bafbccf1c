/*
 * Grid-based logo icon whose TextBlock_Loaded handler decides visibility from the cache service's
 * view process and debug flag. It reads that state only when the handler runs, so changes made
 * later are not reflected until it runs again.
 */
using System.Windows;
using System.Windows.Controls;
using Client.Service.StaticService;
using StaticService = Client.Service.StaticService;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// CollegeBaseLogo.xaml 的交互逻辑
    /// </summary>
    public partial class CollegeBaseLogo : Grid
    {
        public CollegeBaseLogo()
        {
            InitializeComponent();
        }
        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement tb = sender as FrameworkElement;
            // Every view process except BackLogo collapses the element, so the debug flag plays no
            // part there.
            if (StaticService.CacheService.Current.ViewProcess != CurrentViewProcess.BackLogo)
            {
                tb.Visibility = Visibility.Collapsed;
                return;
            }
            // Inside BackLogo, the element is shown only when IsDebug is true.
            tb.Visibility = StaticService.CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
