using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// 产品服务类型
    /// </summary>
    public enum ProductServiceType
    {
        /// <summary>
        /// 翻译
        /// </summary>
        [Description("翻译")]
        Translate = 16,
        /// <summary>
        /// PDF转换
        /// </summary>
        [Description("Pdf转换")]
        PdfConvert = 17,
        /// <summary>
        /// 即时聊天
        /// </summary>
        [Description("即时聊天")]
        Chat = 18
    }
}
