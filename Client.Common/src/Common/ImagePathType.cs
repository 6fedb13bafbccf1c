namespace Client.Common
{
    /// <summary>
    /// The kinds of a language's flag image.
    /// </summary>
    public enum ImagePathType
    {
        Normal,
        Small,
        Selected,
        ActiveFlag
    }
}
