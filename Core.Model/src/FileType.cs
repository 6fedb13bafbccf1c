/*
 * Serializable kinds of handled file, spaced by tens from Pdf at 0 to Folder at 80.
 */
using System;

namespace Core.Model
{
    [Serializable()]
    public enum FileType
    {
        Pdf = 0,
        Txt = 10,
        Docx = 20,
        Xlsx = 30,
        Pptx = 40,
        Odt = 50,
        Image = 60,
        Html = 70,
        Folder = 80
    }
}
