using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// 组织机构关联审核状态
    /// </summary>
    public enum CustomerApproveState
    {
        /// <summary>
        /// 待审
        /// </summary>
        [Description("待审")]
        Wait = 0,
        /// <summary>
        /// 拒绝
        /// </summary>
        [Description("拒绝")]
        Reject = 1,
        /// <summary>
        /// 审核通过
        /// </summary>
        [Description("审核通过")]
        Pass = 9,
    }
}
