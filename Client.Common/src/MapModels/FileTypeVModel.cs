using System.Windows.Input;
using Client.Base.ModelBase;

namespace Client.MapModels
{
    /// <summary>
    /// A file type (a Core.Model.FileType name) to filter history files by.
    /// </summary>
    public class FileTypeVModel : ModelBase
    {
        private bool _isChecked;

        public string Name { get; set; }
        public string FileType { get; set; }
        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }

        /// <summary>
        /// Run when the item is clicked, with the item as parameter.
        /// </summary>
        public ICommand Action { get; set; }
    }
}
