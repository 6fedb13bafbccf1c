using System;

namespace Core.Model.Common
{
    /// <summary>
    /// Verify is 1 and WaitVerify is 2, so the numeric order does not follow the review flow.
    /// </summary>
    [Serializable]
    public enum CheckStatusType
    {
        /// <summary>
        /// 无审核状态
        /// </summary>
        NoCheckStatus = 0,

        /// <summary>
        /// 待审核
        /// </summary>
        WaitVerify = 2,

        /// <summary>
        /// 审核通过
        /// </summary>
        Verify = 1
    }
}
