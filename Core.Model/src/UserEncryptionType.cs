using System;
using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// 用户加密类型
    /// </summary>
    [Serializable]
    [Flags]
    public enum UserEncryptionType
    {
        /// <summary>
        /// 密码
        /// </summary>
        [Description("密码")]
        Password = 1,

        /// <summary>
        /// 加密狗
        /// </summary>
        [Description("加密狗")]
        Dongle = 2,

        /// <summary>
        /// 机器码
        /// </summary>
        [Description("机器码")]
        MachineCode = 4,

        /// <summary>
        /// Web强制登录
        /// </summary>
        [Description("Web强制登录")]
        WebForceLogin = 8
    }
}
