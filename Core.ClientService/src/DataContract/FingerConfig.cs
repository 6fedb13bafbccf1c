namespace Core.ClientService.DataContract
{
    /// <summary>
    /// Where and as whom the client reaches the fingerprint authentication server.
    /// </summary>
    public class FingerConfig
    {
        public string AppId { get; set; }
        public string AuthenId { get; set; }
        public string AuthenPwd { get; set; }
        public string Url { get; set; }
    }
}
