/*
 * Lists the output kinds of a split result, including Auto and BothLangDoc.
 */
namespace Client.Modules.Components.Enums
{
    public enum SplitOutputType
    {
        Auto,
        Docx,
        Pptx,
        Xlsx,
        Image,
        BothLangDoc,
    }
}
