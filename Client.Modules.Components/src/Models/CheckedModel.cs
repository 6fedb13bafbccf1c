/*
 * A named, checkable item that carries its own command. Each setter stores the value and calls
 * RaisePropertyChanged with a literal name on every set, so renaming a property means renaming its
 * string too.
 */
using System;
using System.Windows.Input;
using Client.Base.ModelBase;


namespace Client.Modules.Components.Models
{
    public class CheckedModel : ModelBase
    {
        private string _name;
        public string Name {
            get { return _name; }
            set { _name = value; RaisePropertyChanged("Name"); }
        }
        private bool _IsChecked;
        public bool IsChecked {
            get { return _IsChecked; }
            set { _IsChecked  = value; RaisePropertyChanged("IsChecked"); }
        }
        private ICommand _Action;
        public ICommand Action {
            get { return _Action; }
            set { _Action = value; RaisePropertyChanged("Action"); }
        }
    }
}
