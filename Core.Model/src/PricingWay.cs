using System.ComponentModel;

namespace Core.Model
{
    /// <summary>
    /// 计价方式
    /// </summary>
    public enum PricingWay
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,
        /// <summary>
        /// 字数计价
        /// </summary>
        [Description("字数计价")]
        Words = 10,
        /// <summary>
        /// 时间计价
        /// </summary>
        [Description("时间计价")]
        Time = 20,

        /// <summary>
        /// 字数月计价
        /// </summary>
        [Description("字数月套餐")]
        WordsMonth = 40,
        /// <summary>
        /// 字数年计价
        /// </summary>
        [Description("字数年计价")]
        WordsYear = 50,

        /// <summary>
        /// 文件月计价
        /// </summary>
        [Description("字数月套餐")]
        FileMonth = 60,
        /// <summary>
        /// 文件年计价
        /// </summary>
        [Description("字数年计价")]
        FileYear = 70
    }
}
