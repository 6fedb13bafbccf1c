using Client.Base.ModelBase;

namespace Client.MapModels
{
    /// <summary>
    /// Base of the models that tell a view which of its layouts to show: the view picks a
    /// template by the model's type.
    /// </summary>
    public class UIModel : ModelBase
    {
    }
}
