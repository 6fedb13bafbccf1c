using Client.MapModels;
using Client.Modules.Components.ViewModels;
using Client.Service.StaticService;
using Core.ClientService.Client;
using Core.ClientService.DataContract;
using Core.Model;
using Microsoft.Win32;
using NetRpc;
using Prism.Events;
using System;
using System.Reactive.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// ConverterView.xaml 的交互逻辑
    /// </summary>
    public partial class ConverterView : Window
    {
        public ConverterView()
        {
            InitializeComponent();
            // The window creates its own view model, so any DataContext given from outside is
            // replaced; LocalHelper.ShowConverterView runs its LoadedAction once the window loads.
            this.DataContext = new ConverterViewModel();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // NaN lets the panel size to its content. Unchecking sets it back to a fixed 48-pixel
            // width.
            sp.Width = double.NaN;
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            sp.Width = 48;
        }

        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            // Logs in with fixed credentials for the converter app, then caches a user with the
            // same name once the call finishes.
            await ClientManager.LoginAsync("test_user01", "", LoginApp.converter);
            CacheService.Current.User = new UserInfoVModel() { UserName = "test_user01" };
        }

}
}
