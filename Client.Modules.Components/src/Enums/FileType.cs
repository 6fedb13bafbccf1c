/*
 * Lists the supported document and image file kinds, plus an All member.
 */
namespace Client.Modules.Components.Enums
{
    public enum FileType
    {
        Docx,
        Pdf,
        Xlsx,
        Pptx,
        Txt,
        Odt,
        Image,
        All
    }
}
