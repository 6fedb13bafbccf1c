namespace Client.Service.StaticService
{
    /// <summary>
    /// What the memories and files window shows first: the memories (Translate), the history files
    /// (File), the checks (TransCheck) or another page.
    /// </summary>
    public enum ShowMainType
    {
        Translate,
        File,
        TransCheck,
        OtherMianPage
    }
}
