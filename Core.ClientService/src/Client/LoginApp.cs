namespace Core.ClientService.Client
{
    /// <summary>
    /// The program that signs in.
    /// </summary>
    public enum LoginApp
    {
        client,
        converter
    }
}
