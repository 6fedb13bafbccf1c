using System;

namespace Core.Model
{
    /// <summary>
    /// 双语显示类型
    /// </summary>
    [Serializable]
    public enum EBilingualType
    {
        /// <summary>
        /// 无双语
        /// </summary>
        None = 1,
        //只有段，没有句
        /// <summary>
        /// 跨段带原文（原文优先）
        /// </summary>
        CrossParagraphAndSourceFirst = 2,

        /// <summary>
        /// 跨段带译文（译文优先)
        /// </summary>
        CrossParagraphAndDestinationFirst = 4,
        //有句有段，句在前
        /// <summary>
        /// 跨句带原文（原文优先）
        /// </summary>
        CrossSentenceAndSourceFirst = 8,

        /// <summary>
        /// 跨句带译文（译文优先)
        /// </summary>
        CrossSentenceAndDestinationFirst = 16,
        //不管段句，什么都有，一句带一句
        /// <summary>
        /// 跨页带原文（原文优先）
        /// </summary>
        CrossPageAndSourceFirst = 32,

        /// <summary>
        /// 跨页带译文（译文优先)
        /// </summary>
        CrossPageAndDestinationFirst = 64,

        /// <summary>
        /// Sentence by sentence, each translation after its source sentence.
        /// </summary>
        SentenceTran,
        HorizontalTitle_EN_CN,
        HorizontalTitle_CN_EN,
        VerticalLineTitle_EN_CN,
        VerticalLineTitle_CN_EN,
        OnlyShowSentenceTran,
        OnlyShowSentenceOrigin
    }
}
