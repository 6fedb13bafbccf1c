namespace Client.EntityModels.Login
{
    /// <summary>
    /// A language as the user's flag: its code, name and images, and whether it is picked, and as
    /// what.
    /// </summary>
    public class FlagInfo
    {
        public string LangCode { get; set; }
        public string Name { get; set; }
        public string ImageUrl { get; set; }
        public string ImageUrlSmall { get; set; }
        public string ImageUrlChecked { get; set; }
        public bool IsSelected { get; set; }
        public bool IsSourceLang { get; set; }
        public bool IsTargetLang { get; set; }
    }
}
