/*
 * Tracks a fingerprint reader's state and tells the user interface about it, and connects the
 * local reader with the remote fingerprint authentication service. Init creates the reader object
 * and runs the three device calls. It records the reader's ids and names, then prepares the server
 * side through the shared FingerServerHelper.FingerServer instance, loading its FingerConfig and
 * running InitWebService once. Every status change goes through the FingerStatus property, which
 * raises a change notification; ChangeStatus also calls the NotifyStatus callback and posts an
 * "UpdateFingerStatus" message. StartFingerCollect registers the first callback and then runs
 * Init, and a "ToFingerFailed" message switches the status to LoginFailed.
 */
using Client.Common;
using Lib.Log;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Client.Common.ViewModel;
using Client.Common.Base;
using Core.ClientService.DataContract;
using Core.ClientService.Client;
using NetRpc.Contract;
using System.Reactive.Linq;
using System.Security.Cryptography;

namespace Client.Modules.Components.LocalHelper
{
    /// <summary>
    /// 指纹相关操作帮助类.
    /// </summary>
    public partial class FingerHelper:ViewModelBase
    {
        /// <summary>
        /// Starts at NotSet, the enum's zero value, and is written only through the FingerStatus
        /// property.
        /// </summary>
        private FingerStatus _FingerStatus = FingerStatus.NotSet;
        /// <summary>
        /// 设备实例.
        /// </summary>
        public BioneFPAPILib.FPAPICtrlClass _Device;
        /// <summary>
        /// 指纹状态
        /// </summary>
        public FingerStatus FingerStatus
        {
            get { return _FingerStatus; }
            // Raises PropertyChanged on every assignment, including one that repeats the current
            // value; it does not call NotifyStatus, which only ChangeStatus does.
            set
            {
                _FingerStatus = value;
                RaisePropertyChanged("FingerStatus");
            }
        }

        /// <summary>
        /// 连接指纹WEB SERVER
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public async Task<string> ConnectFingerWebServer(string userName)
        {
            // Sends the user name to the client proxy's GetThirdUserInfo through
            // ExecuteRequestAsync, passing no failure callback, and returns the string it yields.
            return await this.ExecuteRequestAsync<string>(
                    ClientManager.Proxy.GetThirdUserInfo(userName), 
                    "GetThirdUserInfo", null, true);
        }

        /// <summary>
        /// 指纹驱动ID
        /// </summary>
        public string PID
        {
            set; get;
        }

        /// <summary>
        /// 指纹驱动ID
        /// </summary>
        public string VID
        {
            set; get;
        }

        /// <summary>
        /// 第一个指纹设备的名称
        /// </summary>
        public string DeviceName
        {
            set; get;
        }

        /// <summary>
        /// 所有指纹设备名称的集合
        /// </summary>
        public string AllDeviceNames
        {
            set; get;
        }

        string _Feature;
        /// <summary>
        /// 特征信息
        /// </summary>
        public string Feature
        {
            get { return _Feature; }
            // Raises a change notification on each assignment, so bound views pick up new feature
            // text.
            set { _Feature = value;
                RaisePropertyChanged("Feature");
            }
        }



        /// <summary>
        /// 指纹插拔检测
        /// </summary>
        private IDisposable FingerDisposable { set; get; }

        /// <summary>
        /// 当状态改变时用于通知上层页面
        /// </summary>
        public Action<FingerStatus> NotifyStatus { set; get; }
        /// <summary>
        /// 修改指纹状态.
        /// </summary>
        /// <param name="status"></param>
        public void ChangeStatus(FingerStatus status)
        {
            // Dispatcher.Invoke runs the block on the UI thread and waits for it, so ChangeStatus
            // can be called from a Task.Run worker, as HandleFingerAPI and GetDataFromVerify do.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                // Listeners get NotSet first and then the new status, so each change reaches
                // NotifyStatus as two calls, even when the status does not change.
                NotifyStatus?.Invoke(FingerStatus.NotSet);
                FingerStatus = status;
                NotifyStatus?.Invoke(FingerStatus);
                // Also broadcasts the new status as an "UpdateFingerStatus" message, so
                // subscribers outside the NotifyStatus callback see it too.
                Client.Common.Base.MessageBase.NotifyObject("UpdateFingerStatus", this.FingerStatus); ;
            });
        }
        /// <summary>
        /// 检测指纹设备是否存在
        /// </summary>
        /// <returns></returns>
        public ValueTuple<bool,string> IsConnectDevice()
        {
            // Uses whatever _Device currently holds, so CheckDevice or Init must have assigned it;
            // a null _Device throws NullReferenceException. An empty or null device list yields
            // (false, list).
            string deviceName = _Device.GetDeviceList();
            return (!string.IsNullOrEmpty(deviceName),deviceName);
        }

        public FingerHelper()
        {            
            // Every instance, including the static Figure, subscribes to "ToFingerFailed" and
            // turns it into a LoginFailed status through ChangeStatus.
            MessageReceiver.MessageReceive(this, "ToFingerFailed", (arg) => {
                 ChangeStatus(FingerStatus.LoginFailed);
            });
        }

        /// <summary>
        /// 检测指纹设备是否可用
        /// </summary>
        /// <returns></returns>
        public bool CheckDevice()
        {
            Log.Info("Finger Device Init！");
            try
            {
                // If the reader's COM class cannot be created, for example because the driver is
                // missing, CheckDevice logs the error and returns false without touching
                // FingerStatus.
                this._Device = new BioneFPAPILib.FPAPICtrlClass();
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                return false;
            }
            short[] ret=
            {
                 _Device.AutoSelectDevice(),
                 _Device.InitDevice(),
                 _Device.OpenDevice()
            };
            // A success needs all three return codes to equal FPAPI.F_OK. The status is set
            // directly here, so NotifyStatus is not called.
            if (ret.All(t=>t==FPAPI.F_OK))
            {
                this.FingerStatus = FingerStatus.InitSuscessed;
            }
             else
            {
                this.FingerStatus = FingerStatus.InitError;
            }
            // The reader is released whether the probe passed or failed, so CheckDevice holds no
            // open device after it returns.
            DisposedDevice();
            return this.FingerStatus == FingerStatus.InitSuscessed;
        }
        /// <summary>
        /// 初始化指纹服务
        /// </summary>
        public async Task<bool> Init()
        {
            Log.Info("Finger Device Init！");         
            // Listeners first see NotSet and then StartInit before any device work begins.
            ChangeStatus(FingerStatus.StartInit);
            try
            {
                this._Device = new BioneFPAPILib.FPAPICtrlClass();
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                ChangeStatus(FingerStatus.DriverError);
                return false;
            }
            // An array initializer evaluates every element in order, so InitDevice and OpenDevice
            // still run when AutoSelectDevice fails.
            short[] ret =
            {
                 _Device.AutoSelectDevice(),
                 _Device.InitDevice(),
                 _Device.OpenDevice()
            };
            if (ret.All(t => t == FPAPI.F_OK))
            {
                // The PID and VID are read as numbers and stored as decimal text.
                PID = _Device.GetDevicePid().ToString();
                VID = _Device.GetDeviceVid().ToString();
                StartCollectFinger();
                // InitSuscessed is only a working value here. The server steps below may overwrite
                // it, and listeners hear of the result only at the final ChangeStatus.
                this.FingerStatus = FingerStatus.InitSuscessed;
                DeviceName = _Device.GetDeviceName(_Device.GetDeviceCode());
                AllDeviceNames = _Device.GetDeviceList();
                // GetDeviceList returns one string for all readers. If it equals the first
                // reader's name, only one reader is present; any extra entry makes the two differ.
                if (DeviceName == AllDeviceNames)
                {
                    Log.Info("Only one finger device!");
                }
                else
                {
                    Log.Info("Has one more finger devices!");
                }
                DisposedDevice();
            }
            else
            {
                // Without a working reader the server steps are left for the next Init.
                DisposedDevice();
                ChangeStatus(FingerStatus.InitError);
                return false;
            }

            // The server helper is a process-wide instance, so its FingerConfig and
            // IsConnectAuthServer carry over from one Init call to the next.
            FingerServerHelper figerServer = FingerServerHelper.FingerServer;
            //本地单例对线中的指纹配置信息为Null的时候，则从服务器中读取
            if (figerServer.FingerConfig == null)
            {
                Log.Info("GetFingerConfig->获取指纹用户配置信息！");
                // The config is requested only while the cached value is null. The failure
                // callback marks AuthServerFailed and clears the cache, so the next Init asks
                // again.
                figerServer.FingerConfig = await this.ExecuteRequestAsync<Core.ClientService.DataContract.FingerConfig>(
                ClientManager.Proxy.GetFingerConfig(), "GetFingerConfig"
                , () => {
                    Log.Info("GetFingerConfig->获取指纹用户配置信息！-1> Failed");
                    FingerStatus = FingerStatus.AuthServerFailed;
                    figerServer.FingerConfig = null;
                }, true);
            }
            //指纹配置信息完整时，初始化指纹服务器的WEB SERVICE
            if (figerServer.FingerConfig != null && 
                !string.IsNullOrEmpty(figerServer.FingerConfig.AppId) && 
                !string.IsNullOrEmpty(figerServer.FingerConfig.AuthenId))
            {
                // Collects AppId, AuthenId and Url only so the following log line can print them.
                var main = new
                {
                    appId = figerServer.FingerConfig.AppId,
                    aythId = figerServer.FingerConfig.AuthenId,
                    Url = figerServer.FingerConfig.Url
                };
                Log.Info("GetFingerConfig->获取指纹用户配置信息！->" + main.ToString());

                //没有初始化过指纹服务器的WEB SERVICE
                if (figerServer.IsConnectAuthServer == null)
                {
                    Log.Info("InitWebService->初始化指纹服务器WEB SERVICE->" + main.Url);
                    // The web service is set up against the config's Url only the first time; the
                    // bool result is cached in IsConnectAuthServer.
                    bool initWebServieRet = figerServer.InitWebService(figerServer.FingerConfig);
                    // IsConnectAuthServer has three values: null means not attempted, true means
                    // set up, and false means the attempt failed.
                    figerServer.IsConnectAuthServer = initWebServieRet;
                    if (!initWebServieRet)
                    {
                        Log.Info("InitWebService->初始化指纹服务器WEB SERVICE-> Failed！");
                        FingerStatus = FingerStatus.AuthServerFailed;
                    }
                    else
                    {
                        Log.Info("InitWebService->初始化指纹服务器WEB SERVICE-> Successed！");
                    }
                }
                else
                {
                    // Later Init calls reuse the cached outcome. For example, if the first
                    // InitWebService returned false, the first Init ends as AuthServerFailed and
                    // every later one as GetRetDataFailed, without another attempt.
                    FingerStatus = figerServer.IsConnectAuthServer.Value
                        ? FingerStatus.InitSuscessed
                        : FingerStatus.GetRetDataFailed;
                }
            }
            else
            {
                Log.Info("GetFingerConfig->获取指纹用户配置信息！2-> Failed");
                FingerStatus = FingerStatus.AuthServerFailed;
            }
            // Passes the working status to the listeners once, after all device and server steps.
            ChangeStatus(FingerStatus);
            Log.Info("Finger Device Init！" + FingerStatus.ToString());
            // Init returns true only when every step kept the status at InitSuscessed.
            return FingerStatus == FingerStatus.InitSuscessed;
        }



        private void StartCollectFinger()
        {
        }
        /// <summary>
        /// 开始指纹提取
        /// </summary>
        /// <returns></returns>
        public async Task StartFingerCollect(Action<FingerStatus> callback,bool isRemovedUSB)
        {
            // After the USB reader was unplugged, the status is reset to NotSet on the UI
            // dispatcher before initialization runs again.
            if (isRemovedUSB)
            {
                Extessions.RunWithUIDispatcher(this, () =>
                {
                    FingerStatus = FingerStatus.NotSet;
                });
            }

            // Only the first callback is kept. Later calls with a different callback leave the
            // existing NotifyStatus in place.
            if (NotifyStatus == null)
            {
                this.NotifyStatus = callback;
            }
            // The task completes when Init finishes; Init's bool result is not passed on to the
            // caller.
            await Init();
        }

        /// <summary>
        /// 处理指纹API
        /// </summary>
        /// <param name="func"></param>
        /// <param name="MethodName"></param>
        /// <param name="start"></param>
        /// <param name="successed"></param>
        /// <param name="failed"></param>
        /// <returns></returns>
        async Task HandleFingerAPI(Func<short> func, string MethodName
            , FingerStatus start, FingerStatus successed, FingerStatus failed
)
        {
            // Runs the device call on a thread-pool thread. ChangeStatus moves each status report
            // back onto the UI thread.
            await Task.Run(async () =>
            {
                try
                {
                    ChangeStatus(start);
                    // Reports start before the call, then successed when it returns FPAPI.F_OK.
                    // Any other code, or an exception, reports failed, and a non-OK code is logged
                    // with FPAPI.GetResult's text.
                    int ret = func();
                    if (ret != FPAPI.F_OK)
                    {
                        ChangeStatus(failed);
                        Log.Info($"{MethodName} Error1->{ret}"+ FPAPI.GetResult(ret));
                    }
                    else
                    {
                        ChangeStatus(successed);
                        Log.Info(MethodName + " OK! ");
                    }
                }
                catch (Exception ex)
                {
                    ChangeStatus(failed);
                    Log.Error(MethodName + " Error2", ex);
                }
            });
        }
        /// <summary>
        /// 停止指纹提取
        /// </summary>
        /// <returns></returns>
        public async Task StopFingerCollect()
        {
        }

        private async void Fp_FeatureCallbackOfBae64(string featureDataBuf, short featureSize, short pressTimes, short featureNum, short gType)
        {
            // Stores the feature text in Feature, which raises a change notification.
            this.Feature = featureDataBuf;
        }

        #region 懒加载
        /// <summary>
        /// Created when the type is first used. The constructor's "ToFingerFailed" subscription
        /// therefore exists from then on, and the setter lets another instance replace the shared
        /// one.
        /// </summary>
        static FingerHelper _Figure = new FingerHelper();
        public static FingerHelper Figure { get => _Figure;  set => _Figure = value; }
        #endregion
    }
}
