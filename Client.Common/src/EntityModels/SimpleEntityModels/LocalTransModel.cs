using Client.Base.ModelBase;

namespace Client.EntityModels.SimpleEntityModels
{
    /// <summary>
    /// A file of a batch translation and how its translation ended ("Successed", "Failed"; null
    /// while it waits or runs).
    /// </summary>
    public class LocalTransModel : ModelBase
    {
        private string _status;

        public string FilePath { get; set; }
        public string Status { get => _status; set => SetProperty(ref _status, value); }
    }
}
