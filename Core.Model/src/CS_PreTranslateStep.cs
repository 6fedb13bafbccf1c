using System;

namespace Core.Model
{
    /// <summary>
    /// Pdf/图片/扫描件的预处理步骤
    /// </summary>
    [Serializable]
    public enum CS_PreTranslateStep
    {
        /// <summary>
        /// Order is the step order; values are implicit, so inserting shifts later numbers.
        /// </summary>
        ToLocal,
        Split//分割
    }
}
