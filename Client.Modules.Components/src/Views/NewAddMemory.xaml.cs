using System.Windows;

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
            Client.Controls.Controls.CloseWindowHelper.CloseOnIsClose(this);
        }
    }
}
