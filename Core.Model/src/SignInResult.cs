namespace Core.Model
{
    /// <summary>
    /// 登录结果
    /// </summary>
    public enum SignInResult
    {
        /// <summary>
        /// 失败
        /// </summary>
        Failed = 0,

        /// <summary>
        /// 用户锁定
        /// </summary>
        LockedOut = 10,

        /// <summary>
        /// 用户不允许登录
        /// </summary>
        NotAllowed = 20,

        /// <summary>
        /// 需要双重验证
        /// </summary>
        TwoFactorRequired = 30,

        /// <summary>
        /// 成功
        /// </summary>
        Success = 100,
    }
}
