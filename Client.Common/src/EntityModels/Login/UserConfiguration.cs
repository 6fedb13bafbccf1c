namespace Client.EntityModels.Login
{
    /// <summary>
    /// A user's settings, kept in the local table "UserConfigurations" under the lower-cased user
    /// name.
    /// </summary>
    public class UserConfiguration
    {
        public string SoureLangCode { get; set; }
        public string TargetLangCode { get; set; }
        public string DomainType { get; set; }
        public DoubleLangEnum DoubleLang { get; set; }

        /// <summary>
        /// The background image's opacity, 0 to 1.
        /// </summary>
        public double ImageOpacity { get; set; } = 1;
    }
}
