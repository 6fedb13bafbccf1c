using System.Collections.ObjectModel;
using System.Windows.Input;
using Client.Base.ModelBase;

namespace Client.MapModels
{
    public class MenuInfoVModel : ModelBase
    {
        private int _id;
        private string _name;
        private string _header;
        private object _tag;
        private bool _isChecked;

        public int ID { get => _id; set => SetProperty(ref _id, value); }
        public string Name { get => _name; set => SetProperty(ref _name, value); }
        public string Header { get => _header; set => SetProperty(ref _header, value); }
        public object Tag { get => _tag; set => SetProperty(ref _tag, value); }
        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }

        /// <summary>
        /// The sub-items (a domain's sub-domains).
        /// </summary>
        public ObservableCollection<MenuInfoVModel> Items { get; set; }

        /// <summary>
        /// Run when the item is clicked, with the item as parameter.
        /// </summary>
        public ICommand ActionCommand { get; set; }
    }
}
