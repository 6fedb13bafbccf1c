/*
 * A language entry with a name, code and image that can be chosen as source and as target through
 * two separate flags and two commands. The flags are independent: nothing here stops one entry
 * from being checked as both source and target, or clears the flags of other entries. Every setter
 * calls NotifyPropertyChanged with a literal name on each set, so a renamed property needs its
 * string renamed too.
 */
using System.Windows.Input;
using Client.Controls.Controls;


namespace Client.Modules.Components.Models
{
    public class FlagModel : ModelBase
    {
        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; NotifyPropertyChanged("Name"); }
        }
        private string _LangCode;

        public string LangCode
        {
            get { return _LangCode; }
            set { _LangCode = value; NotifyPropertyChanged("LangCode"); }
        }
        private bool _IsSourceChecked;

        public bool IsSourceChecked
        {
            get { return _IsSourceChecked; }
            set { _IsSourceChecked = value; NotifyPropertyChanged("IsSourceChecked"); }
        }
        private bool _IsTargetChecked;

        public bool IsTargetChecked
        {
            get { return _IsTargetChecked; }
            set { _IsTargetChecked = value; NotifyPropertyChanged("IsTargetChecked"); }
        }

        private string _ImageUrl;

        public string ImageUrl
        {
            get { return _ImageUrl; }
            set { _ImageUrl = value; NotifyPropertyChanged("ImageUrl"); }
        }
        /// <summary>
        /// Both commands are stored as given; this class never runs them.
        /// </summary>
        private ICommand _SourceCommand;

        public ICommand SourceCommand
        {
            get { return _SourceCommand; }
            set { _SourceCommand = value; NotifyPropertyChanged("SourceCommand"); }
        }
        private ICommand _TargetCommand;

        public ICommand TargetCommand
        {
            get { return _TargetCommand; }
            set { _TargetCommand = value; NotifyPropertyChanged("TargetCommand"); }
        }
    }
}
