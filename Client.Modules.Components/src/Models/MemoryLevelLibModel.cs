/*
 * A node in a tree of memory libraries built on Prism's BindableBase: it has a name, header, id,
 * level, item count, source and target text with their tips, children in Items, and checked and
 * expanded flags. Every setter but Items's goes through SetProperty, which raises PropertyChanged
 * only when the new value differs from the stored one, so setting the same value twice is silent.
 */
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace Client.Modules.Components.Models
{
    public class MemoryLevelLibModel : BindableBase
    {
        private string _ItemTips;
        public string ItemTips
        {
            get { return _ItemTips; }
            set
            {
                SetProperty(ref _ItemTips, value);
            }
        }

        private string _ItemSourceTips;
        public string ItemSourceTips
        {
            get { return _ItemSourceTips; }
            set
            {
                SetProperty(ref _ItemSourceTips, value);
            }
        }

        private string _ItemTargetTips;
        public string ItemTargetTips
        {
            get { return _ItemTargetTips; }
            set
            {
                SetProperty(ref _ItemTargetTips, value);
            }
        }

        private string _ItemSource;
        public string ItemSource
        {
            get { return _ItemSource; }
            set
            {
                SetProperty(ref _ItemSource, value);
            }
        }

        private string _ItemTarget;
        public string ItemTarget
        {
            get { return _ItemTarget; }
            set
            {
                SetProperty(ref _ItemTarget, value);
            }
        }

        /// <summary>
        /// ItemCount is stored as given; it is not derived from Items.
        /// </summary>
        private int _ItemCount;
        public int ItemCount
        {
            get { return _ItemCount; }
            set
            {
                SetProperty(ref _ItemCount, value);
            }
        }


        private string _Header;
        public string Header
        {
            get { return _Header; }
            set
            {
                SetProperty(ref _Header, value);
            }
        }

        /// <summary>
        /// Id is an unsigned 64-bit value, so it cannot hold a negative id.
        /// </summary>
        private ulong _Id;
        public ulong Id
        {
            get { return _Id; }
            set
            {
                SetProperty(ref _Id, value);
            }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set
            {
                SetProperty(ref _Name, value);
            }
        }

        /// <summary>
        /// Items is assigned directly and calls RaisePropertyChanged on every set, so assigning the
        /// same collection again still notifies, unlike the SetProperty setters; additions and
        /// removals inside the collection are reported by the ObservableCollection itself.
        /// </summary>
        private ObservableCollection<MemoryLevelLibModel> _Items;
        public ObservableCollection<MemoryLevelLibModel> Items
        {
            get { return _Items; }
            set
            {
                _Items = value;
                RaisePropertyChanged(nameof(Items));
            }
        }


        private MemoryMenuLevel _Level;
        public MemoryMenuLevel Level
        {
            get { return _Level; }
            set
            {
                SetProperty(ref _Level, value);
            }
        }

        private bool _IsChecked;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                SetProperty(ref _IsChecked, value);
            }
        }

        /// <summary>
        /// IsExpanded and IsChecked are independent of the children's flags, and no setter here
        /// passes them down the tree.
        /// </summary>
        private bool _IsExpanded;
        public bool IsExpanded
        {
            get { return _IsExpanded; }
            set
            {
                SetProperty(ref _IsExpanded, value);
            }
        }

    }
}
