namespace Client.Controls.Controls
{
    /// <summary>
    /// Base of the bindable models of the module's pickers and options, raising their change
    /// notice as NotifyPropertyChanged or RaisePropertyChanged.
    /// </summary>
    public class ModelBase : Client.Common.ViewModel.ModelBase
    {
    }
}
