namespace Client.Modules.Components.LocalHelper
{
    /// <summary>
    /// Values are grouped by hundreds: 100s device setup, 200s login, 300s verification, 400s
    /// connection errors, 500s failures, 600s server and pop-up step failures. Members without a
    /// value follow the previous one, e.g. AuthServerFailed is 401, so inserting a member shifts
    /// its successors.
    /// </summary>
    public enum FingerStatus
    {
        NotSet,
        /// <summary>
        /// 开始初始化配置信息
        /// </summary>
        StartInit = 100,
        /// <summary>
        /// 已经获取指纹设备
        /// </summary>
        InitSuscessed,
        /// <summary>
        /// 获取指纹设备驱动出错
        /// </summary>
        DriverError,
        /// <summary>
        /// 开始打开指纹设备
        /// </summary>
        Statring,
        /// <summary>
        /// 打开指纹设备成功
        /// </summary>
        Staringed,
        /// <summary>
        /// 打开指纹设备出错
        /// </summary>
        StartError,
        /// <summary>
        /// 开始关闭指纹设备
        /// </summary>
        Stoping,
        /// <summary>
        /// 关闭指纹设备成功
        /// </summary>
        Stop,
        /// <summary>
        /// 关闭指纹设备出错
        /// </summary>
        StopError,
        /// <summary>
        /// 获取指纹设备出错
        /// </summary>
        InitError,
        /// <summary>
        /// 指纹登录中
        /// </summary>
        Downnning=200,
        /// <summary>
        /// 登录指纹成功
        /// </summary>
        LoginSuccessed=204,
        /// <summary>
        /// 指纹登录出错
        /// </summary>
        Downnerror = 400,
        /// <summary>
        /// 认证服务器连接出错
        /// </summary>
        AuthServerFailed,
        /// <summary>
        /// 认证服务器连接成功
        /// </summary>
        AuthServerSuccessed,
        /// <summary>
        /// 开始指纹验证
        /// </summary>
        ValidateFingerStart=300,
        /// <summary>
        /// 指纹验证完成
        /// </summary>
        ValidateFingerEnd,
        /// <summary>
        /// 获取数据成功
        /// </summary>
        GetRetDataSuccessed,
        /// <summary>
        /// 指纹失败
        /// </summary>
        ValidateFingerFailed= 500,
        /// <summary>
        /// 登录失败
        /// </summary>
        LoginFailed,
        /// <summary>
        /// 使用USB KEY登录
        /// </summary>
        UseUSBKeyLogin,
        /// <summary>
        /// 指纹初始化检查指纹驱动失败
        /// </summary>
        FPGetAgentInfoFailed = 600,
        /// <summary>
        /// 获取第三方authServer错误
        /// </summary>
        GetThirdAuthServerFailed,
        /// <summary>
        /// 获取第三方USERINFO错误
        /// </summary>
        GetThirdUserInfoFailed,
        /// <summary>
        /// 连接第三方authServer
        /// </summary>
        GetAgentInfoFailed,
        /// <summary>
        /// 返回Agent信息错误
        /// </summary>
        GetRetDataFailed,
        /// <summary>
        /// 比对指纹错误
        /// </summary>
        GetDataFromVerifyFailed,
        /// <summary>
        /// 错误的设备单击，没有反应
        /// </summary>
        SetCtrlTypeExFailed,
        /// <summary>
        /// SetCtrlTypeExFailed, SetAgentInfoExFailed, ShowPopupWindowExFailed and
        /// GetVerDataExFailed match steps 3.1, 3.2, 3.3 and 3.5 of GetDataFromVerify.
        /// </summary>
        SetAgentInfoExFailed,
        ShowPopupWindowExFailed,
        GetVerDataExFailed,
        FPAuthControlFailed=700,
        FPVerifyFailed = 800,
    }
}
