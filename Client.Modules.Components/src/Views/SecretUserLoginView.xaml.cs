/*
 * Drives a login control that switches between typed credentials and fingerprint capture. It turns
 * each fingerprint reader state into a message and a state on the drawpath indicator. Setting
 * IsFigureLogin to true starts collection through FingerHelper.Figure, and the helper's callback
 * writes every reported status into FingerStatus. The FingerStatus change callback then updates
 * drawpath and the tips, errortext and successedtext elements, but ShowError and ShowInfo only
 * change text while fingerprint mode is on. A USB watcher built in the constructor restarts
 * collection when a USB device arrives. When the registered reader is removed and is no longer
 * listed, the watcher disposes the reader and forces FingerStatus to InitError, running its later
 * checks through RunWithUIDispatcher because the throttled subscription runs off the UI thread.
 */
using Client.Common.ViewModel;
using Client.Controls.Base;
using Client.Modules.Components.LocalHelper;
using Client.Service.StaticService;
using System;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Linq;
using Client.Common;
using UsbMonitor;
using Client.Common.Base;
using System.Threading.Tasks;
using System.Threading;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// 加密用户登录界面
    /// </summary>
    public partial class SecretUserLoginView : UserControl
    {
        #region USB Monitor
        /// <summary>
        /// Fingerprint mode switch, default false. Turning it on starts reader collection with a
        /// callback that copies each reported status into FingerStatus. Turning it off first resets
        /// FingerStatus to None, which collapses the tips, and then stops collection. WPF only
        /// calls the change callback when the value actually changes, so setting true twice in a
        /// row does not start collection twice.
        /// </summary>
        public static readonly DependencyProperty IsFigureLoginProperty = DependencyProperty.Register("IsFigureLogin", typeof(bool),
                                                                             typeof(SecretUserLoginView), new PropertyMetadata(false,
                                                                             new PropertyChangedCallback(async (s, e) =>
                                                                             {
                                                                                 // The change callback is static, so the owning view
                                                                                 // is recovered from the sender object, and any other
                                                                                 // sender is ignored.
                                                                                 var view = s as SecretUserLoginView;
                                                                                 if (view != null)
                                                                                 {
                                                                                     // The property is registered as bool, so this check
                                                                                     // only matters if a value of another type somehow
                                                                                     // arrives; such a value does nothing.
                                                                                     if (e.NewValue is Boolean)
                                                                                     {
                                                                                         var isFigureLogin = (Boolean)e.NewValue;
                                                                                         // Both branches await the helper, and the callback
                                                                                         // is async, so the IsFigureLogin setter returns
                                                                                         // before collection has actually started or stopped.
                                                                                         if (isFigureLogin)
                                                                                         {
                                                                                             Console.WriteLine("Start Figure");
                                                                                             // Passes false as the second argument, while the USB
                                                                                             // arrival path passes true for the same call; what
                                                                                             // the flag changes lives in FingerHelper.
                                                                                             await FingerHelper.Figure.StartFingerCollect((status) =>
                                                                                             {
                                                                                                 view.FingerStatus = status;
                                                                                             }, false);
                                                                                         }
                                                                                         else
                                                                                         {
                                                                                             Console.WriteLine("End Figure");
                                                                                             // The status is reset before the stop call is
                                                                                             // awaited, so the tips are hidden at once even while
                                                                                             // stopping is still in progress.
                                                                                             view.FingerStatus = FingerStatus.None;
                                                                                             await FingerHelper.Figure.StopFingerCollect();
                                                                                         }
                                                                                     }
                                                                                 }
                                                                             })));

        private ViewModelBase ViewModelBase = new ViewModelBase();

        /// <summary>
        /// Holds the Rx subscription created in InitUSBMonitor; disposing it ends the USB event
        /// stream handled by this view.
        /// </summary>
        private IDisposable MonitorUSB
        {
            get;
            set;
        }

        /// <summary>
        /// Builds the USB watcher. Device interface events are filtered to arrivals and completed
        /// removals, throttled, and handled asynchronously. An arrival restarts fingerprint
        /// collection, and a removal of the device matching the stored VID and PID disposes the
        /// reader once it is no longer listed.
        /// </summary>
        private void InitUSBMonitor()
        {

            // The manager is tied to the application's main window, read at the moment the view is
            // constructed; the true argument is passed as given.
            var _usbMonitor = new UsbMonitorManager(Application.Current.MainWindow, true);
            // Throttle with 0.2 seconds forwards only the last event of a burst, once 0.2 seconds
            // pass without a new one. A device that raises several interface events when plugged
            // in is therefore handled once. Earlier events in a burst are dropped, so an arrival
            // quickly followed by a removal yields only the removal. Throttle's timer runs on Rx's
            // default scheduler, so the subscriber runs on a background thread. The Select passes
            // each event through unchanged.
            MonitorUSB = Observable.FromEventPattern<UsbEventDeviceInterfaceArgs>(_usbMonitor, "UsbDeviceInterface")
            .Where(a => a.EventArgs.Action == UsbDeviceChangeEvent.Arrival || a.EventArgs.Action == UsbDeviceChangeEvent.RemoveComplete)
            .Select(a => a).Throttle(System.TimeSpan.FromSeconds(0.2)).Subscribe(async (args) =>
            {
                // Action and interface name are written to the console for every event that passed
                // the filter, whether or not it matches the pattern below.
                Console.WriteLine(args.EventArgs.Action.ToString());
                Console.WriteLine(args.EventArgs.Name.ToString());

                var name = args.EventArgs.Name;
                // Requires a segment such as USB#VID_1A2B&PID_0C3D# with hex digits after VID_ and
                // PID_, so the two extractions below always find hex text to parse.
                var pattern = @"USB#VID_[0-9A-Fa-f]+&PID_[0-9A-Fa-f]+[^#]*#";
                // Only names with a "USB#VID_xxxx&PID_xxxx" segment are parsed. Other device
                // interfaces, such as a root hub, are ignored.
                if (Regex.IsMatch(name, pattern))
                {
                    // The greedy group runs from after #VID_ to the last & in the whole name, so
                    // it can take in the PID and more. For USB#VID_1A2B&PID_0C3D#5&2&0#{x}, the
                    // match is 1A2B&PID_0C3D#5&2.
                    pattern = @"(?<=\#VID_)(.*)(?=\&)";
                    // Cutting at the first & and then at the first # leaves only the VID digits;
                    // for the example above this gives 1A2B.
                    var _VID = Regex.Match(name, pattern).Value.Split('&').First().Split('#').First();

                    // The hex text becomes decimal text, so 1A2B turns into 6699; all later
                    // comparisons use this decimal form.
                    _VID = Convert.ToInt32(_VID, 16).ToString();

                    // The greedy group runs from after &PID_ to the last # in the name. For the
                    // same example it yields 0C3D#5&2&0.
                    pattern = @"(?<=\&PID_)(.*)(?=\#)";
                    // Cutting at the first # and then at the first & leaves 0C3D.
                    var _PID = Regex.Match(name, pattern).Value.Split('#').First().Split('&').First();


                    // 0C3D becomes 3133; leading zeros disappear in the decimal form.
                    _PID = Convert.ToInt32(_PID, 16).ToString();

                    // Any USB arrival that matched the pattern restarts collection, whatever its
                    // VID and PID. The FingerStatus set by the helper's callback is what shows
                    // whether a fingerprint device was found.
                    if (args.EventArgs.Action == UsbDeviceChangeEvent.Arrival)
                    {
                        Console.WriteLine("Start Figure");
                        // Awaited before the check below, so the check reads the status last
                        // stored by the callback when StartFingerCollect completes.
                        await FingerHelper.Figure.StartFingerCollect((status) =>
                        {
                            this.FingerStatus = status;
                        }, true);

                        // FingerStatus is a dependency property of the view, so it is read on the
                        // UI thread instead of the Rx thread.
                        this.RunWithUIDispatcher(() =>
                        {
                            // Relies on the numeric order of the FingerStatus members. A value
                            // below InitError is logged as no fingerprint device, and InitError or
                            // any higher value as a device found. Both branches only log and
                            // change no state.
                            if (FingerStatus < FingerStatus.InitError)
                            {
                                Console.WriteLine("Not Finger Device!");
                                return;
                            }

                            if (FingerStatus >= FingerStatus.InitError)
                            {
                                Console.WriteLine("Get A Finger Device!");
                            }
                        });
                    }

                    // Removal is only handled for the device whose decimal VID and PID equal the
                    // strings stored on FingerHelper.Figure, such as 6699 and 3133 in the example.
                    // Those stored values must use the same decimal form for the match to succeed.
                    if (_VID == FingerHelper.Figure.VID && _PID == FingerHelper.Figure.PID && args.EventArgs.Action == UsbDeviceChangeEvent.RemoveComplete)
                    {
                        // Gets the name of the currently opened reader from its device code, so
                        // the name can be checked against the devices still present.
                        var deviceName = FingerHelper.Figure._Device.GetDeviceName(FingerHelper.Figure._Device.GetDeviceCode());

                        // The device list comes back as one string, so the check below is a
                        // substring search for the reader's name.
                        var deviceList = FingerHelper.Figure._Device.GetDeviceList();

                        // The device is disposed when the device list is empty or no longer
                        // contains the current device name. The UI is then forced into the
                        // init-error state.
                        if (string.IsNullOrEmpty(deviceList) || !deviceList.Contains(deviceName))
                        {
                            Console.WriteLine("Not Finger Device!");

                            // The reader is disposed on the Rx thread, before the UI state is
                            // changed.
                            FingerHelper.Figure.DisposedDevice();

                            // The status change runs through the UI dispatcher because it updates
                            // a dependency property and, through its callback, visual elements.
                            this.RunWithUIDispatcher(() =>
                            {
                                // Setting NotSet first makes InitError a real change, so the
                                // FingerStatus callback runs and shows the init-failed error even
                                // when the status was already InitError. NotSet itself hits the
                                // default case and changes nothing.
                                FingerStatus = FingerStatus.NotSet;

                                FingerStatus = FingerStatus.InitError;
                            });
                        }
                    }
                }
            });
        }


        #endregion

        /// <summary>
        /// CLR wrapper for IsFigureLoginProperty. Bindings and styles write the dependency property
        /// directly, so behaviour tied to changes belongs in the registered callback, not in this
        /// setter.
        /// </summary>
        public bool IsFigureLogin
        {
            get { return (bool)GetValue(IsFigureLoginProperty); }
            set { SetValue(IsFigureLoginProperty, value); }
        }

        /// <summary>
        /// Current reader state, default None. The change callback maps each value onto drawpath
        /// and a message. Error states set IsError and show an error text. Init, ready, validation
        /// and login-failed states restart the loading animation with a text. GetRetDataSuccessed
        /// sets IsSuccess.
        /// </summary>
        public static readonly DependencyProperty FingerStatusProperty = DependencyProperty.Register("FingerStatus", typeof(FingerStatus),
                                                                                                     typeof(SecretUserLoginView), new PropertyMetadata(FingerStatus.None,
                                                                                                     new PropertyChangedCallback(async (s, e) =>
                                                                                                     {
                                                                                                         // As with IsFigureLogin, the static callback gets
                                                                                                         // the view from the sender and ignores other
                                                                                                         // senders.
                                                                                                         var view = s as SecretUserLoginView;
                                                                                                         if (view != null)
                                                                                                         {
                                                                                                             if (e.NewValue != null)
                                                                                                             {

                                                                                                                 // Only values of the FingerStatus type reach the
                                                                                                                 // switch; anything else is ignored.
                                                                                                                 if (e.NewValue is FingerStatus)
                                                                                                                 {
                                                                                                                     var status = (FingerStatus)e.NewValue;
                                                                                                                     // drawpath is the progress indicator from the XAML.
                                                                                                                     // This callback uses its IsLoading, IsError,
                                                                                                                     // IsSuccess and During members.
                                                                                                                     var drawpath0 = view.drawpath;
                                                                                                                     switch (status)
                                                                                                                     {
                                                                                                                         // Shows a fixed Chinese message asking to install
                                                                                                                         // the fingerprint device driver. It appears in the
                                                                                                                         // view only in fingerprint mode, but it is always
                                                                                                                         // passed to RequestViewHelper.Info.
                                                                                                                         case FingerStatus.DriverError:
                                                                                                                             {
                                                                                                                                 drawpath0.IsError = true;
                                                                                                                                 var text = "请安装指纹设备驱动！";
                                                                                                                                 view.ShowError(text);
                                                                                                                                 RequestViewHelper.Info(text);
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         // None only hides the tips; drawpath keeps whatever
                                                                                                                         // state it had.
                                                                                                                         case FingerStatus.None:
                                                                                                                             {
                                                                                                                                 view.tips.Visibility = Visibility.Collapsed;
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         // Shows the localized device-init text, then
                                                                                                                         // restarts the loading animation.
                                                                                                                         case FingerStatus.StartInit:
                                                                                                                             {
                                                                                                                                 view.ShowInfo(Controls.Base.LangHelper.Language.StringView_FingerDeviceInit);

                                                                                                                                 // Restart pattern: if the animation is running, it
                                                                                                                                 // is switched off and the callback waits During
                                                                                                                                 // seconds before switching it on again, so the
                                                                                                                                 // indicator starts over. The cast applies to During
                                                                                                                                 // before the multiply, so a During of 1.5 waits 1000
                                                                                                                                 // ms. While the wait runs, another status change can
                                                                                                                                 // run its own case, and this case still sets
                                                                                                                                 // IsLoading to true when the wait ends.
                                                                                                                                 if (drawpath0.IsLoading)
                                                                                                                                 {
                                                                                                                                     drawpath0.IsLoading = false;
                                                                                                                                     await System.Threading.Tasks.Task.Delay((int)drawpath0.During * 1000);
                                                                                                                                 }
                                                                                                                                 drawpath0.IsLoading = true;
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         // Init failure marks the indicator as failed and
                                                                                                                         // shows the localized init-failed text; IsLoading is
                                                                                                                         // not touched here.
                                                                                                                         case FingerStatus.InitError:
                                                                                                                             {
                                                                                                                                 drawpath0.IsError = true;
                                                                                                                                 view.ShowError(Controls.Base.LangHelper.Language.StringView_FingerDeviceInitFailed);
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         // Reader ready: shows the localized ready-to-read
                                                                                                                         // text and restarts the loading animation the same
                                                                                                                         // way as StartInit.
                                                                                                                         case FingerStatus.InitSuscessed:
                                                                                                                             {
                                                                                                                                 view.ShowInfo(Controls.Base.LangHelper.Language.StringView_ReadyToGetFingerData);

                                                                                                                                 if (drawpath0.IsLoading)
                                                                                                                                 {
                                                                                                                                     drawpath0.IsLoading = false;
                                                                                                                                     await System.Threading.Tasks.Task.Delay((int)drawpath0.During * 1000);
                                                                                                                                 }
                                                                                                                                 drawpath0.IsLoading = true;
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         // Server-side fingerprint validation failure marks
                                                                                                                         // the indicator as failed and shows the matching
                                                                                                                         // localized text without logging.
                                                                                                                         case FingerStatus.AuthServerFailed:
                                                                                                                             {
                                                                                                                                 drawpath0.IsError = true;
                                                                                                                                 view.ShowError(Controls.Base.LangHelper.Language.StringView_ValidateFingerServerFailed);
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         // A failed login logs and shows the localized error,
                                                                                                                         // but restarts the loading animation instead of
                                                                                                                         // setting IsError.
                                                                                                                         case FingerStatus.LoginFailed:
                                                                                                                             {
                                                                                                                                 Lib.Log.Log.Info("" + "LoginFailed" + "->" + Controls.Base.LangHelper.Language.StringView_FingerLoginFailed);
                                                                                                                                 view.ShowError(Controls.Base.LangHelper.Language.StringView_FingerLoginFailed);

                                                                                                                                 if (drawpath0.IsLoading)
                                                                                                                                 {
                                                                                                                                     drawpath0.IsLoading = false;
                                                                                                                                     await System.Threading.Tasks.Task.Delay((int)drawpath0.During * 1000);
                                                                                                                                 }
                                                                                                                                 drawpath0.IsLoading = true;
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         // The same fixed Chinese message about an
                                                                                                                         // authentication service error is used for both the
                                                                                                                         // log and the view.
                                                                                                                         case FingerStatus.ValidateFailed:
                                                                                                                             {
                                                                                                                                 drawpath0.IsError = true;
                                                                                                                                 Lib.Log.Log.Info("" + "ValidateFailed" + "->" + "认证服务异常！");
                                                                                                                                 view.ShowError("认证服务异常！");
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         // This case, FPVerifyFailed, SetCtrlTypeExFailed and
                                                                                                                         // ShowPopupWindowExFailed use the member name itself
                                                                                                                         // as the error text instead of a localized message;
                                                                                                                         // SetAgentInfoExFailed uses a similar English text.
                                                                                                                         case FingerStatus.GetRetDataFailed:
                                                                                                                             {
                                                                                                                                 drawpath0.IsError = true;

                                                                                                                                 Lib.Log.Log.Info("GetRetDataFailed");
                                                                                                                                 view.ShowError("GetRetDataFailed");
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         // Shares the localized get-data-failed text with
                                                                                                                         // GetVerDataExFailed, so both look the same to the
                                                                                                                         // user; only the log prefix tells them apart.
                                                                                                                         case FingerStatus.GetDataFromVerifyFailed:
                                                                                                                             {
                                                                                                                                 drawpath0.IsError = true;

                                                                                                                                 Lib.Log.Log.Info("" + "GetDataFromVerifyFailed" + "->" + Controls.Base.LangHelper.Language.StringView_FingerGetDataFailed);
                                                                                                                                 view.ShowError(Controls.Base.LangHelper.Language.StringView_FingerGetDataFailed);
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         case FingerStatus.FPVerifyFailed:
                                                                                                                             {
                                                                                                                                 drawpath0.IsError = true;
                                                                                                                                 Lib.Log.Log.Info("FPVerifyFailed");
                                                                                                                                 view.ShowError("FPVerifyFailed");
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         case FingerStatus.SetCtrlTypeExFailed:
                                                                                                                             {
                                                                                                                                 drawpath0.IsError = true;
                                                                                                                                 Lib.Log.Log.Info("SetCtrlTypeExFailed");
                                                                                                                                 view.ShowError("SetCtrlTypeExFailed");
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         case FingerStatus.SetAgentInfoExFailed:
                                                                                                                             {
                                                                                                                                 drawpath0.IsError = true;
                                                                                                                                 Lib.Log.Log.Info("Set AgentInfoEx Failed!");
                                                                                                                                 view.ShowError("Set AgentInfoEx Failed!");
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         case FingerStatus.ShowPopupWindowExFailed:
                                                                                                                             {
                                                                                                                                 drawpath0.IsError = true;
                                                                                                                                 Lib.Log.Log.Info("ShowPopupWindowExFailed");
                                                                                                                                 view.ShowError("ShowPopupWindowExFailed");
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         case FingerStatus.GetVerDataExFailed:
                                                                                                                             {
                                                                                                                                 drawpath0.IsError = true;
                                                                                                                                 Lib.Log.Log.Info("" + "GetVerDataExFailed" + "->" + Controls.Base.LangHelper.Language.StringView_FingerGetDataFailed);
                                                                                                                                 view.ShowError(Controls.Base.LangHelper.Language.StringView_FingerGetDataFailed);
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         // Logs an English label together with a Chinese text
                                                                                                                         // saying the authentication service failed to return
                                                                                                                         // customer data; only the Chinese text is shown.
                                                                                                                         case FingerStatus.GetAgentInfoFailed:
                                                                                                                             {
                                                                                                                                 drawpath0.IsError = true;
                                                                                                                                 Lib.Log.Log.Info("" + "Get AgentInfo Failed!" + "-> " + "认证服务返回客户数据失败！");
                                                                                                                                 view.ShowError("认证服务返回客户数据失败！");
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         // Validation start logs and shows the localized
                                                                                                                         // validating text, and restarts the loading
                                                                                                                         // animation like StartInit.
                                                                                                                         case FingerStatus.ValidateFingerStart:
                                                                                                                             {
                                                                                                                                 Lib.Log.Log.Info(Controls.Base.LangHelper.Language.StringView_ToValidateFingerData);
                                                                                                                                 view.ShowInfo(Controls.Base.LangHelper.Language.StringView_ToValidateFingerData);

                                                                                                                                 if (drawpath0.IsLoading)
                                                                                                                                 {
                                                                                                                                     drawpath0.IsLoading = false;
                                                                                                                                     await System.Threading.Tasks.Task.Delay((int)drawpath0.During * 1000);
                                                                                                                                 }
                                                                                                                                 drawpath0.IsLoading = true;
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         // The only case that sets IsSuccess. It announces in
                                                                                                                         // Chinese that fingerprint login is about to happen;
                                                                                                                         // the login itself is not started from here.
                                                                                                                         case FingerStatus.GetRetDataSuccessed:
                                                                                                                             {
                                                                                                                                 drawpath0.IsSuccess = true;
                                                                                                                                 Lib.Log.Log.Info("" + "即将进行指纹登录..." + "");
                                                                                                                                 view.ShowInfo("即将进行指纹登录...");
                                                                                                                             }
                                                                                                                             break;
                                                                                                                         // Any other status, such as NotSet, leaves the view
                                                                                                                         // unchanged, which is why the removal path can use
                                                                                                                         // NotSet as a silent intermediate value.
                                                                                                                         default:
                                                                                                                             break;
                                                                                                                     }
                                                                                                                 }

                                                                                                             }

                                                                                                         }

                                                                                                     })));
        /// <summary>
        ///  FingerStatus
        /// </summary>
        public FingerStatus FingerStatus
        {
            // CLR wrapper; as with IsFigureLogin, all reaction to changes sits in the registered
            // callback.
            get { return (FingerStatus)GetValue(FingerStatusProperty); }
            set { SetValue(FingerStatusProperty, value); }
        }

        /// <summary>
        /// Shows an error in the tips area: the tips become visible, the success text is hidden and
        /// the error text is filled in. Outside fingerprint mode nothing happens, so a status
        /// reported while IsFigureLogin is false shows no message even though drawpath may still
        /// change.
        /// </summary>
        public void ShowError(string msg)
        {
            if (IsFigureLogin)
            {
                tips.Visibility = Visibility.Visible;
                errortext.Visibility = Visibility.Visible;
                successedtext.Visibility = Visibility.Collapsed;
                errortext.Text = msg;
            }
        }

        /// <summary>
        /// Counterpart of ShowError for progress and success messages. It swaps which text is
        /// visible and has the same fingerprint-mode guard.
        /// </summary>
        public void ShowInfo(string msg)
        {
            if (IsFigureLogin)
            {
                tips.Visibility = Visibility.Visible;
                errortext.Visibility = Visibility.Collapsed;
                successedtext.Visibility = Visibility.Visible;
                successedtext.Text = msg;
            }
        }

        /// <summary>
        /// Wires Loaded and Unloaded and starts the USB watcher at construction, so each instance
        /// of the view holds its own watcher from then on, whether or not it is loaded.
        /// </summary>
        public SecretUserLoginView()
        {
            InitializeComponent();
            // Loading is where fingerprint mode may switch on by itself; see the Loaded handler.
            Loaded += SecretUserLoginView_Loaded;
            Unloaded += SecretUserLoginView_Unloaded;

            InitUSBMonitor();

        }

        private void SecretUserLoginView_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Turns on fingerprint mode when the cached setup is an offline version of fingerprint
        /// type and no fingerprint login has failed yet. In every other case the mode keeps its
        /// current value. Setting it runs the IsFigureLogin callback and so starts collection.
        /// </summary>
        private void SecretUserLoginView_Loaded(object sender, RoutedEventArgs e)
        {
            if (CacheService.Current.IsOffVersion && CacheService.Current.OffType == OffType.Finger && !CacheService.Current.IsFingerLoginFailed)
            {
                IsFigureLogin = true;
            }
        }

        /// <summary>
        /// Selects the whole password when the box gets focus, so typing replaces it. The cast
        /// expects the sender to be a PasswordBox.
        /// </summary>
        private void pass_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as PasswordBox).SelectAll();
        }

        /// <summary>
        /// Manually restarts the drawpath loading animation with the same sequence used by the
        /// status callback: off, a wait of the integer part of During in seconds, then on again.
        /// </summary>
        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            if (drawpath.IsLoading)
            {
                drawpath.IsLoading = false;
                await System.Threading.Tasks.Task.Delay((int)drawpath.During * 1000);

            }
            drawpath.IsLoading = true;

        }

        /// <summary>
        /// Switch to text login: leaving fingerprint mode stops collection through the
        /// IsFigureLogin callback, and focus goes to the user name box with the caret at the end of
        /// its text.
        /// </summary>
        private void ToTextPassComplete(object sender, EventArgs e)
        {
            IsFigureLogin = false;
            UserName.Focus();
            UserName.SelectionStart = UserName.Text.Length;
        }

        /// <summary>
        /// Switch to fingerprint login: entering the mode starts collection, and focus still
        /// returns to the user name box with the caret at its end.
        /// </summary>
        private void ToFigurePassComplete(object sender, EventArgs e)
        {
            IsFigureLogin = true;
            UserName.Focus();
            UserName.SelectionStart = UserName.Text.Length;
        }

        /// <summary>
        /// Set by UserName_Loaded and read by its delayed focus action.
        /// </summary>
        private TextBox tbUser;
        /// <summary>
        /// Plain dependency flag without a change callback; this class itself never sets it.
        /// </summary>
        public bool IsFugrueLogining
        {
            get { return (bool)GetValue(IsFugrueLoginingProperty); }
            set { SetValue(IsFugrueLoginingProperty, value); }
        }

        public static readonly DependencyProperty IsFugrueLoginingProperty = DependencyProperty.Register("IsFugrueLogining", typeof(bool),
                                                                             typeof(SecretUserLoginView), new PropertyMetadata(false));

        /// <summary>
        /// Captures the user name box and, after a DelayAction of 0.5, queues the focus work at
        /// Loaded priority, so it runs after higher-priority work already queued on the dispatcher.
        /// </summary>
        private void UserName_Loaded(object sender, RoutedEventArgs e)
        {
            tbUser = sender as TextBox;

            Client.Common.Base.PrismAsyncHelper.DelayAction(() =>
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
                {
                    // Sets both keyboard focus and logical focus on the box, then puts the caret
                    // after any text already filled in.
                    Keyboard.Focus(tbUser);
                    tbUser.Focus();
                    tbUser.SelectionStart = tbUser.Text.Length;
                }));
            }, 0.5);

        }

        /// <summary>
        /// Hides the tips when the toggle is checked. The texts stay set and reappear on the next
        /// ShowError or ShowInfo call in fingerprint mode.
        /// </summary>
        private void tg_Checked(object sender, RoutedEventArgs e)
        {
            tips.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Assigns a fixed literal string to FingerHelper.Figure.Feature.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            FingerHelper.Figure.Feature = "12312312334";
        }
    }
}
