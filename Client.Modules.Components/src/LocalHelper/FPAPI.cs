/*
 * Fingerprint reader return codes, with a lookup that turns a code into a Chinese log message.
 * Callers compare a device result against F_OK and, on failure, pass the code to GetResult, as
 * FingerHelper.HandleFingerAPI does when it logs "Error1" followed by the code and its text. Codes
 * fall into ranges by source: -1000s for API, COM and parameter errors, -2000s for device start
 * and image acquisition, -3000s for device discovery, and -4000 on its own.
 */
namespace Client.Modules.Components.LocalHelper
{
    /// <summary>
    /// Return codes of the fingerprint device API; F_OK (0) is success and errors are negative.
    /// </summary>
    public class FPAPI
    {
        /// <summary>
        /// The -2000 group runs from -2000 to -2016 and has no constant for -2002.
        /// </summary>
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
        /// <summary>
        /// The -3000 group covers discovery: no sensor COM component installed, no reader plugged
        /// in, or registry information that can't be read.
        /// </summary>
        public const int DEVICECONTROL_COM_NOEXIST = -3000;
        public const int DEVICECONTROL_DEVICE_NOEXIST = -3001;
        public const int DEVICECONTROL_READINFO_FAILURE = -3002;
        public const int FA_PARAMETER_NULL = -4000;
        /// <summary>
        /// FingerHelper.CheckDevice and Init count the reader as usable only when AutoSelectDevice,
        /// InitDevice and OpenDevice each return this value.
        /// </summary>
        public const int F_OK = 0;
        /// <summary>
        /// The -1000 group is declared by name, not by value, and covers every value from -1000 to
        /// -1011.
        /// </summary>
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
                // Cases match by value, so their order has no effect; the two NULL codes need
                // separate cases because each case label must be a distinct constant.
                case FP_PARAMETER_NULL:
                    return "传入的参数或指针为NULL";

                case FP_COM_UNREGISTER:
                    return "COM组件没有注册";

                case FP_CLSID_INVALIDARG:
                    return "clsid string格式错误，不能转为clsid";

                case FP_COM_CREATEFAILURE:
                    return "创建COM组件对象失败";

                case FP_MEMORY_FAILURE:
                    return "内存不足，内存申请失败";

                case FP_DEVICE_NOSELECT:
                    return "设备没有选择";

                case FP_SENSOR_NOSELECT:
                    return "sensor没有选择";

                case FP_PARAMETER_NOEXIST:
                    return "设置参数错误,参数不存在";

                case FP_VALUE_OUT:
                    return "设置参数错误,值越界";

                case FP_TYPE_OUT:
                    return "设置参数错误,参数类型不存在";

                case FP_LICENSE_INVALID:
                    return "没有比对权限，指纹仪系统验证许可无效";

                case FP_ACCESS_ERROR:
                    return "没有获取参数的权限";

                case EVENT_ALREADY_EXIST:
                    return "设备已经启动，不能启动多个实例";

                case THREAD_CREATE_FAILURE:
                    return "线程创建失败";

                case DEVICE_CHECK_NOEXIST:
                    return "设备不存在";

                case DEVICE_OPEN_FAILURE:
                    // The text adds the usual causes: the reader was not found, or its driver is
                    // faulty.
                    return "设备打开失败，一般设备没有找到，或驱动方面有问题";

                case DEVICE_CLOSE_FAILURE:
                    return "设备关闭失败";

                case EVENT_SET_FAILURE:
                    return "开始取图失败";

                case SERVICE_STARTRPC_FAILURE:
                    // This text tells the user to repair the driver or turn off the firewall,
                    // because the RPC service is not listening.
                    return "设备启动失败，RPC服务没有处于监听，请修复驱动或者关闭对应的防火墙";

                case DEVICE_DP001_NO_MEMORY:
                    return "初始化的时候内存不足";

                case DEVICE_DP001_BAD_SETTING:
                    return "初始化的时候设置有错误";

                case DEVICE_DP001_CREATECONTEXT_FAILURE:
                    return "FX_createContext创建失败";

                // The three acquisition codes differ only in cause: insufficient rights, a bad
                // argument, or an unspecified failure.
                case ACQUISITION_ACCESSDENIED:
                    return "DPFPCreateAcquisition 失败，权限不够";

                case ACQUISITION_INVALIDARG:
                    return "DPFPCreateAcquisition 失败，参数有误";

                case ACQUISITION_FAILURE:
                    return "DPFPCreateAcquisition 失败";

                case DEVICE_MUTIPLESENSORS_NOSPPORT:
                    return "不支持同时启动多个sensor";

                case DEVICE_SAMETIMEENROLL_NOSPPORT:
                    return "不支持对同一sensor进行多个应用程序的访问";

                // Example: GetResult(-2016) returns the text saying an image capture is already in
                // progress, so HandleFingerAPI logs "{MethodName} Error1->-2016" followed by that
                // text.
                case SENSOR_BUSY:
                    return "开始获取图像失败...当前正在获取图像中...";

                case DEVICECONTROL_COM_NOEXIST:
                    return "ensor COM一个也没安装";

                case DEVICECONTROL_DEVICE_NOEXIST:
                    return "设备没有插入电脑中，一个也没检索到";

                case DEVICECONTROL_READINFO_FAILURE:
                    return "注册表信息读取失败";

                case FA_PARAMETER_NULL:
                    return "传入的参数或指针为NULL";
            }
            // Because this is the fallback, the text alone can't show success; callers must first
            // test the code against F_OK, as HandleFingerAPI does.
            return "成功";
        }
    }
}
