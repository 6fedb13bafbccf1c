/*
 * Identifies the tool views the client can switch to. They cover PDF conversion, merging,
 * splitting, rotation, extraction, encryption and comparison, plus Word merge and split. Each
 * member carries a Chinese Description attribute that code can read as a label.
 */
using System.ComponentModel;

namespace Client.Modules.Components.Enums
{
    public enum ViewEnum
    {
        [Description("PDF文件转换")]
        PdfConvertView,
        [Description("转换为PDF")]
        OfficeToPdfView,
        [Description("PDF合并/拆分")]
        PdfCombinedSplitView,
        [Description("可编辑PDF转图")]
        EditableToNotView,
        [Description("PDF旋转")]
        PdfRotateView,
        [Description("PDF提取/删除")]
        PdfExtractView,
        [Description("PDF加密/解密")]
        PdfCryptoView,
        [Description("PDF/图片对比")]
        CompareView,
        [Description("Word合并/拆分")]
        WordCombinedSplitView,
    }
}
