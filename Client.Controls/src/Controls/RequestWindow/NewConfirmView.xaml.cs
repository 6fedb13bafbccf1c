using System.Windows;

namespace Client.Controls.Controls.RequestWindow
{
    /// <summary>
    /// The dialog RequestViewHelper asks the user's choice (MessageViewModel) in.
    /// </summary>
    public partial class NewConfirmView : Window
    {
        public NewConfirmView()
        {
            InitializeComponent();
        }
    }
}
