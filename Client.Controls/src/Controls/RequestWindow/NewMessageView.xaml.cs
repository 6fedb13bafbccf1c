using System.Windows;

namespace Client.Controls.Controls.RequestWindow
{
    /// <summary>
    /// The dialog RequestViewHelper asks a notice (EnsureViewModel) in.
    /// </summary>
    public partial class NewMessageView : Window
    {
        public NewMessageView()
        {
            InitializeComponent();
        }
    }
}
