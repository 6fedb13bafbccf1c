/*
 * Backs a fingerprint settings view with bindable server address, port and credential fields, plus
 * three commands that act on shared fingerprint helpers. Connect checks the credentials, the IPv4
 * address and the port. It then builds an http URL and hands it to the handle in
 * FingerServer.m_wsThread.m_soap, recording the result in IsServerConnected. CheckDeviceCommand
 * probes the local device and fills IsDriverOK and CurrentConnectDeviceName. VerifyCommand runs
 * Connect, checks the device, stores a FingerConfig and the user name on the shared FingerServer,
 * then verifies either awaited or synchronously depending on an app setting, raising IsGetting
 * meanwhile. All feedback goes through Info, which uses win as the message owner.
 */
using NetRpc.Contract;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using UsbMonitor;

namespace Client.Modules.Components.Views
{
    public class FingerSetViewModel : Client.Base.ModelBase.ModelBase
    {
        private const int DeviceArrival = 0x8000;

        private const int DeviceRemoveComplete = 0x8004;

        /// <summary>
        /// Assigned by FingerSetView's Loaded handler. Until then it is null, and Info passes null
        /// to Info2.
        /// </summary>
        public Window win;

        /// <summary>
        /// 连接指令
        /// </summary>
        public ICommand ConnectServerCommand { get; set; }

        /// <summary>
        /// 检查设备指令
        /// </summary>
        public ICommand CheckDeviceCommand { get; set; }

        /// <summary>
        /// 验证指纹指令
        /// </summary>
        public ICommand VerifyCommand { get; set; }

        /// <summary>
        /// 初始化
        /// </summary>
        public FingerSetViewModel()
        {
            // Commands are built here so they already exist when the view sets this object as its
            // DataContext and binds to them.
            InitCommands();
        }

        private void InitUSBNotify()
        {
            //请求设备变更通知
            UsbMonitorManager manager = new UsbMonitorManager(Application.Current.MainWindow, true);

            Observable.FromEventPattern<UsbEventDeviceInterfaceArgs>(manager, "UsbDeviceInterface")
                            .Where(a => (int)a.EventArgs.Action == DeviceArrival || (int)a.EventArgs.Action == DeviceRemoveComplete)
                            .Select(a => a)
                            .Throttle(TimeSpan.FromSeconds(0.2))
                            .Subscribe(async (args) =>
                            {
                                Console.WriteLine(args.EventArgs.Action.ToString());
                                Console.WriteLine(args.EventArgs.Name.ToString());
                                var name = args.EventArgs.Name;
                                string par = @"USB#VID_[0-9A-Fa-f]+&PID_[0-9A-Fa-f]+[^#]*#";
                                // Only device names with a "USB#VID_xxxx&PID_xxxx" segment are
                                // parsed; other interface names, such as a root hub, are ignored.
                                if (Regex.IsMatch(name, par) == true)
                                {
                                    par = @"(?<=\#VID_)(.*)(?=\&)";
                                    //拿到VID16进制数字，ToString把16进制数转10进制数
                                    string _VID = Regex.Match(name, par).Value.Split('&').First().Split('#').First();//VID
                                    _VID = Convert.ToInt32(_VID, 16).ToString();
                                    //拿到PID16进制数字，ToString把16进制数转10进制数
                                    par = @"(?<=\&PID_)(.*)(?=\#)";
                                    string _PID = Regex.Match(name, par).Value.Split('#').First().Split('&').First();//PID
                                    _PID = Convert.ToInt32(_PID, 16).ToString();
                                    if ((int)args.EventArgs.Action == DeviceArrival)
                                    {
                                        //设备插入了，重新连接设备
                                        Console.WriteLine("Start Figure");
                                        await LocalHelper.FingerHelper.Figure.StartFingerCollect(null, false);

                                        string _device = LocalHelper.FingerHelper.Figure._Device.GetDeviceName(LocalHelper.FingerHelper.Figure._Device.GetDeviceCode());
                                        string _devselect = LocalHelper.FingerHelper.Figure._Device.GetDeviceList();
                                        if (!string.IsNullOrEmpty(_devselect) && _devselect.Contains(_device))
                                        {
                                            Console.WriteLine("Finger Device Arrived!");
                                            LocalHelper.FingerHelper.Figure.DisposedDevice();
                                        }
                                    }

                                    if ((int)args.EventArgs.Action == DeviceRemoveComplete)
                                    {
                                        string _device = LocalHelper.FingerHelper.Figure._Device.GetDeviceName(LocalHelper.FingerHelper.Figure._Device.GetDeviceCode());
                                        string _devselect = LocalHelper.FingerHelper.Figure._Device.GetDeviceList();

                                        // The device is disposed when the device list is empty or
                                        // no longer contains the current device name.
                                        if (string.IsNullOrEmpty(_devselect) || !_devselect.Contains(_device))
                                        {
                                            Console.WriteLine("Not Finger Device!");
                                            LocalHelper.FingerHelper.Figure.DisposedDevice();
                                        }
                                    }
                                }

                            });
        }

        /// <summary>
        /// Backs IP. Both Connect and ConnectServerCommand match it against the same dotted IPv4
        /// pattern.
        /// </summary>
        private string _ip;

        /// <summary>
        /// Holds the last URL built by Connect. VerifyCommand copies it into FingerConfig.Url. It
        /// is written even when wsSetServerInfo reports failure.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 服务器IP
        /// </summary>
        public string IP
        {
            get
            {
                return _ip;
            }
            set
            {
                _ip = value;
                this.RaisePropertyChanged("IP");
            }
        }

        /// <summary>
        /// Port stays as text so any input can be bound. Connect parses it: "8080" passes, while
        /// "70000", "-1" and "80a" are rejected with the range message.
        /// </summary>
        private string _port;

        /// <summary>
        /// 端口号
        /// </summary>
        public string Port
        {
            get
            {
                return _port;
            }
            set
            {
                _port = value;
                this.RaisePropertyChanged("Port");
            }
        }

        private string _appid;

        /// <summary>
        /// APPID
        /// </summary>
        public string AppID
        {
            get
            {
                return _appid;
            }
            set
            {
                _appid = value;
                this.RaisePropertyChanged("AppID");
            }
        }

        private string _authid;

        /// <summary>
        /// 验证ID
        /// </summary>
        public string AuthID
        {
            get
            {
                return _authid;
            }
            set
            {
                _authid = value;
                this.RaisePropertyChanged("AuthID");
            }
        }

        private string _authpsw;

        /// <summary>
        /// 验证密码
        /// </summary>
        public string AuthPassword
        {
            get
            {
                return _authpsw;
            }
            set
            {
                _authpsw = value;
                this.RaisePropertyChanged("AuthPassword");
            }
        }

        private string _userid;

        /// <summary>
        /// 用户ID(敞开心扉，说出你的身份！)
        /// </summary>
        public string UserID
        {
            get
            {
                return _userid;
            }
            set
            {
                _userid = value;
                this.RaisePropertyChanged("UserID");
            }
        }

        /// <summary>
        /// Runs its checks in a fixed order: credentials, then IP, then port. Each failure shows
        /// one message and returns without touching IsServerConnected, Url or
        /// CurrentConnectAddress.
        /// </summary>
        private void Connect()
        {
            // All four credential fields must be non-empty. IsNullOrEmpty lets whitespace-only
            // values through. IP and Port are not part of this check.
            if (
                    string.IsNullOrEmpty(this.AppID) ||
                    string.IsNullOrEmpty(this.AuthID) ||
                    string.IsNullOrEmpty(this.AuthPassword) ||
                    string.IsNullOrEmpty(this.UserID))
            {
                Info("连接信息不完整！");
                return;
            }


            string par = @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$";

            // The null fallback keeps Regex.IsMatch from throwing ArgumentNullException. An empty
            // string fails the pattern, so a null IP gets the format message.
            bool result = Regex.IsMatch(this.IP ?? string.Empty, par);

            if (result == false)
            {
                Info("IP格式不正确，请检查！");
                return;
            }

            int tryParseResult;
            // int.TryParse with default styles allows surrounding whitespace and a sign. The range
            // test then rejects negatives and anything above 65535. Both bounds are inclusive.
            if (int.TryParse(this.Port, out tryParseResult) && (tryParseResult >= 0 && tryParseResult <= 65535))
            {
                string url = "http://" + this.IP + ":" + this.Port + "/";


                Lib.Log.Log.Info("wsSetServerInfo->" + LocalHelper.FingerServerHelper.FingerServer.m_wsThread.m_soap);

                int ret = LocalHelper.DLD_XDesign.wsSetServerInfo(LocalHelper.FingerServerHelper.FingerServer.m_wsThread.m_soap, url, "");

                // A return value of 0 counts as connected; any other value sets IsServerConnected
                // to false.
                this.IsServerConnected = ret == 0 ? true : false;

                // Both CurrentConnectAddress and Url take the attempted address before the result
                // is checked. They therefore show the last attempt even when it failed.
                this.CurrentConnectAddress = Url = url;

                if (!IsServerConnected)
                {
                    Info("指纹认证服务器设置失败！");
                    return;
                }
            }
            else
            {
                Info("端口不正确，请检查！(0-65535)");
                return;
            }
        }

        private void InitCommands()
        {
            // CanExecute is true when IP and Port are both non-empty, or when IsCustomCheck is on
            // and CustomUrl is non-empty. With IsCustomCheck on, the body goes straight to Connect
            // and leaves every check to it.
            ConnectServerCommand = new Client.Base.RelayCommand.RelayCommand(() =>
            {
                if (IsCustomCheck)
                {
                    Connect();
                    return;
                }

                //验证输入
                string par = @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$";

                // No null fallback is used here, unlike in Connect. These IP and port checks
                // repeat the ones Connect performs after its credential check.
                bool result = Regex.IsMatch(this.IP, par);

                if (result == false)
                {
                    Info("IP格式不正确，请检查！");
                    return;
                }

                int tryParseResult;
                if (int.TryParse(this.Port, out tryParseResult) && (tryParseResult >= 0 && tryParseResult <= 65535))
                {
                    Connect();
                }
                else
                {
                    Info("端口不正确，请检查！(0-65535)");
                    return;
                }

            }, () => { return (!string.IsNullOrEmpty(IP) && !string.IsNullOrEmpty(Port)) || (IsCustomCheck && !string.IsNullOrEmpty(this.CustomUrl)); });


            // CheckDevice decides the outer branch. When it is true, IsConnectDevice returns a
            // pair: Item1 is the ready flag and Item2 is the device name.
            CheckDeviceCommand = new Client.Base.RelayCommand.RelayCommand(async () =>
            {

                if (LocalHelper.FingerHelper.Figure.CheckDevice())
                {
                    // IsDriverOK is set to true first and then overwritten from Item1, so
                    // PropertyChanged can fire twice in a row with different values.
                    IsDriverOK = true;
                    var info = LocalHelper.FingerHelper.Figure.IsConnectDevice();

                    IsDriverOK = info.Item1;

                    // The device name is stored whether or not the device reported ready.
                    CurrentConnectDeviceName = info.Item2;

                    if (IsDriverOK)
                    {
                        Info("指纹设备已经准备就绪！");
                    }
                    else
                    {
                        Info(Controls.Base.LangHelper.Language.StringView_FingerDeviceInitFailed);
                    }

                }
                else
                {
                    // When CheckDevice fails, IsDriverOK is reset and CurrentConnectDeviceName
                    // keeps its previous value.
                    IsDriverOK = false;
                    Info("请检查设备或者驱动安装！");
                }
            });


            //验证指纹登陆
            VerifyCommand = new Client.Base.RelayCommand.RelayCommand(async () =>
            {
                // Connect refreshes Url and the server info first. Its outcome only shows through
                // Info, and the device steps below run either way.
                Connect();
                if (LocalHelper.FingerHelper.Figure.CheckDevice())
                {
                    if (LocalHelper.FingerHelper.Figure.IsConnectDevice().Item1)
                    {
                        //验证
                        var config = new Core.ClientService.DataContract.FingerConfig()
                        {
                            AppId = this.AppID,
                            AuthenId = this.AuthID,
                            AuthenPwd = this.AuthPassword,
                            Url = this.Url
                        };
                        // The config and the user name are stored on the shared FingerServer
                        // before either GetAgentInfo call is made.
                        LocalHelper.FingerServerHelper.FingerServer.FingerConfig = config;
                        LocalHelper.FingerServerHelper.FingerServer.SetFingerUserName(this.UserID);

                        bool isAsync = true;

                        try
                        {
                            // Any value bool.Parse accepts, such as "true" or "False", selects the
                            // mode. A missing key throws ArgumentNullException and an unparsable
                            // value throws FormatException; both land in the catch and choose the
                            // synchronous path.
                            isAsync = bool.Parse(System.Configuration.ConfigurationManager.AppSettings["IsAsyncGetFignerServerData"]);
                        }
                        catch
                        {
                            isAsync = false;
                        }

                        if (isAsync)
                        {
                            // While IsGetting is true, the view can show that verification is in
                            // progress. Each of the three callbacks clears it.
                            IsGetting = true;

                            await LocalHelper.FingerServerHelper.FingerServer.GetAgentInfoAsync(async () =>
                            {
                                Info("指纹验证成功！");
                                IsGetting = false;

                            }, (LocalHelper.FingerStatus status) =>
                            {
                                Info("指纹验证失败！->" + status.ToString());

                                IsGetting = false;
                            }, (Exception ex) =>
                            {
                                Info("指纹验证失败！->" + ex.Message.ToString());

                                IsGetting = false;
                            });

                            // Clears IsGetting once the await completes, whether or not a callback
                            // has already done so.
                            IsGetting = false;
                        }
                        else
                        {
                            IsGetting = true;

                            // On this path, IsGetting is cleared only by whichever callback runs.
                            LocalHelper.FingerServerHelper.FingerServer.GetAgentInfoSync(() =>
                            {
                                Info("指纹验证成功！");
                                IsGetting = false;

                            }, (LocalHelper.FingerStatus status) =>
                            {
                                Info("指纹验证失败！->" + status.ToString());

                                IsGetting = false;
                            }, (Exception ex) =>
                            {
                                Info("指纹验证失败！->" + ex.Message.ToString());

                                IsGetting = false;
                            });

                        }
                    }
                    else
                    {
                        Info(Controls.Base.LangHelper.Language.StringView_FingerDeviceInitFailed);
                    }
                }
                else
                {
                    Info(Controls.Base.LangHelper.Language.StringView_FingerDeviceInitFailed);
                }

            }, () => { return true; });

        }

        /// <summary>
        /// 提示信息
        /// </summary>
        private void Info(string msg)
        {
            // Every message is routed through Info2 with win as its owner window.
            Controls.Base.RequestViewHelper.Info2(msg, win);
        }


        /// <summary>
        /// 检查输入
        /// </summary>
        /// <returns></returns>
        private bool IsAllDataHasValue()
        {

            return false;
        }


        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Set only by Connect: true when wsSetServerInfo returned 0.
        /// </summary>
        private bool _IsServerConnected;

        /// <summary>
        /// 远程指纹服务器是否连接！
        /// </summary>
        public bool IsServerConnected
        {
            get
            {
                return _IsServerConnected;
            }
            set
            {
                _IsServerConnected = value;
                this.RaisePropertyChanged("IsServerConnected");
            }
        }

        /// <summary>
        /// Written only by CheckDeviceCommand, from CheckDevice and then IsConnectDevice.Item1.
        /// </summary>
        private bool _IsDriverOK;

        /// <summary>
        /// 检查驱动是否正常安装
        /// </summary>
        public bool IsDriverOK
        {
            get
            {
                return _IsDriverOK;
            }
            set
            {
                _IsDriverOK = value;
                this.RaisePropertyChanged("IsDriverOK");
            }
        }

        /// <summary>
        /// True from the start of a verification until a callback or the awaited call finishes.
        /// </summary>
        private bool _IsGetting;

        /// <summary>
        /// 标记验证启动
        /// </summary>
        public bool IsGetting
        {
            get
            {
                return _IsGetting;
            }
            set
            {
                _IsGetting = value;
                this.RaisePropertyChanged("IsGetting");
            }
        }

        /// <summary>
        /// Changes which route ConnectServerCommand takes and widens its CanExecute condition.
        /// </summary>
        private bool _IsCustomCheck;

        /// <summary>
        /// 使用自定义的URL进行验证
        /// </summary>
        public bool IsCustomCheck
        {
            get
            {
                return _IsCustomCheck;
            }
            set
            {
                _IsCustomCheck = value;
                this.RaisePropertyChanged("IsCustomCheck");
            }
        }

        /// <summary>
        /// Read only in ConnectServerCommand's CanExecute, where it must be non-empty when
        /// IsCustomCheck is on.
        /// </summary>
        private string _CustomUrl;

        public string CustomUrl
        {
            get
            {
                return _CustomUrl;
            }
            set
            {
                _CustomUrl = value;
                this.RaisePropertyChanged("CustomUrl");
            }
        }

        /// <summary>
        /// Written by Connect once the port check passes, before the connection result is known.
        /// </summary>
        private string _CurrentConnectAddress;

        /// <summary>
        /// 当前连接地址
        /// </summary>
        public string CurrentConnectAddress
        {
            get
            {
                return _CurrentConnectAddress;
            }
            set
            {
                _CurrentConnectAddress = value;
                this.RaisePropertyChanged("CurrentConnectAddress");
            }
        }

        /// <summary>
        /// Written by CheckDeviceCommand from IsConnectDevice().Item2.
        /// </summary>
        private string _CurrentConnectDeviceName;

        /// <summary>
        /// 当前连接的设备名称 
        /// </summary>
        public string CurrentConnectDeviceName
        {
            get
            {
                return _CurrentConnectDeviceName;
            }
            set
            {
                _CurrentConnectDeviceName = value;
                this.RaisePropertyChanged("CurrentConnectDeviceName");
            }
        }

        private bool _IsDeviceConnected;

        public bool IsDeviceConnected
        {
            get
            {
                return _IsDeviceConnected;
            }
            set
            {
                _IsDeviceConnected = value;
                this.RaisePropertyChanged("IsDeviceConnected");
            }
        }
    }
}
