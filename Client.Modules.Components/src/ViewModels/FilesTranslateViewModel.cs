namespace Client.Modules.Components.ViewModels
{
    /// <summary>
    /// The model of the memories and files window's file-translation panel.
    /// </summary>
    public class FilesTranslateViewModel : Client.Common.ViewModel.ViewModelBase
    {
    }
}
