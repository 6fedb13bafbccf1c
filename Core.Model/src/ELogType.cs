using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// Values are 0 and 2, with no member at 1.
    /// </summary>
    public enum ELogType
    {
        /// <summary>
        /// 操作日志
        /// </summary>
        [Description("操作日志")]
        Action = 0,

        /// <summary>
        /// 业务日志
        /// </summary>
        [Description("业务日志")]
        Business = 2,
    }
}
