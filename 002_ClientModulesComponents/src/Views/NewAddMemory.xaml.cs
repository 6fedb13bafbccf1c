using System.ComponentModel;
using System.Windows;
using Client.Common.ViewModel;

namespace Client.Modules.Components.Views
{
    /// <summary>
    /// The dialog that adds a memory library for a domain (NewAddMemoryViewModel); it closes when
    /// the view model sets IsClose, and on Cancel.
    /// </summary>
    public partial class NewAddMemory : Window
    {
        public NewAddMemory()
        {
            InitializeComponent();
            DataContextChanged += (sender, e) =>
            {
                if (e.OldValue is ViewModelBase old)
                    old.PropertyChanged -= ViewModel_PropertyChanged;
                if (e.NewValue is ViewModelBase now)
                    now.PropertyChanged += ViewModel_PropertyChanged;
            };
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModelBase.IsClose) && ((ViewModelBase)sender).IsClose)
                Close();
        }
    }
}
