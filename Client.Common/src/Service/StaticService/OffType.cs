namespace Client.Service.StaticService
{
    /// <summary>
    /// The offline editions.
    /// </summary>
    public enum OffType
    {
        MagicTrans,
        Customer,
        Transtory,
        WH,
        OffMiXin,
        Classified,
        Finger
    }
}
