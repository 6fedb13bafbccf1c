namespace Client.Modules.LoginV2.Enums
{
    /// <summary>
    /// Where the sharing of a translation by e-mail stands.
    /// </summary>
    public enum SendEmailStatus
    {
        Ready,
        Sending,
        Failed,
        Successed
    }
}
