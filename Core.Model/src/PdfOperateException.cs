using System;

namespace Core.Model
{
    /// <summary>
    /// A PDF could not be opened or processed (a wrong password, a damaged file, a page out of range).
    /// </summary>
    public class PdfOperateException : Exception
    {
    }
}
