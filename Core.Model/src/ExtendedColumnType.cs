using System;

namespace Core.Model
{
    /// <summary>
    /// 用户自定义相关类型
    /// </summary>
    public enum ExtendedColumnType
    {
        /// <summary>
        /// 文本
        /// </summary>
        Text,
        /// <summary>
        /// 数值
        /// </summary>
        Numeric,
        /// <summary>
        /// 日期时间
        /// </summary>
        DateTime
    }
}
