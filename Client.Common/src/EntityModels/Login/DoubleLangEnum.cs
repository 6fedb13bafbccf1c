namespace Client.EntityModels.Login
{
    /// <summary>
    /// How a translated document shows its source (the bilingual layout the user chose).
    /// </summary>
    public enum DoubleLangEnum
    {
        UnionDisplay,
        Clipping,
        HorizontalTitle,
        VerticalLineTitle,
        VerticalLineTitle2,
        OnlyShowTran,
        OnlyShowOrigin
    }
}
