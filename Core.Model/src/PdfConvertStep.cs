/*
 * Serializable PDF conversion stages with implicit values 0 through 3, in declaration order.
 */
using System;

namespace Core.Model
{
    [Serializable]
    public enum PdfConvertStep
    {
        PdfSplit,
        Convert,
        InterOpFix,
        OpenXmlFix
    }
}
