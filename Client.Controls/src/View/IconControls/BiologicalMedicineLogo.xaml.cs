/*
 * Grid-based logo icon whose TextBlock_Loaded handler sets an element's visibility from the shared
 * cache service state. The cache is read each time the handler runs, so later changes to that
 * state only apply the next time it runs.
 */
using System.Windows;
using System.Windows.Controls;
using Client.Service.StaticService;
using StaticService = Client.Service.StaticService;

namespace Client.Controls.View.IconControls
{
    /// <summary>
    /// BiologicalMedicineLogo.xaml 的交互逻辑
    /// </summary>
    public partial class BiologicalMedicineLogo : Grid
    {
        public BiologicalMedicineLogo()
        {
            InitializeComponent();
        }
        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement tb = sender as FrameworkElement;
            // In any view process other than BackLogo, the element is hidden whatever the debug
            // setting is.
            if (StaticService.CacheService.Current.ViewProcess != CurrentViewProcess.BackLogo)
            {
                tb.Visibility = Visibility.Collapsed;
                return;
            }
            // Only in BackLogo does IsDebug matter: true shows the element, false collapses it.
            tb.Visibility = StaticService.CacheService.Current.IsDebug ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
