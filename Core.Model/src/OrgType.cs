using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// 组织机构类型
    /// </summary>
    public enum OrgType
    {
        /// <summary>
        /// 无账号
        /// </summary>
        [Description("无账号")]
        NoAccount= -1,
        /// <summary>
        /// 无
        /// </summary>
        [Description("无")]
        None = 0,
        /// <summary>
        /// 来宾用户
        /// </summary>
        [Description("来宾用户")]
        NoNormal = 16,
        /// <summary>
        /// 个体工商户
        /// 个体工商户是指依法经核准登记、在中华人民共和国境内从事工商业经营的自然人或家庭
        /// </summary>
        [Description("个体户")]
        SelfEmployed = 17,

        /// <summary>
        /// 公司
        /// </summary>
        [Description("公司")]
        Company = 65536,

        /// <summary>
        /// 核电公司
        /// </summary>
        [Description("核电公司")]
        NuclearPowerCompany = 65792,

        /// <summary>
        /// WeWork
        /// </summary>
        [Description("WeWork")]
        WeWork = 66048,

        /// <summary>
        /// 生物医药领域翻译服务商
        /// </summary>
        [Description("Medicine")]
        Medicine = 66304,

        /// <summary>
        /// 第三方平台
        /// </summary>
        [Description("第三方平台")]
        ThirdPlatform = 16842752,
    }
}
