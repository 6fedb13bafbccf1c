using Client.MapModels;

using Client.EntityModels.Enums;

namespace Client.Base.ModelBase
{
    /// <summary>
    /// The menu after sign-in; FileType is the kind of the file just translated, if any.
    /// </summary>
    public class UILogedMenuModel : UIModel
    {
        public TransFileType FileType { get; set; }
    }
}
