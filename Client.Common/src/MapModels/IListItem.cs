using System.ComponentModel;

namespace Client.MapModels
{
    /// <summary>
    /// An item of a list the user checks items in.
    /// </summary>
    public interface IListItem : INotifyPropertyChanged
    {
        string Name { get; }
        object Value { get; }
        bool IsChecked { get; set; }
    }
}
