/*
 * Categories for log entries, each with a Chinese Description label; the values are 0 and 2, and
 * no member has value 1.
 */
using System.ComponentModel;

namespace Core.Model
{
    public enum ELogCategory
    {
        /// <summary>
        /// 普通日志
        /// </summary>
        [Description("普通日志")]
        Normal = 0,

        /// <summary>
        /// 安全保密员日志
        /// </summary>
        [Description("安全保密员日志")]
        Safeguard = 2,

        
    }
}
