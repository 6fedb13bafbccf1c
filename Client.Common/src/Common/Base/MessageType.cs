namespace Client.Common.Base
{
    /// <summary>
    /// The kind of a notice: Hit notices offer a check box.
    /// </summary>
    public enum MessageType
    {
        Success,
        Hit
    }
}
