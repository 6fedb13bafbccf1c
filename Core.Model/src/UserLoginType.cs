namespace Core.Model
{
    /// <summary>
    /// 应用 类型
    /// </summary>
    public enum UserLoginType
    {
        /// <summary>
        /// 用户名
        /// </summary>
        Normal=0,
        /// <summary>
        /// 手机号
        /// </summary>
        Phone=1,
        /// <summary>
        /// 钉钉
        /// </summary>
        DingTalk=2,
        /// <summary>
        /// 微信
        /// </summary>
        WeiXin=11,
        /// <summary>
        /// 海川软件
        /// </summary>
        HaiChuan=30,

    }
}
