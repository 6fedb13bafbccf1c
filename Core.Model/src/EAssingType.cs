using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// 分配类型
    /// </summary>
    public enum EAssingType
    {
        /// <summary>
        /// 未定义
        /// </summary>
        [Description("未定义")]
        None = 0,
        /// <summary>
        /// 指派进来
        /// </summary>
        [Description("指派进来")]
        In = 1,
        /// <summary>
        /// 指派出去
        /// </summary>
        [Description("指派出去")]
        Out = 4,
    }
}
