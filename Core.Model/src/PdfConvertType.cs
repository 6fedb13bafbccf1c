namespace Core.Model
{
    /// <summary>
    /// Pdf目标类型
    /// </summary>
    public enum PdfConvertType
    {
        /// <summary>
        /// docx
        /// </summary>
        Docx = 0,
        /// <summary>
        /// Xlsx
        /// </summary>
        Xlsx,
        /// <summary>
        /// Pptx
        /// </summary>
        Pptx,
        /// <summary>
        /// Jpeg
        /// </summary>
        Jpeg,
        /// <summary>
        /// PNG
        /// </summary>
        Png,
        /// <summary>
        /// Bmp
        /// </summary>
        Bmp
    }
}
