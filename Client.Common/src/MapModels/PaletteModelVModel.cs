namespace Client.MapModels
{
    /// <summary>
    /// A theme colour, by the name of its palette.
    /// </summary>
    public class PaletteModelVModel
    {
        public string Name { get; set; }

        /// <summary>
        /// A custom colour's main colour ("#2D7BE5"), shown over the standard palette; null for a
        /// palette.
        /// </summary>
        public string Color { get; set; }
    }
}
