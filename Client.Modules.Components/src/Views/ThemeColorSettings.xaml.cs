/*
 * Code-behind for a dialog that saves the current theme colors under a name and undoes changes
 * when the window closes without saving. Once the control loads, it hooks the hosting window's
 * Closing event. The isConfirm flag tells that handler whether a save happened, and only a close
 * without a save runs the view model's ResetAllColorCommand. The save button checks the name,
 * looks up the user's existing custom palettes and asks for confirmation before adding or
 * replacing one.
 */
using Client.Common;
using Client.Controls.Base;
using Client.MapModels;
using Client.Service.StaticService;
using Client.Modules.Components.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// ThemeColorSettings.xaml 的交互逻辑
    /// </summary>
    public partial class ThemeColorSettings : UserControl
    {
        /// <summary>
        /// Set to true only after a confirmed save, just before closing, so the Closing handler
        /// skips the reset.
        /// </summary>
        private bool isConfirm = false;
        public ThemeColorSettings()
        {
            InitializeComponent();
            this.Loaded += ThemeColorSettings_Loaded;
        }

        private void ThemeColorSettings_Loaded(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Closing += ThemeColorSettings_Closing;
        }

        private void ThemeColorSettings_Closing(object sender, CancelEventArgs e)
        {
            if (!isConfirm)
            {
              (this.DataContext as ThemeColorSettingsViewModel).ResetAllColorCommand.Execute(null);
            }
        }

        /// <summary>
        /// isConfirm stays false here, so the Closing handler that Close triggers also executes
        /// ResetAllColorCommand.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            (this.DataContext as ThemeColorSettingsViewModel).ResetAllColorCommand.Execute(null);
          isConfirm=false;
            Window.GetWindow(this).Close();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(TB.Text))
            {
                RequestViewHelper.Info("名称不能为空！");
                return;
            }
            var model = this.DataContext as ThemeColorSettingsViewModel;
            var Themes = new ObservableCollection<StyleToColorVModel>(model.LocalClientService.GetCurrentThemeColors(CacheService.Current.User.UserName.ToLower(),CacheService.Current.DomainType));

            // The lookup list takes from the checked theme the color named after the domain type,
            // plus every entry after the sixth (index above 5). .Result blocks the UI thread until
            // the service call completes.
            var colors = new ObservableCollection<PaletteModelVModel>(model.LocalClientService.GetCustomColorNames(CacheService.Current.User.UserName.ToLower(),Themes.FirstOrDefault(T => T.IsChecked).
                ColorNames.Where(color => color.Name== CacheService.Current.DomainType.ToString() || Themes.FirstOrDefault(T => T.IsChecked).
                ColorNames.IndexOf(color) > 5).ToList()).Result);

            // Name matching is exact and case-sensitive, so "Blue" and "blue" count as different
            // palettes. Both branches save through the same command; only the prompt differs.
            var isNew = !colors.Any(T => T.Name == TB.Text);
            if (isNew)
            {
                RequestViewHelper.Confirm("确定保存 "+TB.Text+" 的主题颜色 ？",()=> {
                    (this.DataContext as ThemeColorSettingsViewModel).AddCustomColorCommand.Execute(TB.Text);
                isConfirm = true;
                Window.GetWindow(this).Close();

                }, () =>
                {
                    return;
                });
            }
            else
            {
                RequestViewHelper.Confirm("已经存在该主题颜色！确定替换吗？", () =>
                {
                    (this.DataContext as ThemeColorSettingsViewModel).AddCustomColorCommand.Execute(TB.Text);
                    isConfirm = true;
                    Window.GetWindow(this).Close();
                }, () =>
                {
                    return;
                });
            }
        }
    }
}
