namespace Core.Model
{
    /// <summary>
    /// Pdf或图片翻译后的目标文件类型
    /// </summary>
    public enum TgtFileTypeForPdfOrImage
    {
        /// <summary>
        /// 自动
        /// </summary>
        Auto = 0,
        /// <summary>
        /// Docx
        /// </summary>
        Docx = 1,
        /// <summary>
        /// Pptx
        /// </summary>
        Pptx = 2,
        /// <summary>
        /// Xlsx
        /// </summary>
        Xlsx = 3,
        /// <summary>
        /// 图片
        /// </summary>
        Image = 4,
        /// <summary>
        /// Pdf
        /// </summary>
        Pdf = 5
    }
}
