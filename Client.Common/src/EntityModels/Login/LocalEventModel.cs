using System;

namespace Client.EntityModels.Login
{
    /// <summary>
    /// A job the client ran here (Mode "Translate", "Export"...) on Info (the source), and how it
    /// ended: Status "Started", "Successed", "Canceled" or "Failed".
    /// </summary>
    public class LocalEventModel
    {
        public string Id { get; set; }
        public string Mode { get; set; }
        public string Info { get; set; }
        public string Target { get; set; }
        public string Status { get; set; }
        public string Message { get; set; }
        public DateTime Time { get; set; }
    }
}
