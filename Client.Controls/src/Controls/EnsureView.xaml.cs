using System.Windows;
using System.Windows.Controls;
using Client.Controls.ViewModel;

namespace Client.Controls.Controls
{
    /// <summary>
    /// A notice (EnsureViewModel): its message, an OK button that closes the window it is shown in,
    /// and for Hit notices a check box whose value goes to CheckedAction.
    /// </summary>
    public partial class EnsureView : UserControl
    {
        public EnsureView()
        {
            InitializeComponent();
            CloseWindowHelper.CloseOnIsClose(this);
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as EnsureViewModel;
            viewModel?.CheckedAction?.Invoke(viewModel.IsChecked);
        }
    }
}
