using System;

namespace Core.Model
{
    /// <summary>
    /// 翻译前转换步骤
    /// </summary>
    [Serializable]
    public enum ConvertBeforeStep
    {
        /// <summary>
        /// 拆分可编辑与不可编辑
        /// </summary>
        SplitEditableOrNot,
        /// <summary>
        /// 转换
        /// </summary>
        Convert,
        /// <summary>
        /// 合并
        /// </summary>
        Merge
    }
}
