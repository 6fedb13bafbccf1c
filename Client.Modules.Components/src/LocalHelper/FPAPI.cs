namespace Client.Modules.Components.LocalHelper
{
    /// <summary>
    /// Return codes of the fingerprint device API; F_OK (0) is success and errors are negative.
    /// </summary>
    public class FPAPI
    {
        public const int EVENT_ALREADY_EXIST = -2000;
        public const int THREAD_CREATE_FAILURE = -2001;
        public const int DEVICE_CHECK_NOEXIST = -2003;
        public const int DEVICE_OPEN_FAILURE = -2004;
        public const int DEVICE_CLOSE_FAILURE = -2005;
        public const int EVENT_SET_FAILURE = -2006;
        public const int SERVICE_STARTRPC_FAILURE = -2007;
        public const int DEVICE_DP001_NO_MEMORY = -2008;
        public const int DEVICE_DP001_BAD_SETTING = -2009;
        public const int DEVICE_DP001_CREATECONTEXT_FAILURE = -2010;
        public const int ACQUISITION_ACCESSDENIED = -2011;
        public const int ACQUISITION_INVALIDARG = -2012;
        public const int ACQUISITION_FAILURE = -2013;
        public const int DEVICE_MUTIPLESENSORS_NOSPPORT = -2014;
        public const int DEVICE_SAMETIMEENROLL_NOSPPORT = -2015;
        public const int SENSOR_BUSY = -2016;
        public const int DEVICECONTROL_COM_NOEXIST = -3000;
        public const int DEVICECONTROL_DEVICE_NOEXIST = -3001;
        public const int DEVICECONTROL_READINFO_FAILURE = -3002;
        public const int FA_PARAMETER_NULL = -4000;
        public const int F_OK = 0;
        public const int FP_ACCESS_ERROR = -1011;
        public const int FP_CLSID_INVALIDARG = -1002;
        public const int FP_COM_CREATEFAILURE = -1003;
        public const int FP_COM_UNREGISTER = -1001;
        public const int FP_DEVICE_NOSELECT = -1005;
        public const int FP_LICENSE_INVALID = -1010;
        public const int FP_MEMORY_FAILURE = -1004;
        public const int FP_PARAMETER_NOEXIST = -1007;
        public const int FP_PARAMETER_NULL = -1000;
        public const int FP_SENSOR_NOSELECT = -1006;
        public const int FP_TYPE_OUT = -1009;
        public const int FP_VALUE_OUT = -1008;

        /// <summary>
        /// 获取结果
        /// </summary>
        /// <param name="resultCode"></param>
        /// <returns></returns>
        public static string GetResult(int resultCode)
        {
            // Maps a device code to a Chinese message for the log. Any code not listed, including
            // 0, yields the success text. -1000 and -4000 share the same text.
            switch (resultCode)
            {
                case -1000:
                    return "传入的参数或指针为NULL";

                case -1001:
                    return "COM组件没有注册";

                case -1002:
                    return "clsid string格式错误，不能转为clsid";

                case -1003:
                    return "创建COM组件对象失败";

                case -1004:
                    return "内存不足，内存申请失败";

                case -1005:
                    return "设备没有选择";

                case -1006:
                    return "sensor没有选择";

                case -1007:
                    return "设置参数错误,参数不存在";

                case -1008:
                    return "设置参数错误,值越界";

                case -1009:
                    return "设置参数错误,参数类型不存在";

                case -1010:
                    return "没有比对权限，指纹仪系统验证许可无效";

                case -1011:
                    return "没有获取参数的权限";

                case -2000:
                    return "设备已经启动，不能启动多个实例";

                case -2001:
                    return "线程创建失败";

                case -2003:
                    return "设备不存在";

                case -2004:
                    return "设备打开失败，一般设备没有找到，或驱动方面有问题";

                case -2005:
                    return "设备关闭失败";

                case -2006:
                    return "开始取图失败";

                case -2007:
                    return "设备启动失败，RPC服务没有处于监听，请修复驱动或者关闭对应的防火墙";

                case -2008:
                    return "初始化的时候内存不足";

                case -2009:
                    return "初始化的时候设置有错误";

                case -2010:
                    return "FX_createContext创建失败";

                case -2011:
                    return "DPFPCreateAcquisition 失败，权限不够";

                case -2012:
                    return "DPFPCreateAcquisition 失败，参数有误";

                case -2013:
                    return "DPFPCreateAcquisition 失败";

                case -2014:
                    return "不支持同时启动多个sensor";

                case -2015:
                    return "不支持对同一sensor进行多个应用程序的访问";

                case -2016:
                    return "开始获取图像失败...当前正在获取图像中...";

                case -3000:
                    return "ensor COM一个也没安装";

                case -3001:
                    return "设备没有插入电脑中，一个也没检索到";

                case -3002:
                    return "注册表信息读取失败";

                case -4000:
                    return "传入的参数或指针为NULL";
            }
            return "成功";
        }
    }
}
