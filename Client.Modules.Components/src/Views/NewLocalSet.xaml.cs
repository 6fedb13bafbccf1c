/*
 * Drives a settings window whose slider sets the background image opacity. On slider load, the
 * current user's stored opacity is read into the slider. While the window is open, each settled
 * slider value is written to the user configuration, the cached service state and the palette
 * manager, and then a notification is sent with the updated configuration. Unloading disposes that
 * subscription and runs the view model's unload action. Two converters map enum values to checked
 * states.
 */
using Client.Common;
using Client.Common.Base;
using Client.Controls.Themes;
using Client.Modules.Components.LocalHelper;
using Client.Modules.Components.ViewModels;
using Client.Service.StaticService;
using Client.Service.WcfService;
using StaticService = Client.Service.StaticService;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// 本地导入程序设置
    /// </summary>
    public partial class NewLocalSet : Window
    {

        /// <summary>
        /// 监控背景光的滑动
        /// </summary>
        IDisposable valueChanged;

        public NewLocalSet()
        {
            InitializeComponent();
            Loaded += NewLocalSet_Loaded;
            Unloaded += NewLocalSet_Unloaded;
            this.Closing += NewLocalSet_Closing;
        }

        /// <summary>
        /// Runs the view model's reset-colour command as the window starts closing, then detaches
        /// itself so a second Closing event does not run it again.
        /// </summary>
        private void NewLocalSet_Closing(object sender, CancelEventArgs e)
        {
            (DataContext as SettingsViewModel).ResetAllColorCommand.Execute(null);
            this.Closing -= NewLocalSet_Closing;
        }

        private void NewLocalSet_Closed(object sender, EventArgs e)
        {

        }

        private void NewLocalSet_Unloaded(object sender, RoutedEventArgs e)
        {
            // Stops further slider moves from writing opacity once the view is gone; the field is
            // null if Loaded never ran.
            valueChanged?.Dispose();

            if (DataContext != null)
            {
                (DataContext as SettingsViewModel).UnLoadedAction();
            }
        }

        private void NewLocalSet_Loaded(object sender, RoutedEventArgs e)
        {
            //监控滑动条滑动,保存背景设置 防止值变化过快,导致多次请求服务端保存
            valueChanged = Observable.FromEventPattern<RoutedPropertyChangedEventArgs<double>>(slider, "ValueChanged")
                   .Select(i => { return slider.Value; })
                   .ObserveOn(Application.Current.Dispatcher)
                   .DistinctUntilChanged()
                   .Throttle(TimeSpan.FromMilliseconds(200))
                   .Subscribe(T =>
                   {
                       // Throttle delivers values on a timer thread, so the work that reads the
                       // slider and touches resources is marshalled back through the dispatcher.
                       Application.Current.Dispatcher.Invoke(() =>
                       {
                           // The slider works in tenths of the opacity: a slider value of 7 gives
                           // an opacity of 0.7, the inverse of the scaling in slider_Loaded.
                           var themeValue = slider.Value / 10;
                           LocalClientService localService = new LocalClientService();

                           var LoginUser = localService.GetUserConfiguration((x, y) => x == StaticService.CacheService.Current.User.UserName.ToLower());

                           var paletteManager = Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as PaletteManager;
                           // When slider_Loaded restores a stored 0.7 as 7, the raised
                           // ValueChanged reads back 0.7, so this check avoids a redundant write
                           // and notification.
                           if (LoginUser.ImageOpacity != themeValue)
                           {
                               // One chained assignment keeps the stored configuration, the cached
                               // service state and the palette manager on the same opacity.
                               LoginUser.ImageOpacity = StaticService.CacheService.Current.ImageOpacity = paletteManager.ImageOpacity = themeValue;

                               // The callback copies the new opacity into the view model's
                               // configuration so it matches what was passed along.
                               MessageBase.NotifyCallBack("UpdateUserConfigrations", () =>
                               {
                                   (DataContext as SettingsViewModel).UserConfiguration.ImageOpacity = LoginUser.ImageOpacity;
                               }, LoginUser);
                           }
                       });
                   });
        }

        /// <summary>
        /// 滑动条初始化完成后的 加载配置文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void slider_Loaded(object sender, RoutedEventArgs e)
        {
            //设置当前视图的背影
            if (DataContext is SettingsViewModel vmm)
            {
                // Looks up the configuration whose first key argument equals the logged-in user's
                // name in lower case, and scales it by ten, so a stored 0.35 shows as 3.5.
                var LoginUser = vmm.LocalClientService.GetUserConfiguration((x, y) => x == StaticService.CacheService.Current.User.UserName.ToLower());
                slider.Value = LoginUser.ImageOpacity * 10;
            }
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

        private void StackPanel_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is SettingsViewModel vm)
            {
                if (sender is FrameworkElement fw)
                {
                    var currentmenus = vm.LocalClientService.GetCurrentMenuTags();
                    // Tags a and filestranslate join to "a,filestranslate", so the panel shows; an
                    // empty tag list joins to an empty string and the panel collapses.
                    var menusjoin = string.Join(",", currentmenus);
                    fw.Visibility = menusjoin.Contains("filestranslate") ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }
    }

    /// <summary>
    /// 文本文档翻译的模式
    /// </summary>
    public class FileTranslateModeToIsCheckedConverter : IValueConverter
    {
        /// <summary>
        /// Returns true only when the mode's enum name equals the parameter text; a null parameter
        /// or a value of another type gives false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is LocalHelper.LocalHelper.FileTranslateMode)
            {
                LocalHelper.LocalHelper.FileTranslateMode mode = (LocalHelper.LocalHelper.FileTranslateMode)value;
                if (parameter != null)
                {
                    return mode.ToString() == parameter.ToString();
                }
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool && (bool)value)
            {
                // A checked control writes back the mode named by its parameter, so the parameter
                // must be spelled as an enum member or Enum.Parse throws.
                return (LocalHelper.LocalHelper.FileTranslateMode)Enum.Parse(typeof(LocalHelper.LocalHelper.FileTranslateMode), parameter.ToString());
            }
            // An unchecked button leaves the source as the checked one set it.
            return Binding.DoNothing;
        }
    }


    /// <summary>
    /// 界面设置类型类型
    /// </summary>
    public class LocalSetTypeToIsCheckedConverter : IValueConverter
    {
        /// <summary>
        /// Same name-to-parameter comparison as the file translate converter, applied to the
        /// settings type.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is LocalHelper.LocalHelper.LocalSetType)
            {
                LocalHelper.LocalHelper.LocalSetType mode = (LocalHelper.LocalHelper.LocalSetType)value;
                if (parameter != null)
                {
                    return mode.ToString() == parameter.ToString();
                }
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool && (bool)value)
            {
                return (LocalHelper.LocalHelper.LocalSetType)Enum.Parse(typeof(LocalHelper.LocalHelper.LocalSetType), parameter.ToString());
            }
            // An unchecked button leaves the source as the checked one set it.
            return Binding.DoNothing;
        }
    }
}
