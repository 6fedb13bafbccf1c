using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// 消费流水类型
    /// </summary>
    public enum ConsumptionType
    {
        #region ==========================充值==========================
        /// <summary>
        /// 充值
        /// </summary>
        Recharge = 4097,
        #endregion
        #region ==========================消费类==========================
        /// <summary>
        /// 消费
        /// </summary>
        [Description("翻译")]
        FileTranslate = 4609,
        /// <summary>
        /// Pdf page consumption is kept apart from word consumption at 4609.
        /// </summary>
        [Description("翻译（Pdf页数）")]
        PdfFileTranslate = 4610,
        #endregion
        #region ==========================组织机构信息修改==========================
        /// <summary>
        /// 修改组织机构：充值
        /// </summary>
        [Description("充值")]
        OrgInfoRevise = 4352,
        /// <summary>
        /// 修改组织机构:记字数充值
        /// </summary>
        [Description("充值")]
        OrgInfoReviseWord = 4353,
        /// <summary>
        /// 修改组织机构:记日期充值
        /// </summary>
        [Description("充值")]
        OrgInfoReviseDate = 4354,
        /// <summary>
        /// 修改组织机构:记pdf页数
        /// </summary>
        [Description("充值")]
        OrgInfoRevisePdfPage = 4355,
        /// <summary>
        /// 未定义
        /// </summary>
        Undefined = 4356,
        #endregion

        /// <summary>
        /// Words and Date continue after Undefined at 4356, outside the recharge and consumption
        /// groups.
        /// </summary>
        Words = 4357,//按字数
        Date =4358//按时间
    }
}
