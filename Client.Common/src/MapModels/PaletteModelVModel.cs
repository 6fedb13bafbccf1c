namespace Client.MapModels
{
    /// <summary>
    /// A theme colour, by the name of its palette.
    /// </summary>
    public class PaletteModelVModel
    {
        public string Name { get; set; }
    }
}
