using Client.Base.ModelBase;
using Core.Model;

namespace Client.Modules.Components.Models
{
    /// <summary>
    /// A target type to choose, with its name and icon.
    /// </summary>
    public class FileTypeV2Model : ModelBase
    {
        private bool _IsChecked;

        public TgtFileTypeForPdfOrImage FileType { get; set; }

        public string Name { get; set; }

        public string ImagePath { get; set; }

        public bool IsChecked
        {
            get { return _IsChecked; }
            set { _IsChecked = value; RaisePropertyChanged("IsChecked"); }
        }
    }
}
