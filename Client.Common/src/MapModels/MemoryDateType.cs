namespace Client.MapModels
{
    /// <summary>
    /// The creation-date ranges memory items are searched in.
    /// </summary>
    public enum MemoryDateType
    {
        Today,
        All,
        Last7Days,
        Period
    }
}
