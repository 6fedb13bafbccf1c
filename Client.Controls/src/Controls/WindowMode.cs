namespace Client.Controls.Controls
{
    /// <summary>
    /// Which windows PopWindowTrigger opens.
    /// </summary>
    public enum WindowMode
    {
        All
    }
}
