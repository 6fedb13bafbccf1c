/*
 * One choice of split output: a SplitOutputType key paired with a text Value, plus two check
 * flags. IsChecked and IsSplitChecked are stored separately and neither setter touches the other.
 * Every setter calls NotifyPropertyChanged with a literal name on each set.
 */
using Client.Controls.Controls;
using Client.Modules.Components.Enums;


namespace Client.Modules.Components.Models
{
    public class SplitOutputModel : ModelBase
    {
        private SplitOutputType _Key;

        public SplitOutputType Key
        {
            get { return _Key; }
            set { _Key = value; NotifyPropertyChanged("Key"); }
        }

        private string _Value;

        public string Value
        {
            get { return _Value; }
            set { _Value = value; NotifyPropertyChanged("Value"); }
        }

        private bool _IsChecked;

        public bool IsChecked
        {
            get { return _IsChecked; }
            set { _IsChecked = value; NotifyPropertyChanged("IsChecked"); }
        }

        private bool _IsSplitChecked;

        public bool IsSplitChecked
        {
            get { return _IsSplitChecked; }
            set { _IsSplitChecked = value; NotifyPropertyChanged("IsSplitChecked"); }
        }
    }
}
