namespace Client.EntityModels.Login
{
    /// <summary>
    /// The layout of a bilingual document, as the user chose it (Core.Model.EBilingualType's
    /// layouts).
    /// </summary>
    public enum DoubleLangEnum
    {
        None,
        CrossParagraphAndSourceFirst,
        CrossParagraphAndDestinationFirst,
        CrossSentenceAndSourceFirst,
        CrossSentenceAndDestimationFirst,
        CrossPageAndSourceFirst,
        CrossPageAndDestinationFirst
    }
}
