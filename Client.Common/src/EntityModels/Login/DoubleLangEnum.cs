namespace Client.EntityModels.Login
{
    /// <summary>
    /// The bilingual layout the user chose for translated documents (the names of
    /// Core.Model.EBilingualType); None is no bilingual layout. OnLeft puts the source on the left.
    /// </summary>
    public enum DoubleLangEnum
    {
        None,
        CrossParagraphAndSourceFirst,
        CrossParagraphAndDestinationFirst,
        CrossSentenceAndSourceFirst,
        CrossSentenceAndDestimationFirst,
        CrossPageAndSourceFirst,
        CrossPageAndDestinationFirst,
        OnLeft
    }
}
