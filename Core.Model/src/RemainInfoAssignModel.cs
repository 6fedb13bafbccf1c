using System;

namespace Core.Model
{
    /// <summary>
    /// 剩余信息分配模式
    /// </summary>
    [Serializable]
    public enum RemainInfoAssignModel
    {
        /// <summary>
        /// 自动分配
        /// </summary>
        Auto = 0,

        /// <summary>
        /// 指派分配
        /// </summary>
        Assign = 1,

        /// <summary>
        /// 充值分配
        /// </summary>
        Recharge = 2,

        /// <summary>
        /// 赠送分配
        /// </summary>
        Give = 3
    }
}
