/*
 * Distinguishes two document kinds, PDF and DOCX, for opening files.
 */
namespace Client.Modules.Components.Enums
{
    public enum OpenFileType
    {
        PDF,
        DOCX,
    }
}
