/*
 * A checkable language item with a name, a tag, the name in LdName and its own command. It derives
 * from the ModelBase of Client.Common.ViewModel and calls NotifyPropertyChanged with a literal
 * name on every set, so a renamed property needs its string renamed too.
 */
using Client.Common.ViewModel;
using System;
using System.Windows.Input;


namespace Client.Modules.Components.Models
{
    public class LangModel : ModelBase
    {
        private string _Name;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; NotifyPropertyChanged("Name"); }
        }
        private string _Tag;

        public string Tag
        {
            get { return _Tag; }
            set { _Tag = value; NotifyPropertyChanged("Tag"); }
        }
        private string _LdName;

        /// <summary>
        /// The name of the value the item stands for, such as a secret level.
        /// </summary>
        public string LdName
        {
            get { return _LdName; }
            set { _LdName = value; NotifyPropertyChanged("LdName"); }
        }
        /// <summary>
        /// IsChecked is a plain flag; checking one item here does not uncheck any other.
        /// </summary>
        private bool _IsChecked;

        public bool IsChecked
        {
            get { return _IsChecked; }
            set { _IsChecked = value; NotifyPropertyChanged("IsChecked"); }
        }
        private ICommand _Action;

        public ICommand Action
        {
            get { return _Action; }
            set { _Action = value; NotifyPropertyChanged("Action"); }
        }  
    }
}
