namespace Client.Modules.Components.Models
{
    /// <summary>
    /// The jobs the client records as local events (their mode).
    /// </summary>
    public enum TranslateType
    {
        Export,
    }
}
