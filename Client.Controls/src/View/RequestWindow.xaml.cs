using System.Windows;
using System.Windows.Input;
using Client.Controls.Controls;

namespace Client.Controls.View
{
    /// <summary>
    /// The window RequestViewHelper.ShowView shows a view in. It closes when its view model sets
    /// IsClose, or by the close button of MessageWindowStyle.
    /// </summary>
    public partial class RequestWindow : Window
    {
        public RequestWindow()
        {
            InitializeComponent();
            CloseWindowHelper.CloseOnIsClose(this);
        }

        private void CloseWindow_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }
    }
}
