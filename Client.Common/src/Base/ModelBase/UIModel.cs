namespace Client.Base.ModelBase
{
    /// <summary>
    /// What a part of a view shows; the view picks the template by the model's type.
    /// </summary>
    public class UIModel : ModelBase
    {
    }
}
