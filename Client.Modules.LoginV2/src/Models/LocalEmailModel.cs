namespace Client.Modules.LoginV2.Models
{
    /// <summary>
    /// A translation shared by e-mail: who sent which file to whom, when, in which languages.
    /// </summary>
    public class LocalEmailModel
    {
        public string UserName { get; set; }
        public string Email { get; set; }
        public string Time { get; set; }
        public string FilePath { get; set; }
        public string SourceCode { get; set; }
        public string TargetCode { get; set; }
    }
}
