namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// The corner toward which the batch list opens.
    /// </summary>
    public enum BatchLocation
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
