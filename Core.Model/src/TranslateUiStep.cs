using System;

namespace Core.Model
{
    /// <summary>
    /// 翻译Ui步骤
    /// </summary>
    [Serializable]
    public enum TranslateUiStep
    {
        /// <summary>
        /// Wait is 0, so a new step starts waiting.
        /// </summary>
        Wait,//等待
        Split,//拆分
        Execute//翻译
    }
}
