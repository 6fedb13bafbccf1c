using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// 翻译领域类型
    /// </summary>
    public enum DomainType
    {
        /// <summary>
        /// 标准
        /// </summary>
        [Description("标准版")]
        Normal = 0,
        /// <summary>
        /// 金融财经
        /// </summary>
        [Description("金融财经版")]
        Financial = 10,
        /// <summary>
        /// 法律合同
        /// </summary>
        [Description("法律合同版")]
        LegalContract = 20,
        /// <summary>
        /// 国际工程
        /// </summary>
        [Description("国际工程版")]
        InternationalProject = 30,
        /// <summary>
        /// 生物医药
        /// </summary>
        [Description("生物医药版")]
        BiologicalMedicine = 40,
        /// <summary>
        /// 专利
        /// </summary>
        [Description("专利")]
        Patent = 60,
        /// <summary>
        /// 高校
        /// </summary>
        [Description("高校基础版")]
        CollegeBase = 100,
        /// <summary>
        /// 高校旗舰版
        /// </summary>
        [Description("高校旗舰版")]
        CollegeFlagship = 110,
        /// <summary>
        /// 外贸电商版
        /// </summary>
        [Description("外贸电商版")]
        ForeignTradeEB = 120,
        /// <summary>
        /// 军事情报
        /// </summary>
        [Description("军事情报版")]
        MilitaryIntelligence = 130,
        /// <summary>
        /// 体育娱乐、新闻传媒
        /// </summary>
        [Description("文体传媒版")]
        SportsEntertainmentNewsMedia = 140,
        /// <summary>
        /// 党政机关、外宣翻译
        /// </summary>
        [Description("政务外宣版")]
        GovernmentPublicity = 150,
        /// <summary>
        /// IT通信
        /// </summary>
        [Description("IT通信版")]
        ITCommunications = 160,
        /// <summary>
        /// 机械汽车航天
        /// </summary>
        [Description("装备制造版")]
        MachineryManufacturing= 170,
        /// <summary>
        /// 纺织轻工
        /// </summary>
        [Description("轻工纺织版")]
        LightIndustryTextileManufacture= 180,
        /// <summary>
        /// 离线版（客户端的版本，不是服务端的领域）
        /// </summary>
        [Description("离线版")]
        OffVersion = 1000,
        /// <summary>
        /// 移动版（客户端的版本，不是服务端的领域）
        /// </summary>
        [Description("移动版")]
        Mobile = 1001,
        /// <summary>
        /// The editions offered at the first start of the pro build (client editions, not server
        /// domains).
        /// </summary>
        ProVersion,
        GarsaTixOffice,
        Server24,
        OfflinePackage,
        GarsaTixWord
    }
}
