using Client.Service.StaticService;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Client.Common;
using Client.Controls.Base;
using Client.Modules.Components.LocalHelper;
using Client.Modules.Components.ViewModels;
using Client.Modules.Components.Views;
using Client.Modules.LoginV2.Views;
using Core.ClientService.Client;
using NetRpc.Contract;

namespace Client.Wpf.Shell.Views
{
    /// <summary>
    /// LoginMain.xaml 的交互逻辑
    /// </summary>
    public partial class LoginMain : Window
    {
        /// <summary>
        /// The secret user's panel, made only in the offline fingerprint build: it watches the
        /// USB devices from the moment it is made.
        /// </summary>
        private SecretUserLoginView secretView;

        public LoginMain()
        {
            InitializeComponent();
            ((Button)input.FindName("Lgbtn")).Click += Button_Click;
            // A name picked or typed in the right panel goes into the box signed in with, so the
            // name picked or typed last is the one used.
            right.AddHandler(TextBox.TextChangedEvent, new TextChangedEventHandler((sender, e) => ((TextBox)input.FindName("UserName")).Text = ((TextBox)e.OriginalSource).Text));
        }

        /// <summary>
        /// Signs in with the name and password of the panel shown. A refusal shows its message and
        /// keeps this window; success caches the user (LoginHelper), shows the kept theme colour
        /// and, for a user with no memory yet, the first-run setup, then opens the floating
        /// window (document translation and the tray icon) and the main window, and closes this
        /// one.
        /// </summary>
        public async void LoadLoginAction()
        {
            var panel = secretView ?? (FrameworkElement)input;
            var userName = ((TextBox)panel.FindName("UserName")).Text.Trim();
            var password = ((PasswordBox)panel.FindName("pass")).Password;
            panels.Visibility = Visibility.Collapsed;
            connecting.Visibility = Visibility.Visible;
            try
            {
                await LoginHelper.LoginAsync(userName, password);
            }
            catch (Exception ex)
            {
                connecting.Visibility = Visibility.Collapsed;
                panels.Visibility = Visibility.Visible;
                RequestViewHelper.Info(ex is FaultException<PasswordIsWrongException>
                    ? LangHelper.Language.StringError_PasswordIsWrongException
                    : LangHelper.Language.StringError_CommunicationException);
                return;
            }

            var theme = new ThemeColorSettingsViewModel();
            theme.LoadedAction();
            theme.ResetAllColorCommand.Execute(null);

            var memories = await this.ExecuteRequestTask(ClientManager.Proxy.GetMemoryLibsAsync(), "GetMemoryLibsAsync");
            if (memories != null && !memories.Any())
            {
                var type = CacheService.Current.IsProVersion ? FirstSetType.FirstPro
                    : CacheService.Current.DomainType == LocalHelper.MilitaryIntelligence ? FirstSetType.FirstMISecret : FirstSetType.FirstMemory;
                new NewFirstSetView { DataContext = new NewFirstSetViewModel(type), Owner = this }.ShowDialog();
            }

            var floatWindow = new FloatWindow();
            // From here the program lives on in the tray, whichever window closes, until the
            // receiver of DisposeNotify (Exit, Log out, the lock) ends it.
            Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            Application.Current.MainWindow = floatWindow;
            floatWindow.Show();
            LocalHelper.ShowMemoriesAndFiles();
            Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            LoadLoginAction();
        }

        /// <summary>
        /// Enter signs in, unless the server is being asked already; it is handled, so the
        /// focused sign-in button does not click as well.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && connecting.Visibility != Visibility.Visible)
            {
                e.Handled = true;
                LoadLoginAction();
            }
        }

        /// <summary>
        /// The sign-in button of the secret user's panel.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            LoadLoginAction();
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
            // The user names signed in here fill both combo boxes; the last one is filled in.
            var users = LoginHelper.GetLoginUsers();
            ((ComboBox)input.FindName("cb")).ItemsSource = users;
            ((ComboBox)right.FindName("Lgincb")).ItemsSource = users;
            ((TextBox)input.FindName("UserName")).Text = users.FirstOrDefault()?.Info ?? "";
            if (CacheService.Current.IsOffVersion && CacheService.Current.OffType == OffType.Finger)
            {
                secretView = new SecretUserLoginView();
                secretHost.Content = secretView;
                input.Visibility = Visibility.Collapsed;
                secret.Visibility = Visibility.Visible;
            }
            bubbles.Init();
        }
    }
}
