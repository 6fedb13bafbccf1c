namespace Client.Common.ViewModel
{
    /// <summary>
    /// Base of the bindable models that raise their change notice as NotifyPropertyChanged.
    /// </summary>
    public class ModelBase : Client.Base.ModelBase.ModelBase
    {
        public void NotifyPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }
    }
}
