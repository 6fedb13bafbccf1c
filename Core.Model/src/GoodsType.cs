using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// The first three values match ProductServiceType; YiXiaoBi at 256 has no counterpart there.
    /// </summary>
    public enum GoodsType
    {
        /// <summary>
        /// 文档翻译
        /// </summary>
        [Description("翻译")]
        Translate = 16,
        /// <summary>
        /// Pdf转换
        /// </summary>
        [Description("Pdf转换")]
        PdfConvert = 17,
        /// <summary>
        /// 即时聊天
        /// </summary>
        [Description("即时聊天")]
        Chat = 18,


        /// <summary>
        /// 译小币
        /// </summary>
        [Description("译小币")]
        YiXiaoBi = 256
    }
}
