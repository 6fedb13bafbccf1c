namespace Core.Model
{
    /// <summary>
    /// 第三方用户类型
    /// </summary>
    public enum ThirdPartyUserType
    {
        /// <summary>
        /// Stored numeric codes; keep these values stable.
        /// </summary>
        SCU = 1,
        WeiChat = 10000
    }
}
