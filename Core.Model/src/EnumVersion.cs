using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// 使用类型，一个系统只能有一种使用类型
    /// #普通、试用、演示
    /// 本地端的使用类型是系统级别的、Web端、服务端的使用类型是应用程序实例级别的。
    /// 约束:使用同一个数据库连接字符串的【服务端与WEB端】，必须有相同的使用类型。
    /// </summary>
    public enum EnumVersion
    {
        /// <summary>
        /// 无
        /// </summary>
        [Description("无")]
        None = 0,

        /// <summary>
        /// 试用版本
        /// </summary>
        [Description("试用版本")]
        TrialVersion = 258,

        /// <summary>
        /// 演示版本
        /// </summary>
        [Description("演示版本")]
        DemoVersion = 259,

        /// <summary>
        /// 正式版本
        /// </summary>
        [Description("正式版本")]
        OfficialVersion = 260,

        /// <summary>
        /// 内部测试版本
        /// </summary>
        [Description("内部测试版")]
        Test = 4097
    }
}
