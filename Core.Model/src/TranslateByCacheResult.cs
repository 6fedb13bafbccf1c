namespace Core.Model
{
    /// <summary>
    /// Result of a translation looked up in a cache, with the direction and engine that produced
    /// it.
    /// </summary>
    public class TranslateByCacheResult
    {
        /// <summary>
        /// 翻译结果
        /// </summary>
        public string TgtContent { get; set; }

        /// <summary>
        /// true：正译，false：反译
        /// </summary>
        public bool? IsForward { get; set; }

        /// <summary>
        /// 使用的翻译引擎
        /// </summary>
        public TranslateEngineType? TranslateEngineType { get; set; }
    }
}
