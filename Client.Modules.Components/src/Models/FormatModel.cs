/*
 * A checkable output format with an image, position, enum name and a command to run. Only
 * IsChecked and Action call RaisePropertyChanged; the three auto-properties change without any
 * notification.
 */
using System;
using System.Windows.Input;
using Client.Base.ModelBase;

namespace Client.Modules.Components.Models
{
    public class FormatModel : ModelBase
    {
        public string ImagePath { get; set; }
        public int Index { get; set; }
        public string EnumName { get; set; }
        private bool _IsChecked;

        public bool IsChecked
        {
            get { return _IsChecked; }
            set { _IsChecked = value; RaisePropertyChanged("IsChecked"); }
        }
        private ICommand _Action;

        public ICommand Action
        {
            get { return _Action; }
            set { _Action = value; RaisePropertyChanged("Action"); }
        }
    }
}
