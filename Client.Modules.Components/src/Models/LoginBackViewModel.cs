/*
 * A model with a single Name that calls NotifyPropertyChanged on every set, built through a
 * constructor taking a version type string.
 */
using Client.Common.ViewModel;

namespace Client.Modules.Components.Models
{
    public class LoginBackViewModel : ModelBase
    {
        public LoginBackViewModel(string versionType)
        {
        }
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyPropertyChanged("Name");
            }
        }
    }
}
