using System;
using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// 枚举类型种类
    /// </summary>
    [Serializable]
    public enum EnumTypeKind
    {
        /// <summary>
        /// 组织类型
        /// </summary>
        [Description("组织类型")]
        OrgType = 0,

        /// <summary>
        /// 使用类型
        /// </summary>
        [Description("使用类型")]
        UsageMode = 1,

        /// <summary>
        /// 用户加密类型
        /// </summary>
        [Description("用户加密类型")]
        UserEncryptionType = 2,

        /// <summary>
        /// 加密狗类型
        /// </summary>
        [Description("加密狗类型")]
        DongleType = 3,

        /// <summary>
        /// 语言类型
        /// </summary>
        [Description("语言类型")]
        LanguageType = 4,
    }
}
