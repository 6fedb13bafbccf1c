using Client.Service.RemoteService;
using Client.Service.StaticService;
using Client.UI.ViewModel.User;
using System.ServiceModel;
using System.Windows;
using System.Windows.Input;
using LierdaWPFHelper;
using strings = Client.Wpf.Shell.Properties.Resources;
using Client.Basic.AuthorityProvider;
using Update.Entry;
using Prism.Regions;

namespace Client.Wpf.Shell.Views
{
    /// <summary>
    /// LoginMain.xaml 的交互逻辑
    /// </summary>
    public partial class LoginMain : Window
    {
        public LoginMain()
        {
            InitializeComponent();
        }

        public void LoadLoginAction()
        {
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on Loaded, wired in the markup, so the cache is read only after the window exists.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Only customized deployments change the title; otherwise the title set in markup is
            // kept.
            if (CacheService.Current.IsCustom)
            {
                this.Title = CacheService.Current.CustomNameShort;
            }
        }
    }
}
