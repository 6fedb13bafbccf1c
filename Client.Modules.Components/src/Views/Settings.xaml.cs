/*
 * A settings view that, on load, clears the view model's custom-color flag and hooks the host
 * window's Closing event. Closing runs ResetAllColorCommand and then unhooks the handler. One
 * button flips the shared PaletteManager's IsImage flag.
 */
using Client.Common;
using Client.Common.Base;
using Client.Common.Transition;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.Controls.Themes;
using Client.Modules.Components.ViewModels;
using Client.Service.StaticService;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// Settings.xaml 的交互逻辑
    /// </summary>
    public partial class Settings : UserControl
    {
        public Settings()
        {
            InitializeComponent();
            this.Loaded += Settings_Loaded;
        }

        /// <summary>
        /// The DataContext must already be a SettingsViewModel at load time, or the cast gives null
        /// and the flag assignment throws.
        /// </summary>
        private void Settings_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as SettingsViewModel).IsCustomColor = false;
            // Unhooked first, so a view loaded again in the same window is hooked once.
            Window.GetWindow(this).Closing -= Settings_Closing;
            Window.GetWindow(this).Closing += Settings_Closing;
        }

        /// <summary>
        /// Colors are reset while the window is closing; the handler then removes itself, so a
        /// later close runs the command again only if the view has been loaded anew.
        /// </summary>
        private void Settings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            (this.DataContext as SettingsViewModel).ResetAllColorCommand.Execute(null);
            Window.GetWindow(this).Closing -= Settings_Closing;
        }
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void okbtn_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The palette manager is looked up by key in the application's first merged resource
            // dictionary, the same instance SensiorSet writes opacity to.
            var paletteManager = Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as PaletteManager;
            paletteManager.IsImage = !paletteManager.IsImage;
        }
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {

        }
    }
}
