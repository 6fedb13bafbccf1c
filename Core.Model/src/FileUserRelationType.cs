using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// 文件责任人关联关系类型
    /// </summary>
    public enum FileUserRelationType
    {
        /// <summary>
        /// 未定义
        /// </summary>
        [Description("未定义")]
        None = 0,

        /// <summary>
        /// 所属
        /// </summary>
        [Description("所属")]
        Belong = 1,

        /// <summary>
        /// 指派
        /// </summary>
        [Description("指派")]
        Assign = 4
    }
}
