namespace Core.Model
{
    /// <summary>
    /// 访问平台类型
    /// </summary>
    public enum AccessPlatformType
    {
        /// <summary>
        /// PC
        /// </summary>
        PC = 1,
        /// <summary>
        /// Web  
        /// </summary>
        Web = 2,
    }
}
