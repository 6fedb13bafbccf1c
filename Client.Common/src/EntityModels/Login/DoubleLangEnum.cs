namespace Client.EntityModels.Login
{
    /// <summary>
    /// The bilingual layout the user chose for translated documents: None is no bilingual layout;
    /// the Cross* names are those of Core.Model.EBilingualType (OnLeft puts the source on the
    /// left); the rest are the text window's layouts.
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
        OnLeft,
        UnionDisplay,
        Clipping,
        HorizontalTitle,
        VerticalLineTitle,
        VerticalLineTitle2,
        OnlyShowTran,
        OnlyShowOrigin
    }
}
