using System.Windows;
using System.Windows.Controls;

namespace Client.Controls.Controls
{
    /// <summary>
    /// A question (MessageViewModel): its message and two buttons. OK sets IsClose and closes the
    /// window it is shown in; cancel closes it with IsClose unset.
    /// </summary>
    public partial class MessageView : UserControl
    {
        public MessageView()
        {
            InitializeComponent();
            CloseWindowHelper.CloseOnIsClose(this);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this)?.Close();
        }
    }
}
