namespace Client.Modules.Components.ViewModels
{
    /// <summary>
    /// A drop-down list's model (the domain and language lists).
    /// </summary>
    public class CBViewModel : Client.Common.ViewModel.ModelBase
    {
    }
}
