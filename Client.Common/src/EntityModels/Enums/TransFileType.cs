namespace Client.EntityModels.Enums
{
    /// <summary>
    /// The kind of a file to translate, by its extension.
    /// </summary>
    public enum TransFileType
    {
        Word,
        PowerPoint,
        Excel,
        Text,
        Image,
        Pdf,
        OpenDocument,
        Html
    }
}
