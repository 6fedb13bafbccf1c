using System;
using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// 加密狗类型
    /// </summary>
    [Serializable]
    public enum DongleType
    {
        /// <summary>
        /// 普通加密狗
        /// 只能用于PC、Server端
        /// </summary>
        [Description("普通加密狗")]
        DongleNormal = 1,
        /// <summary>
        /// 加强加密狗
        /// 可以用于PC、Server端，Web
        /// </summary>
        [Description("加强加密狗")]
        DonglePro = 2,
    }
}
