namespace Client.Modules.Components.LocalHelper
{
    /// <summary>
    /// Status codes for fingerprint login. Values are fixed explicitly, so reordering keeps them.
    /// NotSet is 0, the default of an uninitialised field. Groups follow the device, network,
    /// login, auth server, data retrieval and verification steps.
    /// </summary>
    public enum FingerStatus
    {
        NotSet = 0,
        None = 1,
        /// <summary>
        /// 开始初始化配置信息
        /// </summary>
        StartInit = 2,
        /// <summary>
        /// 获取指纹设备驱动出错
        /// </summary>
        DriverError = 3,
        /// <summary>
        /// 获取指纹设备出错
        /// </summary>
        InitError = 4,
        /// <summary>
        /// 已经获取指纹设备
        /// </summary>
        InitSuscessed = 5,
        DisposedDeviceError = 6,

        NetOff = 7,
        NetIn = 8,

        /// <summary>
        /// 登录失败
        /// </summary>
        LoginFailed = 9,
        /// <summary>
        /// 登录指纹成功
        /// </summary>
        LoginSuccessed = 10,

        /// <summary>
        /// 认证服务器连接出错
        /// </summary>
        AuthServerFailed = 11,
        AuthServerConnecting = 12,
        /// <summary>
        /// 认证服务器连接成功
        /// </summary>
        AuthServerSuccessed = 13,

        GetAgentInfoSuccessed = 14,
        /// <summary>
        /// 连接第三方authServer
        /// </summary>
        GetAgentInfoFailed = 15,

        /// <summary>
        /// 获取数据成功
        /// </summary>
        GetRetDataSuccessed = 16,
        /// <summary>
        /// 返回Agent信息错误
        /// </summary>
        GetRetDataFailed = 17,

        GetDataFromVerifySuccessed = 18,
        /// <summary>
        /// 比对指纹错误
        /// </summary>
        GetDataFromVerifyFailed = 19,

        /// <summary>
        /// 错误的设备单击，没有反应
        /// </summary>
        SetCtrlTypeExFailed = 20,
        /// <summary>
        /// SetCtrlTypeExFailed, SetAgentInfoExFailed, ShowPopupWindowExFailed and
        /// GetVerDataExFailed match steps 3.1, 3.2, 3.3 and 3.5 of GetDataFromVerify.
        /// </summary>
        SetAgentInfoExFailed = 21,
        ShowPopupWindowExFailed = 22,
        GetVerDataExFailed = 23,

        FPVerifySuccessed = 24,
        FPVerifyFailed = 25,
        ValidateFailed = 26,
        /// <summary>
        /// 开始指纹验证
        /// </summary>
        ValidateFingerStart = 27,
    }
}
