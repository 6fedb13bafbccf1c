namespace Client.Service.StaticService
{
    /// <summary>
    /// The kind of file being converted or translated; TakeToBorrow offers no choice of target type.
    /// </summary>
    public enum ShiftType
    {
        Pdf,
        Image,
        TakeToBorrow
    }
}
