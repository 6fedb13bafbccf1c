/*
 * A node in a tree of levels: each node holds its children in Items and a link upward in Parent,
 * together with a name, display name, id, tag, position and command. The class keeps no link
 * between Items and Parent, so code that adds a child must set that child's Parent itself, and
 * Items stays null until assigned. Every setter calls NotifyPropertyChanged through nameof on each
 * set.
 */
using Client.Controls.Controls;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace Client.Modules.Components.Models
{
    public class LevelModel : ModelBase
    {
        private ObservableCollection<LevelModel> _Items;
        public ObservableCollection<LevelModel> Items
        {
            get { return _Items; }
            set
            {
                _Items = value;
                NotifyPropertyChanged(nameof(Items));
            }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; NotifyPropertyChanged(nameof(Name)); }
        }

        private int _Id;
        public int Id
        {
            get { return _Id; }
            set { _Id = value; NotifyPropertyChanged(nameof(Id)); }
        }

        /// <summary>
        /// Nodes start enabled; every other flag starts false.
        /// </summary>
        bool _IsEnabled = true;
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                _IsEnabled = value;
                NotifyPropertyChanged(nameof(IsEnabled));
            }
        }

        private int _Index;
        public int Index
        {
            get { return _Index; }
            set
            {
                _Index = value;
                NotifyPropertyChanged(nameof(Index));
            }
        }

        private ICommand _CommandAction;
        public ICommand CommandAction
        {
            get { return _CommandAction; }
            set { _CommandAction = value; NotifyPropertyChanged(nameof(CommandAction)); }
        }

        /// <summary>
        /// IsChecked and IsCheckedPartical are stored separately: neither setter changes the other
        /// or any child's flags, so the code that fills the tree decides when a node counts as
        /// fully or only partly checked, and keeps the two from both being true.
        /// </summary>
        private bool _IsChecked;

        /// <summary>
        /// 选中
        /// </summary>
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                _IsChecked = value;
                NotifyPropertyChanged(nameof(IsChecked));
            }
        }

        private bool _IsCheckedPartical;
        /// <summary>
        /// 部分选中
        /// </summary>
        public bool IsCheckedPartical
        {
            get { return _IsCheckedPartical; }
            set
            {
                _IsCheckedPartical = value;
                NotifyPropertyChanged(nameof(IsCheckedPartical));
            }
        }

        /// <summary>
        /// Parent is null until assigned, and setting it does not add this node to the parent's
        /// Items.
        /// </summary>
        private LevelModel _Parent;
        public LevelModel Parent
        {
            get { return _Parent; }
            set { _Parent = value; NotifyPropertyChanged(nameof(Parent)); }
        }

        private string _Tag;
        public string Tag
        {
            get { return _Tag; }
            set { _Tag = value; NotifyPropertyChanged(nameof(Tag)); }
        }
        private string _DisplayName;

        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; NotifyPropertyChanged(nameof(DisplayName)); }
        }

    }

  
}
