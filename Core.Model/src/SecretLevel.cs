using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// 密级
    /// </summary>
    public enum SecretLevel
    {
        /// <summary>
        /// 未设置密级
        /// </summary>
        [Description("未设置密级")]
        NotSet = 0,

        /// <summary>
        /// 非密
        /// </summary>
        [Description("非密")]
        UnSecret = 10,

        /// <summary>
        /// 内部
        /// </summary>
        [Description("内部")]
        Internal = 20,

        /// <summary>
        /// 秘密
        /// </summary>
        [Description("秘密")]
        Secret = 30,

        /// <summary>
        /// 机密
        /// </summary>
        [Description("机密")]
        Confidential = 40,

        /// <summary>
        /// 绝密
        /// </summary>
        [Description("绝密")]
        Cofidancial = 50,

        /// <summary>
        /// 敏感
        /// </summary>
        [Description("敏感")]
        Sensitive = 60
    }
}
