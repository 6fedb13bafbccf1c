/*
 * A settings panel that stores the user's image opacity from a slider and saves a named custom
 * theme color. On load it subscribes to slider changes and writes the value divided by ten into
 * the user configuration, CacheService and the shared PaletteManager. On unload it disposes that
 * subscription and runs the view model's UnLoadedAction. slider_Loaded sets the slider to the
 * stored opacity times ten, the reverse of the write. The save button checks the name against
 * existing custom colors and asks for confirmation before it runs AddCustomColorCommand.
 */
using Client.Common;
using Client.Common.Base;
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.MapModels;
using Client.Modules.Components.ViewModels;
using Client.Service.StaticService;
using Client.Service.WcfService;
using Client.Controls.Themes;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// SensiorSet.xaml 的交互逻辑
    /// </summary>
    public partial class SensiorSet : UserControl
    {
        /// <summary>
        /// Holds the slider subscription made on load so that unload can stop it; it is null until
        /// the first load.
        /// </summary>
        IDisposable valueChanged;
        public SensiorSet()
        {
            InitializeComponent();

            this.Loaded += SensiorSet_Loaded;
            this.Unloaded += SensiorSet_Unloaded;
        }

        private void SensiorSet_Unloaded(object sender, RoutedEventArgs e)
        {
            // Disposing first stops pending throttled writes from reaching settings after the view
            // is gone; the DataContext must be a SettingsViewModel or the next line throws.
            valueChanged?.Dispose();
            (this.DataContext as SettingsViewModel).UnLoadedAction();
        }

        private void SensiorSet_Loaded(object sender, RoutedEventArgs e)
        {
            // DistinctUntilChanged drops repeated values and Throttle waits until 200 ms pass with
            // no new value, so dragging the slider gives one write, for the value where it
            // stopped.
            valueChanged = (from pattern in Observable.FromEventPattern<RoutedPropertyChangedEventArgs<double>>(slider, "ValueChanged").Select(pattern => slider.Value)
                            .ObserveOn(Application.Current.Dispatcher).DistinctUntilChanged()
                            .Throttle(TimeSpan.FromMilliseconds(200))
                            select pattern).Subscribe((T) =>
                            {
                                // Throttle emits on a timer thread, so the slider and application
                                // resources are touched only through the dispatcher.
                                Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    // The slider works at ten times the stored opacity: a slider
                                    // value of 7 gives 0.7.
                                    double themeValue = slider.Value / 10.00;
                                    LocalClientService ClientService = new LocalClientService();
                                    // The configuration entry is found by the current user name in
                                    // lower case.
                                    var LoginUser = ClientService.GetUserConfiguration((y, k) => y == CacheService.Current.User.UserName.ToLower());

                                    var paletteManager = Application.Current.Resources.MergedDictionaries[0]["paletteManager"] as PaletteManager;
                                    // Nothing is saved or sent when the stored opacity already
                                    // equals the new value.
                                    if (LoginUser.ImageOpacity != themeValue)
                                    {
                                        LoginUser.ImageOpacity = CacheService.Current.ImageOpacity = paletteManager.ImageOpacity = themeValue;
                                        // Sends the changed configuration with the
                                        // UpdateUserConfigrations message; the callback copies the
                                        // opacity into the view model so its bound copy matches.
                                        MessageBase.NotifyCallBack("UpdateUserConfigrations", new Action(() =>
                                        {
                                            var VM = this.DataContext as SettingsViewModel;
                                            VM.UserConfiguration.ImageOpacity = LoginUser.ImageOpacity;
                                        }), LoginUser);
                                    }
                                }));
                            });

            // The UpdateSliderValue handler is empty, so this message changes nothing in this
            // view.
            MessageReceiver.MessageReceive(this.DataContext as SettingsViewModel, "UpdateSliderValue", new Action<object>((Arg) =>
            {

            }));
        }

        private void slider_Loaded(object sender, RoutedEventArgs e)
        {
            LocalClientService ClientService = new LocalClientService();
            var LoginUser = ClientService.GetUserConfiguration((y, k) => y == CacheService.Current.User.UserName.ToLower());
            // Stored opacity is scaled back to the slider range, for example 0.5 becomes 5.
            slider.Value = LoginUser.ImageOpacity * 10.00;
        }

        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }
        private void slider_Loaded_1(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Set to true when either confirmation dialog is accepted.
        /// </summary>
        bool isConfirm { get; set; }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Names that are empty or only whitespace are rejected before any lookup.
            if (string.IsNullOrWhiteSpace(TB.Text))
            {
                RequestViewHelper.Info("名称不能为空！");
                return;
            }
            var VM = this.DataContext as SettingsViewModel;
            var Themes = new ObservableCollection<StyleToColorVModel>(VM.LocalClientService.GetCurrentThemeColors(CacheService.Current.User.UserName.ToLower(), CacheService.Current.DomainType));
            // Only colors named after the current domain type, or at index 6 or later in the
            // checked theme's list, are passed on (the seventh color qualifies). The custom color
            // names for them are then read synchronously through Result.
            ObservableCollection<PaletteModelVModel> colors = new ObservableCollection<PaletteModelVModel>(VM.LocalClientService.GetCustomColorNames(CacheService.Current.User.UserName.ToLower(),
                  Themes.FirstOrDefault(T => T.IsChecked).ColorNames.Where(color => color.Name == CacheService.Current.DomainType.ToString() ||
                  Themes.FirstOrDefault(T => T.IsChecked).ColorNames.IndexOf(color) > 5).ToList()).Result)
                ;

            // A name that already exists does not block saving; it only changes the prompt to a
            // replace question, and both answers run the same command.
            var CanSave = !colors.Any(T => T.Name == TB.Text);
            if (CanSave)
            {
                // Cancelling either prompt does nothing.
                RequestViewHelper.Confirm("确定保存 " + TB.Text + " 的主题颜色 ？", new Action(() =>
                {
                    (this.DataContext as SettingsViewModel).AddCustomColorCommand.Execute(TB.Text);
                    isConfirm = true;
                }), new Action(() =>
                {
                }));
            }
            else
            {
                RequestViewHelper.Confirm("已经存在该主题颜色！确定替换吗？", new Action(() =>
                {
                    (this.DataContext as SettingsViewModel).AddCustomColorCommand.Execute(TB.Text);
                    isConfirm = true;
                }), new Action(() =>
                {
                }));
            }

        }
    }
}
