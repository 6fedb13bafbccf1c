namespace Core.Model
{
    /// <summary>
    /// 翻译模式
    /// </summary>
    public enum TranslateMode
    {
        /// <summary>
        /// 优化速度
        /// </summary>
        OptimizeSpeed = 0,
        /// <summary>
        /// 优化质量
        /// </summary>
        OptimizeQuality = 1,
        /// <summary>
        /// ocr识别
        /// </summary>
        Ocr = 2,
        /// <summary>
        /// The engine's own translation, without the memories.
        /// </summary>
        OriginEngine,
        /// <summary>
        /// Sentence by sentence only.
        /// </summary>
        JustSentence,
        /// <summary>
        /// The client's export modes of a history file (Client.Service.StaticService.TranslateMode).
        /// </summary>
        None,
        ZuhuiK,
        QianKun,
    }
}
