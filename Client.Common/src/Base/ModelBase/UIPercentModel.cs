using Client.MapModels;

namespace Client.Base.ModelBase
{
    /// <summary>
    /// A translation under way; Percent is its progress as a whole number ("42").
    /// </summary>
    public class UIPercentModel : UIModel
    {
        public string Percent { get; set; }
    }
}
