namespace Core.Model
{
    /// <summary>
    /// 充值平台
    /// </summary>
    public enum RechargePlatform
    {
        /// <summary>
        /// 默认
        /// </summary>
        Default = 0,
        /// <summary>
        /// 第三方
        /// </summary>
        Third = 1
    }
}
