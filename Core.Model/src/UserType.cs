namespace Core.Model
{
    /// <summary>
    /// 用户类型
    /// </summary>
    public enum UserType
    {
        /// <summary>
        /// 用户
        /// </summary>
        User = 0,

        /// <summary>
        /// 管理员
        /// </summary>
        Manager = 6,

        /// <summary>
        /// 游客
        /// </summary>
        Guest = 9,

        /// <summary>
        /// 个人用户
        /// </summary>
        PersonalUser = 10,
    }
}
