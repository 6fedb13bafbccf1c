namespace Core.Model
{
    /// <summary>
    /// Only User is defined, at 0, which is also the default.
    /// </summary>
    public enum ExtendedColumnCategory
    {
        /// <summary>
        /// 用户
        /// </summary>
        User = 0
    }
}
