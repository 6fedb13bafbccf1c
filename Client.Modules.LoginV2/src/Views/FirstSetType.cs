namespace Client.Modules.LoginV2.Views
{
    /// <summary>
    /// What the first-run window asks for: the first memory's domain, the pro edition or the
    /// security level.
    /// </summary>
    public enum FirstSetType
    {
        None,
        FirstMemory,
        FirstPro,
        FirstMISecret
    }
}
