using System;

namespace Core.Model.Common
{
    /// <summary>
    /// Deleted is 2 and DisabledUpdate is 3, so any status other than Available means unusable.
    /// </summary>
    [Serializable]
    public enum StatusType
    {
        /// <summary>
        /// 不可用
        /// </summary>
        Disabled = 0,

        /// <summary>
        /// 可用
        /// </summary>
        Available = 1,

        /// <summary>
        /// 已删除
        /// </summary>
        Deleted = 2,

        /// <summary>
        /// 不可用，等待更新
        /// </summary>
        DisabledUpdate = 3
    }
}
