namespace Client.EntityModels.Login
{
    /// <summary>
    /// The side of the screen the menu starts at.
    /// </summary>
    public enum MenuStartLocation
    {
        Left,
        Right
    }
}
