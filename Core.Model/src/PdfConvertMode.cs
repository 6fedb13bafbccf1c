namespace Core.Model
{
    /// <summary>
    /// PDF转换模式
    /// </summary>
    public enum PdfConvertMode
    {
        /// <summary>
        /// 流式版式
        /// </summary>
        Flowing,
        /// <summary>
        /// 精确版式
        /// </summary>
        Exact,
        /// <summary>
        /// 连续版式
        /// </summary>
        Continuous
    }
}
