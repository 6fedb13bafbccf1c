namespace Core.Model
{
    /// <summary>
    /// 应用程序运行形式
    /// </summary>
    public enum RunMode
    {
        /// <summary>
        /// 默认方式运行
        /// </summary>
        Default = 0,
        /// <summary>
        /// 调试方式运行，即启用模拟的网络生存时间、模拟的接口传递时间。
        /// </summary>
        Debug = 1,
        /// <summary>
        /// 为了方便管理员调试功能模块提供的运行方式
        /// </summary>
        AdminDebug = 2,
        /// <summary>
        /// 客户端调试方式运行
        /// </summary>
        ClientDebug = 3,
    }
}
