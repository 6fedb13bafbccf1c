namespace Client.Controls.Base
{
    /// <summary>
    /// The secret levels the client shows (named by StringView_SecretLevel + the level); No is
    /// none.
    /// </summary>
    public enum SecretLevel
    {
        No,
        Secret,
        Confidential,
        Cofidancial,
        Sensitive
    }
}
