namespace Client.Service.StaticService
{
    /// <summary>
    /// The stage the client's views are at.
    /// </summary>
    public enum CurrentViewProcess
    {
        Edit,
        ShowMemory,
        Sucess,
        BackLogo,
        direct,
        PService,
        SOftWare,
        ProcessView
    }
}
